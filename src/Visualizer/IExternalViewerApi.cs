/*
 * GUID-tagged contract implemented by ExternalViewerWrapper. Every operation returns a bool, out
 * values carry counts or signatures, and GetLastError gives the message after a false return.
 */
using System.Runtime.InteropServices;
using Proxy.Net.CrossPlatform;

namespace Visualizer
{
    [Guid("94124407-ABD5-490C-A278-5615BD122E04")]
    public interface IExternalViewerApi : IHYCrossPlatformInterface
    {
        string GetLastError();
        bool Initialize(ILoodsmanApi handler, IUserExternal user);
        bool LoadFile(string fileName, bool readOnly);
        bool Clear();
        bool GetSignatureCount(out int res);
        bool GetSignature(int index, out ISignature res);
    }
}
