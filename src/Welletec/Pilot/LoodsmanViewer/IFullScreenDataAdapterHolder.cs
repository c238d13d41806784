/*
 * Source of an IFullScreenDataAdapter; ExternalViewerWrapper passes null for it to Initialize.
 */
using Visualizer.Tools;

namespace Welletec.Pilot.LoodsmanViewer
{
    public interface IFullScreenDataAdapterHolder
    {
        IFullScreenDataAdapter GetFullScreenDataAdapter();
    }
}
