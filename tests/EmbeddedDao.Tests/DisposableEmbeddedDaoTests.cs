/*
 * Tests the disposable DAO: commands run until disposal, a null command is rejected with its
 * parameter name, a failing command leaves the DAO usable, and a call that cannot get a busy DAO
 * ends in TimedOutException. Every test makes its DAO through CreateDao on the database created
 * for that test's instance.
 */
using System;
using System.Data.Common;
using System.Threading.Tasks;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

namespace EmbeddedDao.Tests
{
    public class DisposableEmbeddedDaoTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own database file
        /// with row (ID 1, N 0).
        /// </summary>
        private readonly string path = TestDatabase.Create();

        private IDisposableEmbeddedDao CreateDao()
        {
            return DisposableEmbeddedDaoFactory.Instance.CreateNewDisposableEmbeddedDao(TestDatabase.User, TestDatabase.Password, this.path);
        }

        [Fact]
        public void DisposableDaoRunsCommandsUntilDisposed()
        {
            IDisposableEmbeddedDao dao = this.CreateDao();
            Assert.Equal(1, dao.ExecuteNonQuery(TestDatabase.Command(dao, "UPDATE T SET N = 7 WHERE ID = 1")));
            // N is an INTEGER column, so the boxed value equals the int 7.
            Assert.Equal(7, dao.ExecuteScalar(TestDatabase.Command(dao, "SELECT N FROM T WHERE ID = 1")));
            Assert.Equal(7, dao.FillDataSet(TestDatabase.Command(dao, "SELECT N FROM T")).Tables[0].Rows[0]["N"]);

            dao.Dispose();
            // After Dispose the same DAO refuses further work with ObjectDisposedException.
            Assert.Throws<ObjectDisposedException>(() => dao.ExecuteScalar(TestDatabase.Command(dao, "SELECT N FROM T")));
        }

        [Fact]
        public void NullCommandThrows()
        {
            using (IDisposableEmbeddedDao dao = this.CreateDao())
            {
                // Each method checks its argument before touching the database and reports
                // "command" as the parameter name.
                Assert.Equal("command", Assert.Throws<ArgumentNullException>(() => dao.ExecuteScalar(null)).ParamName);
                Assert.Equal("command", Assert.Throws<ArgumentNullException>(() => dao.ExecuteNonQuery(null)).ParamName);
                Assert.Equal("command", Assert.Throws<ArgumentNullException>(() => dao.FillDataSet(null)).ParamName);
            }
        }

        [Fact]
        public void FailedCommandReleasesTheDao()
        {
            using (IDisposableEmbeddedDao dao = this.CreateDao())
            {
                DbCommand failing = TestDatabase.Command(dao, "SELECT * FROM NO_SUCH_TABLE");
                Assert.Throws<FbException>(() => dao.FillDataSet(failing));
                // Even though FillDataSet threw, the command is left with no connection attached.
                Assert.Null(failing.Connection);
                // COUNT(*) comes back as a long, hence 1L; this call succeeding shows the earlier
                // failure did not leave the DAO held.
                Assert.Equal(1L, dao.ExecuteScalar(TestDatabase.Command(dao, "SELECT COUNT(*) FROM T")));
            }
        }

        [Fact]
        public async Task CallWaitingMoreThanThirtySecondsTimesOut()
        {
            using (IDisposableEmbeddedDao dao = this.CreateDao())
            {
                // This call holds the DAO until another connection commits N = 1.
                DbCommand waiting = TestDatabase.Command(dao, "EXECUTE BLOCK RETURNS (N INTEGER) AS BEGIN N = 0; WHILE (N = 0) DO SELECT N FROM T WHERE ID = 1 INTO :N; SUSPEND; END");
                // LongRunning gives the blocking call its own thread, so it can hold the DAO while
                // the test goes on.
                Task<object> blocked = Task.Factory.StartNew(() => dao.ExecuteScalar(waiting), TaskCreationOptions.LongRunning);
                // The one-second pause lets the blocked call take the DAO before the next call
                // tries.
                await Task.Delay(1000);
                // This call cannot get the DAO while the loop holds it, so it ends in
                // TimedOutException, and the first call is still running.
                Assert.Throws<TimedOutException>(() => dao.ExecuteScalar(TestDatabase.Command(dao, "SELECT COUNT(*) FROM T")));
                Assert.False(blocked.IsCompleted);

                using (FbConnection other = new FbConnection(TestDatabase.ConnectionString(this.path)))
                {
                    other.Open();
                    // Committing N = 1 from a separate connection ends the loop, so the blocked
                    // call returns 1.
                    new FbCommand("UPDATE T SET N = 1 WHERE ID = 1", other).ExecuteNonQuery();
                }

                // Awaiting here also means the DAO is disposed only after the blocked call has
                // finished.
                Assert.Equal(1, await blocked);
            }
        }
    }
}
