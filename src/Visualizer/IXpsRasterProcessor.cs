using System.Runtime.InteropServices;
using Proxy.Net.CrossPlatform;

namespace Visualizer
{
    /// <summary>
    /// Предоставляет методы для построения растровых изображений страниц .xps документом
    /// </summary>
    [Guid("8B402E15-EF3D-4352-B2ED-6ACB5F283FDE")]
    public interface IXpsRasterProcessor
    {
        string GetLastError();

        bool Resterize(string xpsFileName, string imageFileName, double resolution, bool isOriginalPreserved);
        bool ExtractThumbnail(string xpsFileName, string thumbnailFileName, int width, int height);
        bool GetFirstPageFormat(string filename, out string format);
    }
}
