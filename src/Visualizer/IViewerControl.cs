/*
 * Control contract behind ExternalViewerWrapper, which calls Initialize with a null adapter holder
 * and NormalPreview, and forwards loading, clearing and signature queries.
 */
using Welletec.Pilot.LoodsmanViewer;
using Visualizer.Tools;

namespace Visualizer
{
    public interface IViewerControl
    {
        void Initialize(ILoodsmanApi handler, IUserExternal user, IFullScreenDataAdapterHolder fullScreenDataAdapterHolder, LoodsmanPreviewType type);
        void LoadFile(string fileName, bool readOnly);
        void Clear();
        int GetSignatureCount();
        ISignature GetSignature(int index);
    }
}
