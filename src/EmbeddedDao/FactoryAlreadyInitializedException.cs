/*
 * Exception raised when EmbeddedDaoFactory.InitializeFactory is called after the factory already
 * exists. It only forwards the standard exception constructors to Exception, including the
 * serialization constructor that the Serializable attribute needs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace EmbeddedDao
{
    [Serializable]
    public class FactoryAlreadyInitializedException : Exception
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FactoryAlreadyInitializedException()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FactoryAlreadyInitializedException(string message) : base(message)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FactoryAlreadyInitializedException(string message, Exception innerException) : base(message, innerException)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected FactoryAlreadyInitializedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
