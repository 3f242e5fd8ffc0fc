/*
 * Presents a non-disposable DAO by delegating every call to a disposable Firebird DAO that it
 * creates and owns, so users of the shared DAO in EmbeddedDaoFactory never call Dispose.
 */
using System.Data;
using System.Data.Common;
using System.Runtime.CompilerServices;

namespace EmbeddedDao.Internal
{
    internal sealed class EmbeddedDaoWrapper : IEmbeddedDao
    {
        private readonly IDisposableEmbeddedDao innerDao;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private EmbeddedDaoWrapper()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmbeddedDaoWrapper(string userName, string password, string databaseFilePath)
        {
            // Each wrapper gets its own inner DAO and connection from the disposable factory, and
            // the wrapper is the only holder of it.
            innerDao = DisposableEmbeddedDaoFactory.Instance.CreateNewDisposableEmbeddedDao(userName, password, databaseFilePath);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        ~EmbeddedDaoWrapper()
        {
            // The inner DAO is released only when the garbage collector finalizes the wrapper. The
            // null check covers the case where the constructor threw before innerDao was assigned.
            if (innerDao != null)
            {
                innerDao.Dispose();
            }
        }

        public DbProviderFactory DbProviderFactory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return innerDao.DbProviderFactory; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ExecuteScalar(DbCommand command)
        {
            return innerDao.ExecuteScalar(command);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataSet FillDataSet(DbCommand command)
        {
            return innerDao.FillDataSet(command);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ExecuteNonQuery(DbCommand command)
        {
            return innerDao.ExecuteNonQuery(command);
        }
    }
}
