/*
 * Hands out one DAO that all its callers share.
 */
namespace EmbeddedDao
{
    public interface IEmbeddedDaoFactory
    {
        IEmbeddedDao SharedEmbeddedDao { get; }
    }
}
