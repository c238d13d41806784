using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Xps.Packaging;
using Proxy.Net;
using Proxy.Net.CrossPlatform;

namespace Visualizer
{
    /// <summary>
    /// Builds an XPS file from image files, one page per image. Pages are collected in memory
    /// from Create until Close, which writes them. Errors reach the host as exceptions.
    /// </summary>
    [Plugin]
    public class XpsConstructor : NonVisualPlugin, IXpsConstructor
    {
        private XpsDocument _document;
        private FixedDocument _fixedDocument;

        public void Create(string fileName)
        {
            // A file already at that path is replaced rather than opened as an existing package.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
            _document = new XpsDocument(fileName, FileAccess.ReadWrite);
            _fixedDocument = new FixedDocument();
        }

        /// <summary>
        /// The page has the image's size in device-independent units, so the image fills it.
        /// </summary>
        public void AddPage(string image)
        {
            BitmapFrame bitmap;
            // Loaded at once, so the image file is not kept open.
            using (var stream = File.OpenRead(image))
            {
                bitmap = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            }

            var size = new Size(bitmap.Width, bitmap.Height);
            var picture = new Image
                {
                    Source = bitmap,
                    Width = size.Width,
                    Height = size.Height,
                    Stretch = Stretch.Fill,
                };
            var page = new FixedPage
                {
                    Width = size.Width,
                    Height = size.Height,
                };
            page.Children.Add(picture);
            page.Measure(size);
            page.Arrange(new Rect(size));

            var content = new PageContent();
            content.Child = page;
            _fixedDocument.Pages.Add(content);
        }

        public void Close()
        {
            // The file is closed even when writing fails, so that it is not left locked.
            try
            {
                var writer = XpsDocument.CreateXpsDocumentWriter(_document);
                writer.Write(_fixedDocument);
            }
            finally
            {
                _document.Close();
                _document = null;
                _fixedDocument = null;
            }
        }
    }
}
