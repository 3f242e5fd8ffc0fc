/*
 * Keeps one process-wide factory that must be set up once through InitializeFactory before
 * Instance is read. The factory wraps a single DAO built from the given credentials and hands it
 * to every caller through SharedEmbeddedDao. Reading Instance before initialization throws
 * FactoryNotInitializedException, and initializing a second time throws
 * FactoryAlreadyInitializedException.
 */
using System.Runtime.CompilerServices;
using EmbeddedDao.Internal;

namespace EmbeddedDao
{
    public sealed class EmbeddedDaoFactory : IEmbeddedDaoFactory
    {
        /// <summary>
        /// Static, so the DAO created by the private constructor is the one every caller of
        /// SharedEmbeddedDao receives.
        /// </summary>
        private static IEmbeddedDao sharedDao;
        private static volatile IEmbeddedDaoFactory instance;
        private static readonly object syncRoot;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private EmbeddedDaoFactory(string userName, string password, string databaseFilePath)
        {
            // Building the wrapper opens the database connection, so a bad path or bad credentials
            // throw inside InitializeFactory, the assignment to instance never happens, and
            // instance stays null.
            sharedDao = new EmbeddedDaoWrapper(userName, password, databaseFilePath);
        }

        public static IEmbeddedDaoFactory Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (instance == null)
                {
                    throw new FactoryNotInitializedException();
                }

                return instance;
            }
        }

        public static bool IsFactoryInitialized
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                lock (syncRoot)
                {
                    return instance != null;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitializeFactory(string userName, string password, string databaseFilePath)
        {
            // The check runs once outside the lock to fail fast and again inside it, so two racing
            // callers cannot both build a factory; whichever caller loses the race throws.
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new EmbeddedDaoFactory(userName, password, databaseFilePath);
                    }
                    else
                    {
                        throw new FactoryAlreadyInitializedException();
                    }
                }
            }
            else
            {
                throw new FactoryAlreadyInitializedException();
            }
        }

        public IEmbeddedDao SharedEmbeddedDao
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return sharedDao;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static EmbeddedDaoFactory()
        {
            syncRoot = new object();
        }
    }
}
