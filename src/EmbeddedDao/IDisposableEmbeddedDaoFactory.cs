/*
 * Creates a new disposable DAO from credentials and a database file path.
 */
namespace EmbeddedDao
{
    public interface IDisposableEmbeddedDaoFactory
    {
        IDisposableEmbeddedDao CreateNewDisposableEmbeddedDao(string userName, string password, string databaseFilePath);
    }
}
