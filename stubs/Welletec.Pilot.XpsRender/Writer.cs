// Stand-in for the maker's XPS writer and barcode maker (Welletec.Pilot.XpsRender.External and
// Welletec.Pilot.Barcode), not the writer itself: laying out text and barcodes on a page is its
// work, so nothing is stamped and the document comes back as it was.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Xml;
using System.Xml.Linq;

namespace Welletec.Pilot.XpsRender.External
{
    public class XpsWriter
    {
        /// <summary>The element the text holds, or null where it is no XML.</summary>
        public static XElement TryParseXml(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            try
            {
                return XElement.Parse(text);
            }
            catch (XmlException)
            {
                return null;
            }
        }

        public static bool HasCanvasWithName(Stream stream, string name)
        {
            return false;
        }

        public static Tuple<double, double> GetFirstPageWidthAndHeight(Stream stream)
        {
            return new Tuple<double, double>(0, 0);
        }

        public List<Tuple<string, Uri, Stream>> GenerateGlyphsFromTextBlocks(string textBlocks, double width, double height)
        {
            return new List<Tuple<string, Uri, Stream>>();
        }

        public Stream AddTextLabelsAndBarcode(Stream document, List<Tuple<string, Uri, Stream>> glyphs, string canvasName,
            Tuple<Tuple<string, Uri, Stream>, HorizontalAlignment, VerticalAlignment, double> barcode)
        {
            var result = new MemoryStream();
            document.Position = 0;
            document.CopyTo(result);
            return result;
        }
    }
}

namespace Welletec.Pilot.Barcode
{
    /// <summary>Where and how a barcode is placed, as its XML settings give it.</summary>
    public class BarCode
    {
        public double OffsetX { get; set; }
        public double OffsetY { get; set; }
        public double Height { get; set; }
        public double Scale { get; set; }
        public bool ShowText { get; set; }
        public bool TextOnly { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public double Angle { get; set; }
    }

    public static class BarCodeExtensions
    {
        public static BarCode ToBarCode(this XElement settings)
        {
            return new BarCode
            {
                OffsetX = (double?)settings.Attribute("OffsetX") ?? 0,
                OffsetY = (double?)settings.Attribute("OffsetY") ?? 0,
                Height = (double?)settings.Attribute("Height") ?? 0,
                Scale = (double?)settings.Attribute("Scale") ?? 1,
                ShowText = (bool?)settings.Attribute("ShowText") ?? false,
                TextOnly = (bool?)settings.Attribute("TextOnly") ?? false,
                Angle = (double?)settings.Attribute("Angle") ?? 0,
            };
        }
    }

    public interface IBarCodeCreator
    {
        Tuple<string, Uri, Stream> GetBarcodeInPathes(string data, double offsetX, double offsetY, double height, double scale, bool showText, bool textOnly);
    }

    public class BarcodeCreator : IBarCodeCreator
    {
        public Tuple<string, Uri, Stream> GetBarcodeInPathes(string data, double offsetX, double offsetY, double height, double scale, bool showText, bool textOnly)
        {
            return null;
        }
    }
}
