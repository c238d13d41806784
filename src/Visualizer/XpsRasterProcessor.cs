using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Xps.Packaging;
using Proxy.Net;
using Proxy.Net.CrossPlatform;

namespace Visualizer
{
    /// <summary>
    /// Renders pages of an XPS file to image files. Errors come back as false, with the message
    /// kept for GetLastError. The image format follows the image file's extension.
    /// </summary>
    [Plugin]
    public class XpsRasterProcessor : NonVisualPlugin, IXpsRasterProcessor
    {
        private const double DipsPerInch = 96;
        private const double MillimetresPerDip = 25.4 / DipsPerInch;
        // Allowed difference, in millimetres, between a page and an ISO 216 sheet.
        private const double FormatTolerance = 2;

        private string _lastError = string.Empty;

        public string GetLastError()
        {
            return _lastError;
        }

        public bool Resterize(string xpsFileName, string imageFileName, double resolution, bool isOriginalPreserved)
        {
            try
            {
                var encoder = CreateEncoder(imageFileName);
                var isMultiFrame = encoder is TiffBitmapEncoder || encoder is GifBitmapEncoder;
                using (var document = new XpsDocument(xpsFileName, FileAccess.Read))
                {
                    var paginator = document.GetFixedDocumentSequence().DocumentPaginator;
                    // A format that holds one frame only gets the first page.
                    var pageCount = isMultiFrame ? paginator.PageCount : Math.Min(1, paginator.PageCount);
                    for (var i = 0; i < pageCount; i++)
                    {
                        using (var page = paginator.GetPage(i))
                        {
                            encoder.Frames.Add(BitmapFrame.Create(RenderPage(page, resolution)));
                        }
                    }
                }
                // Checked before the image file is created, so that no empty file is left.
                if (encoder.Frames.Count == 0)
                {
                    throw new InvalidOperationException("The document has no pages.");
                }
                SaveImage(encoder, imageFileName);
                if (!isOriginalPreserved)
                {
                    File.Delete(xpsFileName);
                }
                return true;
            }
            catch (Exception e)
            {
                _lastError = e.Message;
                return false;
            }
        }

        public bool ExtractThumbnail(string xpsFileName, string thumbnailFileName, int width, int height)
        {
            try
            {
                var encoder = CreateEncoder(thumbnailFileName);
                using (var document = new XpsDocument(xpsFileName, FileAccess.Read))
                using (var page = GetFirstPage(document))
                {
                    // The largest scale at which the whole page fits, keeping its aspect ratio.
                    var scale = Math.Min(width / page.Size.Width, height / page.Size.Height);
                    encoder.Frames.Add(BitmapFrame.Create(RenderPage(page, DipsPerInch * scale)));
                }
                SaveImage(encoder, thumbnailFileName);
                return true;
            }
            catch (Exception e)
            {
                _lastError = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Gives "A0" to "A5" when the first page is that ISO 216 sheet in either orientation,
        /// otherwise its size in millimetres as "width x height", for example "100x200".
        /// </summary>
        public bool GetFirstPageFormat(string filename, out string format)
        {
            format = string.Empty;
            try
            {
                Size size;
                using (var document = new XpsDocument(filename, FileAccess.Read))
                using (var page = GetFirstPage(document))
                {
                    size = page.Size;
                }
                var width = size.Width * MillimetresPerDip;
                var height = size.Height * MillimetresPerDip;
                var shortSide = Math.Min(width, height);
                var longSide = Math.Max(width, height);

                string[] names = { "A0", "A1", "A2", "A3", "A4", "A5" };
                double[,] sheets = { { 841, 1189 }, { 594, 841 }, { 420, 594 }, { 297, 420 }, { 210, 297 }, { 148, 210 } };
                for (var i = 0; i < names.Length; i++)
                {
                    if (Math.Abs(shortSide - sheets[i, 0]) <= FormatTolerance && Math.Abs(longSide - sheets[i, 1]) <= FormatTolerance)
                    {
                        format = names[i];
                        return true;
                    }
                }
                format = string.Format(CultureInfo.InvariantCulture, "{0}x{1}", Math.Round(width), Math.Round(height));
                return true;
            }
            catch (Exception e)
            {
                _lastError = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Chooses the encoder by the file's extension; an unknown extension throws.
        /// </summary>
        private static BitmapEncoder CreateEncoder(string imageFileName)
        {
            switch ((Path.GetExtension(imageFileName) ?? string.Empty).ToLowerInvariant())
            {
                case ".png":
                    return new PngBitmapEncoder();
                case ".jpg":
                case ".jpeg":
                    return new JpegBitmapEncoder();
                case ".bmp":
                    return new BmpBitmapEncoder();
                case ".tif":
                case ".tiff":
                    return new TiffBitmapEncoder();
                case ".gif":
                    return new GifBitmapEncoder();
                default:
                    throw new NotSupportedException("Unknown image file extension: " + imageFileName);
            }
        }

        private static DocumentPage GetFirstPage(XpsDocument document)
        {
            var page = document.GetFixedDocumentSequence().DocumentPaginator.GetPage(0);
            // A document without pages gives the Missing page instead of throwing.
            if (page == DocumentPage.Missing)
            {
                throw new InvalidOperationException("The document has no pages.");
            }
            return page;
        }

        /// <summary>
        /// Renders the page at the given dots per inch. The page is drawn over white, because
        /// its background is usually transparent, which turns black in JPEG and BMP.
        /// </summary>
        private static BitmapSource RenderPage(DocumentPage page, double resolution)
        {
            var pixelWidth = Math.Max(1, (int)Math.Round(page.Size.Width * resolution / DipsPerInch));
            var pixelHeight = Math.Max(1, (int)Math.Round(page.Size.Height * resolution / DipsPerInch));
            var bitmap = new RenderTargetBitmap(pixelWidth, pixelHeight, resolution, resolution, PixelFormats.Pbgra32);

            var background = new DrawingVisual();
            using (var context = background.RenderOpen())
            {
                context.DrawRectangle(Brushes.White, null, new Rect(page.Size));
            }
            bitmap.Render(background);
            bitmap.Render(page.Visual);
            return bitmap;
        }

        private static void SaveImage(BitmapEncoder encoder, string imageFileName)
        {
            using (var stream = File.Create(imageFileName))
            {
                encoder.Save(stream);
            }
        }
    }
}
