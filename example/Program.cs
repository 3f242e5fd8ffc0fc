/*
 * Creates an embedded Firebird database file, either at the path given as the first argument or at
 * a new temp path. It then sets up the process-wide shared DAO on that file and uses it to create
 * a FRUIT table, insert two rows with a parameterized command, and print the row count. Finally it
 * reads the rows back, first through the shared DAO and then through a separate disposable DAO.
 * Each command is built from the DAO's own provider factory and handed back to that DAO to run.
 * InitializeFactory has to come before any read of Instance.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using FirebirdSql.Data.FirebirdClient;

namespace EmbeddedDao.Example
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // With no argument, a GUID in "N" format (32 hex digits, no dashes) gives a file name
            // that is new on each run; GetFullPath turns a relative argument into an absolute
            // path.
            string databaseFilePath = args.Length > 0 ? Path.GetFullPath(args[0]) : Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".fdb");
            // ServerType=1 selects the embedded server, so the file is created in-process without
            // a running server.
            FbConnection.CreateDatabase("ServerType=1;User=SYSDBA;Password=masterkey;ClientLibrary=libfbclient.so.2;Database=" + databaseFilePath);
            Console.WriteLine("Created " + databaseFilePath);

            // Allowed once per process; a second call throws FactoryAlreadyInitializedException.
            EmbeddedDaoFactory.InitializeFactory("SYSDBA", "masterkey", databaseFilePath);
            IEmbeddedDao dao = EmbeddedDaoFactory.Instance.SharedEmbeddedDao;
            DbProviderFactory provider = dao.DbProviderFactory;
            using (DbCommand create = provider.CreateCommand())
            {
                create.CommandText = "CREATE TABLE FRUIT (NAME VARCHAR(20))";
                dao.ExecuteNonQuery(create);
            }

            foreach (string name in new[] { "apple", "pear" })
            {
                using (DbCommand insert = provider.CreateCommand())
                {
                    // The @name placeholder is filled by the parameter bound below, so the value
                    // is never spliced into the SQL text.
                    insert.CommandText = "INSERT INTO FRUIT (NAME) VALUES (@name)";
                    DbParameter parameter = provider.CreateParameter();
                    parameter.ParameterName = "@name";
                    parameter.Value = name;
                    insert.Parameters.Add(parameter);
                    dao.ExecuteNonQuery(insert);
                }
            }

            using (DbCommand count = provider.CreateCommand())
            {
                count.CommandText = "SELECT COUNT(*) FROM FRUIT";
                Console.WriteLine("Count: " + dao.ExecuteScalar(count));
            }

            PrintRows(dao, "Shared DAO row: ");
            // A second DAO on the same file; leaving the using block disposes it, while the shared
            // DAO above stays usable.
            using (IDisposableEmbeddedDao disposableDao = DisposableEmbeddedDaoFactory.Instance.CreateNewDisposableEmbeddedDao("SYSDBA", "masterkey", databaseFilePath))
            {
                PrintRows(disposableDao, "Disposable DAO row: ");
            }
        }

        /// <summary>
        /// The SELECT fills a DataSet whose first table holds its rows; ORDER BY NAME prints
        /// "apple" before "pear".
        /// </summary>
        private static void PrintRows(IEmbeddedDao dao, string label)
        {
            using (DbCommand select = dao.DbProviderFactory.CreateCommand())
            {
                select.CommandText = "SELECT NAME FROM FRUIT ORDER BY NAME";
                foreach (DataRow row in dao.FillDataSet(select).Tables[0].Rows)
                {
                    Console.WriteLine(label + row["NAME"]);
                }
            }
        }
    }
}
