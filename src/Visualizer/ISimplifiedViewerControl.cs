/*
 * Internal control contract: load a file by name, or clear.
 */
using Welletec.Pilot.XpsRender.Viewer;

namespace Visualizer
{
    internal interface ISimplifiedViewerControl
    {
        void LoadFile(string fileName);
        void Clear();
    }
}
