/*
 * Helpers the tests share: a fresh embedded database on each call, one connection string used both
 * to create it and to reach it directly, and commands built from a DAO's own provider factory so
 * they fit the provider that DAO runs.
 */
using System;
using System.Data.Common;
using System.IO;
using FirebirdSql.Data.FirebirdClient;

namespace EmbeddedDao.Tests
{
    internal static class TestDatabase
    {
        internal const string User = "SYSDBA";
        internal const string Password = "masterkey";

        // A new database file in a temp folder, with table T holding the row (ID 1, N 0).
        internal static string Create()
        {
            // CreateTempSubdirectory makes a new, uniquely named folder on each call, so the fixed
            // name test.fdb never collides between tests.
            string path = Path.Combine(Directory.CreateTempSubdirectory("EmbeddedDao.Tests").FullName, "test.fdb");
            FbConnection.CreateDatabase(ConnectionString(path));
            using (FbConnection connection = new FbConnection(ConnectionString(path)))
            {
                connection.Open();
                // Table and seed row are set up on a direct connection, so tests start from (ID 1,
                // N 0) before any DAO exists.
                new FbCommand("CREATE TABLE T (ID INTEGER, N INTEGER)", connection).ExecuteNonQuery();
                new FbCommand("INSERT INTO T (ID, N) VALUES (1, 0)", connection).ExecuteNonQuery();
            }

            return path;
        }

        internal static string ConnectionString(string path)
        {
            // Same settings as the example program: ServerType=1 for the embedded server and the
            // libfbclient.so.2 client library.
            return "ServerType=1;User=" + User + ";Password=" + Password + ";ClientLibrary=libfbclient.so.2;Database=" + path;
        }

        internal static DbCommand Command(IEmbeddedDao dao, string text)
        {
            // The caller owns the returned command; these tests never dispose it.
            DbCommand command = dao.DbProviderFactory.CreateCommand();
            command.CommandText = text;
            return command;
        }
    }
}
