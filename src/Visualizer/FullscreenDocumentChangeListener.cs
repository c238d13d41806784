using Welletec.Pilot.LoodsmanViewer.ViewerModel;
using Visualizer.Tools;

namespace Visualizer
{
   /// <summary>
   /// Sends save notifications to the fullscreen data adapter, tagged with the index of the document
   /// shown by the master model.
   /// </summary>
   public  class FullscreenDocumentChangeListener : LoodsmanDocumentChangeListener
    {
       private readonly ExternalViewerComparableMasterModel _masterModel;
       private readonly IFullScreenDataAdapter _fullScreenDataAdapter;

        public FullscreenDocumentChangeListener(ILoodsman loodsman, IFullScreenDataAdapter fullScreenDataAdapter, object locker, string fileName, ISignatureLoader loader, ExternalViewerComparableMasterModel masterModel )
            : base( loodsman, locker, fileName, loader)
        {
            _masterModel = masterModel;
            _fullScreenDataAdapter = fullScreenDataAdapter;
        }

        protected override void StartSaveFile()
        {
            // The document index is read on each call, so start and finish refer to the same
            // document only if it does not change during the save.
            _fullScreenDataAdapter.StartSaveFile(_masterModel.CurrentDocIndex);
        }

        protected override void FinishSignaturesSaving()
        {
            var docIndex = _masterModel.CurrentDocIndex;
            _fullScreenDataAdapter.OnDocumentSigned(docIndex);
            _fullScreenDataAdapter.FinishSaveFile(docIndex);
        }

        protected override void FinishDefinitionsSaving()
        {
            _fullScreenDataAdapter.FinishSaveFile(_masterModel.CurrentDocIndex);
        }

        protected  override void CancelSaveFile()
        {
            _fullScreenDataAdapter.CancelSaveFile(_masterModel.CurrentDocIndex);
        }
    }
}
