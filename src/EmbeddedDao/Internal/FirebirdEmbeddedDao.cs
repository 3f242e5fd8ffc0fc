/*
 * Owns one open Firebird connection and runs caller-supplied commands on it one at a time. An
 * auto-reset event serves as the lock: each method waits up to 30 seconds for it, attaches the
 * command to the connection, runs it, then detaches the command and releases the event in a
 * finally block. Disposing closes the connection and the event.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using FirebirdSql.Data.FirebirdClient;

namespace EmbeddedDao.Internal
{
    internal sealed class FirebirdEmbeddedDao : IDisposableEmbeddedDao
    {
        private readonly DbConnection connection;
        /// <summary>
        /// Created signaled, so the first waiter passes at once; WaitOne then resets it and blocks
        /// the next caller until Set is called.
        /// </summary>
        private readonly AutoResetEvent accessLock;
        private bool disposed;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private FirebirdEmbeddedDao()
        {
            accessLock = new AutoResetEvent(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FirebirdEmbeddedDao(string userName, string password, string databaseFilePath)
        {
            accessLock = new AutoResetEvent(true);
            connection = FirebirdClientFactory.Instance.CreateConnection();
            // The connection string is built from a format string in StringTable, with the file
            // path, user name and password passed as arguments 0, 1 and 2. The connection opens
            // immediately, so an unreachable database makes the constructor throw.
            this.connection.ConnectionString = string.Format(CultureInfo.CurrentCulture, StringTable.GetString(0), databaseFilePath, userName, password);
            this.connection.Open();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        ~FirebirdEmbeddedDao()
        {
            Dispose(false);
        }

        public DbProviderFactory DbProviderFactory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return FirebirdClientFactory.Instance; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ExecuteScalar(DbCommand command)
        {
            ThrowIfNull(command);
            if (this.WaitForAccess())
            {
                try
                {
                    command.Connection = this.connection;
                    return command.ExecuteScalar();
                }
                finally
                {
                    // Detaching the command in finally stops the caller's command from keeping
                    // this connection after the call, even when execution throws.
                    command.Connection = null;
                    this.accessLock.Set();
                }
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataSet FillDataSet(DbCommand command)
        {
            ThrowIfNull(command);
            if (this.WaitForAccess())
            {
                try
                {
                    // The adapter comes from the same Firebird provider factory, so it matches the
                    // connection type.
                    DbDataAdapter dataAdapter = this.DbProviderFactory.CreateDataAdapter();
                    command.Connection = this.connection;
                    dataAdapter.SelectCommand = command;
                    DataSet dataSet = new DataSet();
                    dataSet.Locale = CultureInfo.CurrentCulture;
                    dataAdapter.Fill(dataSet);
                    return dataSet;
                }
                finally
                {
                    command.Connection = null;
                    this.accessLock.Set();
                }
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ExecuteNonQuery(DbCommand command)
        {
            ThrowIfNull(command);
            int returnValue = -1;
            if (this.WaitForAccess())
            {
                try
                {
                    command.Connection = this.connection;
                    returnValue = command.ExecuteNonQuery();
                }
                finally
                {
                    command.Connection = null;
                    this.accessLock.Set();
                }
            }

            return returnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            // Resources are already released at this point, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ThrowIfNull(IDisposable value)
        {
            if (value == null)
            {
                // The parameter name and the message are both read from StringTable.
                throw new ArgumentNullException(StringTable.GetString(160), StringTable.GetString(178));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool WaitForAccess()
        {
            // WaitOne waits 30,000 milliseconds; if the event is still unsignaled after that, a
            // TimedOutException is thrown instead of returning false.
            if (this.accessLock.WaitOne(30000, false))
            {
                return true;
            }

            throw new TimedOutException(StringTable.GetString(228));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dispose(bool disposing)
        {
            // Only the first call that finds a non-null connection releases resources; later calls
            // just set disposed again, so Dispose can be called more than once.
            if (!disposed && connection != null)
            {
                connection.Close();
                connection.Dispose();
                accessLock.Close();
            }

            disposed = true;
        }
    }
}
