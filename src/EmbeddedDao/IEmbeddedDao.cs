/*
 * Runs caller-built commands, returning a single value, a filled DataSet or an affected-row count;
 * build commands from DbProviderFactory.
 */
using System.Data;
using System.Data.Common;

namespace EmbeddedDao
{
    public interface IEmbeddedDao
    {
        DbProviderFactory DbProviderFactory { get; }

        object ExecuteScalar(DbCommand command);

        DataSet FillDataSet(DbCommand command);

        int ExecuteNonQuery(DbCommand command);
    }
}
