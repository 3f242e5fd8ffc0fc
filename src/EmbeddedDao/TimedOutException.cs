/*
 * Exception thrown by FirebirdEmbeddedDao when its access lock is not acquired within the wait
 * period. The class only forwards the standard exception constructors, including the serialization
 * one, to Exception.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace EmbeddedDao
{

    [Serializable]
    public class TimedOutException : Exception
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimedOutException()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimedOutException(string message) : base(message)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimedOutException(string message, Exception innerException) : base(message, innerException)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected TimedOutException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
