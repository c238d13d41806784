/*
 * Cross-platform contract that adds a text block and barcode to a named file, returning a bool,
 * with GetLastError giving error text.
 */
using System;
using System.Runtime.InteropServices;
using Proxy.Net.CrossPlatform;

namespace Visualizer
{
    [Guid("7B4847E3-9AFC-47C3-BBA5-251A1257B319")]
    public interface IXpsTextBlockAndBarcode : IHYCrossPlatformInterface
    {
        String GetLastError();
        bool AddTextBlockAndBarcode(string fileName, string textBlock, string barCode);
    }
}
