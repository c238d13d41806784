/*
 * Maps a LoodsmanPreviewType to a new viewer model on each call. The normal and master models each
 * get a fresh Toolbar, and any type without its own case falls back to the empty model.
 */
using Welletec.Pilot.LoodsmanViewer.Tools;
using Welletec.Pilot.XpsRender;
using Welletec.Pilot.XpsRender.Viewer;
using Visualizer;
using Visualizer.Tools;

namespace Welletec.Pilot.LoodsmanViewer.ViewerModel
{
    public class ExternalViewerModelFactory : IExternalViewerModelFactory
    {
        public IExternalViewerModel GetDocumentView(IModelWorker modelWorker, IFullScreenDataAdapterHolder fullScreenDataAdapterHolder, LoodsmanPreviewType type)
        {
            switch (type)
            {
                case LoodsmanPreviewType.NormalPreview:
                    return new ExternalViewerNormalModel(modelWorker, new Welletec.Pilot.XpsRender.Viewer.Toolbar());
                case LoodsmanPreviewType.FullscreenMasterPreview:
                    return new ExternalViewerComparableMasterModel(modelWorker, fullScreenDataAdapterHolder, new Welletec.Pilot.XpsRender.Viewer.Toolbar());
                case LoodsmanPreviewType.FullscreenSlavePreview:
                    // The slave model is given no toolbar.
                    return new ExternalViewerComparableSlaveModel(modelWorker, fullScreenDataAdapterHolder);
                default:
                    // Every other type gets an empty model, as GetEmptyDocumentView returns.
                    return new ExternalViewerEmptyModel();
            }
        }

        public IExternalViewerModel GetEmptyDocumentView()
        {
            return new ExternalViewerEmptyModel();
        }
    }
}
