using System;

namespace Visualizer.Tools
{
    public static class Utils
    {
        /// <summary>
        /// String.GetHashCode is not guaranteed stable across runtimes or processes, so the Guid
        /// should not be persisted. The low 16 bits of the hash go into the third field and the
        /// high 16 bits into the second; the first field is all ones.
        /// </summary>
        public static Guid LoginToGuid(string login)
        {
            int hashedLogin = login.GetHashCode();

            ushort b = (ushort)(hashedLogin & 0xffff);
            ushort c = (ushort)((hashedLogin >> 16) & 0xffff);
            Guid userId = new Guid(0xffffffff, c, b, 0, 0, 0, 0, 0, 0, 0, 0);

            return userId;
        }
    }
}
