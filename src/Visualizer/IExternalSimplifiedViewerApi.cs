/*
 * GUID-tagged reduced viewer contract: load a file without a read-only flag, clear, and read the
 * last error.
 */
using Proxy.Net.CrossPlatform;
using System.Runtime.InteropServices;


namespace Visualizer
{
    [Guid("258107AA-7D01-4F08-98D2-761F4DA4CE68")]
    public interface IExternalSimplifiedViewerApi : IHYCrossPlatformInterface
    {
        string GetLastError();
        bool LoadFile(string fileName);
        bool Clear();
    }
}
