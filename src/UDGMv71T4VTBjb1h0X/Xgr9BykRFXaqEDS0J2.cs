using System;
using System.Runtime.CompilerServices;

namespace UDGMv71T4VTBjb1h0X
{
    internal static class Xgr9BykRFXaqEDS0J2
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string HMxQCGpi7(int offset)
        {
            switch (offset)
            {
                case 0:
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
