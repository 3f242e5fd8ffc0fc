/*
 * Joins the DAO's command methods with IDisposable so callers can release it.
 */
using System;

namespace EmbeddedDao
{
    public interface IDisposableEmbeddedDao : IEmbeddedDao, IDisposable
    {
    }
}
