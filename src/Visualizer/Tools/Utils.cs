/*
 * Maps a login to a Guid built from its string hash code. For example, a hash of 0x12345678 gives
 * a second field of 0x1234 and a third field of 0x5678, with the rest fixed.
 */
using System;

namespace Visualizer.Tools
{
    public static class Utils
    {
        public static Guid LoginToGuid(string login)
        {
            int hashedLogin = login.GetHashCode();

            ushort lowBits = (ushort)(hashedLogin & 0xffff);
            ushort highBits = (ushort)((hashedLogin >> 16) & 0xffff);
            return new Guid(0xffffffff, highBits, lowBits, 0, 0, 0, 0, 0, 0, 0, 0);
        }
    }
}
