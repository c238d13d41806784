/*
 * GUID-tagged cross-platform contract: open a file by name, read annotations by count and index,
 * and close it.
 */
using System.Runtime.InteropServices;
using Proxy.Net.CrossPlatform;


namespace Visualizer
{
    [Guid("34F01379-8674-4EFC-BA49-9E64D5FEB81A")]
    public interface IXpsAnnotations : IHYCrossPlatformInterface
    {
        void Open(string fileName);
        void Close();
        int GetAnnotationsCount();
        IAnnotation GetAnnotation(int index);
    }
}
