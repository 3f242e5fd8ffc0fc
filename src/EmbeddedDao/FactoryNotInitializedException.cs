/*
 * Exception raised by EmbeddedDaoFactory.Instance when it is read before InitializeFactory has
 * succeeded. Deriving from InvalidOperationException lets callers catch it as a call made in the
 * wrong state, and its constructors only forward to the base class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace EmbeddedDao
{

    [Serializable]
    public class FactoryNotInitializedException : InvalidOperationException
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FactoryNotInitializedException()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FactoryNotInitializedException(string message) : base(message)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FactoryNotInitializedException(string message, Exception innerException) : base(message, innerException)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected FactoryNotInitializedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
