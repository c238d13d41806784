using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Threading;
using ExternalViewer.Signatures;
using Welletec.Pilot.XpsRender.Annotations;
using Welletec.Pilot.XpsRender.External;
using Welletec.Pilot.XpsRender.Printer;
using Welletec.Pilot.XpsRender.Signatures;
using Welletec.Pilot.XpsRender.Viewer;
using Visualizer.Tools;

namespace Visualizer
{
    /// <summary>
    /// Loads files into the current model's preview with the host's save session behind every
    /// change, and answers the host's questions about the document loaded.
    /// </summary>
    public class ModelWorker : IModelWorker
    {
        private readonly Dispatcher _dispatcher;
        private readonly IUser _user;
        private readonly PrintManager _printManager = new PrintManager();
        private AnnotationHandler _annotationHandler;
        private SignatureHandler _signatureHandler;
        private IExternalViewerModel _currentModel;
        private IPreviewModel _currentPreview;
        private string _currentFilePath;

        public ModelWorker(Dispatcher dispatcher, ILoodsmanApi loodsmanApi, IUserExternal userExternal)
        {
            _dispatcher = dispatcher;
            LoodsmanApiHandler = loodsmanApi;
            LoodsmanHandler = new LoodsmanAdapter(loodsmanApi);
            UserExternal = userExternal;
            _user = new UserAdapter(userExternal, loodsmanApi);
        }

        public ILoodsman LoodsmanHandler { get; private set; }
        public ILoodsmanApi LoodsmanApiHandler { get; private set; }
        public IUserExternal UserExternal { get; private set; }
        public IFullScreenDataAdapter FullScreenDataAdapter { get; private set; }

        public Dispatcher GetDispatcher()
        {
            return _dispatcher;
        }

        /// <summary>
        /// Builds the model's preview anew with new handlers; that preview becomes the current one.
        /// The preview it replaces is cleared, so its document leaves any comparison.
        /// </summary>
        public void Reload(IExternalViewerModel externalViewer)
        {
            if (_currentPreview != null)
                _currentPreview.Clear();
            _annotationHandler = new AnnotationHandler();
            _signatureHandler = new SignatureHandler();
            var printerDialogFactory = new PrinterDialogFactory(new IntPtr(LoodsmanHandler.GetWindowHandle()));
            externalViewer.InitModel(_annotationHandler, _signatureHandler, _printManager, printerDialogFactory, _dispatcher);
            _currentModel = externalViewer;
            _currentPreview = externalViewer.Preview;
        }

        /// <summary>
        /// A file that is not read-only gets a rotation saver, so a rotation is written back in a
        /// host save session.
        /// </summary>
        public void LoadFile(string filePath, bool readOnly, IPreviewModel previewModel, IExternalViewerModel externalViewer)
        {
            SetFactoriesForModels(previewModel, filePath, readOnly);
            _currentFilePath = filePath;
            if (!readOnly)
            {
                previewModel.SetRotationSaver(new RotatorSaver(filePath, LoodsmanHandler));
            }
            using (var stream = File.OpenRead(filePath))
            {
                previewModel.Load(stream);
            }
        }

        /// <summary>
        /// The factories of one file share one lock object. A read-only file gets none, so nothing
        /// writes to it.
        /// </summary>
        public void SetFactoriesForModels(IPreviewModel previewModel, string filePath, bool readOnly)
        {
            if (readOnly)
            {
                return;
            }
            var lockObject = new object();
            _annotationHandler.Factory = _currentModel.GetAnnotationFactory(_user, filePath, lockObject, LoodsmanHandler, _dispatcher);
            _signatureHandler.Factory = _currentModel.GetSignatureFactory(_user, filePath, lockObject, LoodsmanHandler, _dispatcher);
        }

        public void Load(Stream stream)
        {
            _currentPreview.Load(stream);
        }

        public void SaveAnnotation()
        {
            _annotationHandler.SaveAnnotations();
        }

        public void Clear(IExternalViewerModel externalViewer)
        {
            externalViewer.Preview.Clear();
            _currentFilePath = null;
        }

        public void MakeFullscreenDataAdapter()
        {
            FullScreenDataAdapter = new FullScreenDataAdapter(LoodsmanApiHandler.GetFullScreenData());
        }

        public int GetSignatureCount()
        {
            return ReadSignatures().Count;
        }

        public ISignature GetSignature(int index)
        {
            return new Signature(ReadSignatures()[index]);
        }

        private Collection<SignatureDisplayParams> ReadSignatures()
        {
            using (var stream = File.OpenRead(_currentFilePath))
            {
                return new XpsSignaturesHelper(new LoodsmanSignatureProxy(_user)).GetSignatureDisplayParams(stream);
            }
        }
    }
}
