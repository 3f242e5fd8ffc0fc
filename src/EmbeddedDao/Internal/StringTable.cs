/*
 * Returns fixed text looked up by key. Only keys 0, 160, 178 and 228 are recognized; any other key
 * throws ArgumentOutOfRangeException naming the offset parameter.
 */
using System;
using System.Runtime.CompilerServices;

namespace EmbeddedDao.Internal
{
    internal static class StringTable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetString(int offset)
        {
            switch (offset)
            {
                case 0:
                    // A format string: {0} takes the database path, {1} the user and {2} the
                    // password.
                    return "ServerType=1;Database={0};User={1};Password={2};ClientLibrary=libfbclient.so.2";
                case 160:
                    return "command";
                case 178:
                    return "The command must not be null.";
                case 228:
                    return "Timed out waiting for access to the database.";
                default:
                    throw new ArgumentOutOfRangeException(nameof(offset));
            }
        }
    }
}
