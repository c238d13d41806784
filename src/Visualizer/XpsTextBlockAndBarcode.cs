/*
 * Plugin that stamps a text label and a barcode onto a file, leaving signed files alone.
 * AddTextBlockAndBarcode hands the work to the nested LoodsmanXpsWriter and turns any exception
 * into false, keeping the message for GetLastError. The writer checks which parts are still
 * missing, builds the result as a stream while the source is open, and overwrites the file only
 * after closing that handle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Xml.Linq;
using Welletec.Pilot.Barcode;
using Welletec.Pilot.XpsRender.External;
using Welletec.Pilot.XpsRender.Signatures;
using Proxy.Net;
using Proxy.Net.CrossPlatform;
using Visualizer.Tools;

namespace Visualizer
{
    [Plugin]
    public class XpsTextBlockAndBarcode : NonVisualPlugin, IXpsTextBlockAndBarcode
    {
        /// <summary>
        /// Written only in the catch below; a success does not clear it.
        /// </summary>
        private string _lastError = string.Empty;

        public string GetLastError()
        {
            return _lastError;
        }

        public bool AddTextBlockAndBarcode(string fileName, string textLabelConfiguration, string barcode)
        {
            try
            {
                var xpsWriter = new LoodsmanXpsWriter();
                // The writer returns true on every path that does not throw, including a signed
                // file and one with nothing to add, so false here comes only from the catch.
                return xpsWriter.AddTextBlockAndBarcode(fileName, textLabelConfiguration, barcode);
            }
            catch(Exception e)
            {
                _lastError = e.Message;
                return false;
            }   
        }

        /// <summary>
        /// Does the file work itself and lets any exception reach the plugin method.
        /// </summary>
        private class LoodsmanXpsWriter
        {
            public bool AddTextBlockAndBarcode(string fileName, string textLabelConfiguration, string barcode)
            {
                var xpsWriter = new XpsWriter();

                Stream resultStream;

                Tuple<Tuple<string, Uri, Stream>, HorizontalAlignment, VerticalAlignment, double> barcodeHolder = null;
                // File.Open without a share argument locks the file, so the rewrite below opens it
                // again only after this handle is disposed.
                using (FileStream tempFileStream = File.Open(fileName, FileMode.Open, FileAccess.ReadWrite))
                {
                    //Проверим есть ли подпись, если есть выходим не изменяя файл
                    if (SignatureUtils.HasSignature(tempFileStream))
                    {
                        return true;
                    }

                    var barCodeConfiguration = XpsWriter.TryParseXml(barcode);
                    // A null configuration skips the barcode, and so does an existing canvas named
                    // "barcode". XElement.Value, the element's text content, is what gets encoded.
                    if (barCodeConfiguration != null && !XpsWriter.HasCanvasWithName(tempFileStream, "barcode"))
                    {
                        barcodeHolder = GetBarCodeHolder(barCodeConfiguration, new BarcodeCreator(), barCodeConfiguration.Value);
                    }

                    List<Tuple<string, Uri, Stream>> glyphsHolders = null;
                    // A null or empty configuration, or an existing "text_label" canvas, leaves
                    // glyphsHolders null. Otherwise the glyphs are laid out against the first
                    // page's width (Item1) and height (Item2).
                    if (!string.IsNullOrEmpty(textLabelConfiguration) && !XpsWriter.HasCanvasWithName(tempFileStream, "text_label"))
                    {
                        var widthAndHeight = XpsWriter.GetFirstPageWidthAndHeight(tempFileStream);
                        glyphsHolders = xpsWriter.GenerateGlyphsFromTextBlocks(textLabelConfiguration, widthAndHeight.Item1, widthAndHeight.Item2);
                    }

                    // With neither part to add, the file is untouched and the call still reports
                    // true.
                    if (barcodeHolder == null && glyphsHolders == null)
                    {
                        return true;
                    }

                    // The label name passed here matches the one checked above; either holder may
                    // be null here, but not both.
                    resultStream = xpsWriter.AddTextLabelsAndBarcode(tempFileStream, glyphsHolders, "text_label", barcodeHolder);
                    // Rewound so that the copy below writes the whole result rather than starting
                    // where the writer left the position.
                    resultStream.Position = 0;
                }
                // FileMode.Create truncates the file first, so the result fully replaces the old
                // content.
                using (FileStream destinationStream = File.Open(fileName, FileMode.Create, FileAccess.ReadWrite))
                {
                    resultStream.CopyTo(destinationStream);
                }

                return true;
            }

            /// <summary>
            /// Uses the configuration's offsets, height, scale and text flags to generate the
            /// barcode paths. It returns them in one tuple with the configuration's horizontal and
            /// vertical alignment and angle.
            /// </summary>
            private Tuple<Tuple<string, Uri, Stream>, HorizontalAlignment, VerticalAlignment, double> GetBarCodeHolder(
                 XElement barCodeConfiguration, IBarCodeCreator barCodeCreator, string encodedDocumentLink)
            {
                var barcode = barCodeConfiguration.ToBarCode();

                var barcodeHolder = barCodeCreator.GetBarcodeInPathes(encodedDocumentLink, barcode.OffsetX, barcode.OffsetY, barcode.Height, barcode.Scale, barcode.ShowText,
                    barcode.TextOnly);

                return new Tuple<Tuple<string, Uri, Stream>, HorizontalAlignment, VerticalAlignment, double>(barcodeHolder, barcode.HorizontalAlignment,
                    barcode.VerticalAlignment,
                    barcode.Angle);
            }
        }
    }
}
