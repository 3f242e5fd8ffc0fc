/*
 * Covers the shared factory's whole life in one test. Instance throws before initialization, and
 * initialization sets the flag. The shared DAO is the same object on every read and runs an
 * insert, a scalar and a fill. A second initialization throws.
 */
using System.Data.Common;
using Xunit;

namespace EmbeddedDao.Tests
{
    public class EmbeddedDaoFactoryTests
    {
        // EmbeddedDaoFactory is one per process: this test owns its whole life.
        [Fact]
        public void SharedDaoRunsCommandsOnceInitializedAndOnlyOnce()
        {
            // Passes only if nothing else in this process has initialized the factory first.
            Assert.False(EmbeddedDaoFactory.IsFactoryInitialized);
            Assert.Throws<FactoryNotInitializedException>(() => EmbeddedDaoFactory.Instance);

            string path = TestDatabase.Create();
            EmbeddedDaoFactory.InitializeFactory(TestDatabase.User, TestDatabase.Password, path);
            Assert.True(EmbeddedDaoFactory.IsFactoryInitialized);
            IEmbeddedDao dao = EmbeddedDaoFactory.Instance.SharedEmbeddedDao;
            Assert.Same(dao, EmbeddedDaoFactory.Instance.SharedEmbeddedDao);

            DbCommand insert = TestDatabase.Command(dao, "INSERT INTO T (ID, N) VALUES (2, @n)");
            DbParameter parameter = dao.DbProviderFactory.CreateParameter();
            parameter.ParameterName = "@n";
            parameter.Value = 42;
            insert.Parameters.Add(parameter);
            Assert.Equal(1, dao.ExecuteNonQuery(insert));
            // N comes back as a boxed int, which equals 42.
            Assert.Equal(42, dao.ExecuteScalar(TestDatabase.Command(dao, "SELECT N FROM T WHERE ID = 2")));
            // Two rows: ID 1 from TestDatabase.Create and ID 2 inserted above.
            Assert.Equal(2, dao.FillDataSet(TestDatabase.Command(dao, "SELECT * FROM T")).Tables[0].Rows.Count);

            Assert.Throws<FactoryAlreadyInitializedException>(() => EmbeddedDaoFactory.InitializeFactory(TestDatabase.User, TestDatabase.Password, path));
        }
    }
}
