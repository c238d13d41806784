using Welletec.Pilot.LoodsmanViewer.ViewerModel;
using Visualizer.Tools;

namespace Visualizer
{
   /// <summary>
   /// Sends save notifications to the fullscreen data adapter, tagged with the version shown by the
   /// master model.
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
            // The version index is read on each call, so start and finish refer to the same
            // version only if it does not change during the save.
            var versionNumber = _masterModel.CurrentDocIndex;
            _fullScreenDataAdapter.StartSaveFile(versionNumber);
        }

        protected override void FinishSignaturesSaving()
        {
            var versionNumber = _masterModel.CurrentDocIndex;
            _fullScreenDataAdapter.OnDocumentSigned(versionNumber);
            _fullScreenDataAdapter.FinishSaveFile(versionNumber);
        }

        protected override void FinishDefinitionsSaving()
        {
            var versionNumber = _masterModel.CurrentDocIndex;
            _fullScreenDataAdapter.FinishSaveFile(versionNumber);
        }

        protected  override void CancelSaveFile()
        {
            var versionNumber = _masterModel.CurrentDocIndex;
            _fullScreenDataAdapter.CancelSaveFile(versionNumber);
        }
    }
}
