/*
 * Hands out a process-wide factory instance that creates Firebird-backed DAOs from a user name,
 * password and database file path. Each call opens a new connection, and the caller owns that
 * connection and must dispose it.
 */
using System.Data.Common;
using System.Runtime.CompilerServices;
using EmbeddedDao.Internal;

namespace EmbeddedDao
{
    public sealed class DisposableEmbeddedDaoFactory : IDisposableEmbeddedDaoFactory
    {
        /// <summary>
        /// The static constructor of this nested holder builds the shared factory the first time
        /// Instance is read, so the instance is only created when it is first needed.
        /// </summary>
        private class InstanceHolder
        {
            static internal readonly DisposableEmbeddedDaoFactory Value;

            [MethodImpl(MethodImplOptions.NoInlining)]
            private InstanceHolder()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            static InstanceHolder()
            {
                Value = new DisposableEmbeddedDaoFactory();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DisposableEmbeddedDaoFactory()
        {
        }

        public static IDisposableEmbeddedDaoFactory Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return DisposableEmbeddedDaoFactory.InstanceHolder.Value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IDisposableEmbeddedDao CreateNewDisposableEmbeddedDao(string userName, string password, string databaseFilePath)
        {
            return new FirebirdEmbeddedDao(userName, password, databaseFilePath);
        }
    }
}
