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

        /// <summary>
        /// Renders the pages of the XPS file at resolution dots per inch into the image file, whose
        /// format follows its extension (.png, .jpg, .jpeg, .bmp, .tif, .tiff, .gif). TIFF and GIF
        /// get every page, one frame each; the other formats hold one frame and get the first page
        /// only. When isOriginalPreserved is true the XPS file is left as it is; when false it is
        /// deleted after a successful rasterization. Returns false on failure, with the message
        /// given by GetLastError.
        /// </summary>
        bool Resterize(string xpsFileName, string imageFileName, double resolution, bool isOriginalPreserved);
        bool ExtractThumbnail(string xpsFileName, string thumbnailFileName, int width, int height);
        bool GetFirstPageFormat(string filename, out string format);
    }
}
