using System.Runtime.InteropServices;

namespace Visualizer
{
    /// <summary>
    /// The host's list of users. Each call returns false on failure, with the message in
    /// ILoodsmanApi.GetLastError.
    /// </summary>
    [Guid("2596EAC8-CCA8-41B2-84D7-41EE260346C1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserCollectionHolderExternal
    {
        bool GetCount(out int count);
        bool GetUser(int index, out IUserExternal user);
    }
}
