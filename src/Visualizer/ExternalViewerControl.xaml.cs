/*
 * Acts as the WPF plug-in viewer, and its DataContext is the model that does the work. The
 * constructor sets up the theme, the settings and the exception dialog before the XAML loads. It
 * then shows the empty document model. Initialize builds a ModelWorker around the host and points
 * the dialog service at the host's window. It then swaps in the factory's model for the preview
 * type. LoadFile and Clear go to whichever model is current, and the signature queries go to the
 * ModelWorker.
 */
using System;
using Welletec.Pilot.LoodsmanViewer;
using Welletec.Pilot.LoodsmanViewer.Tools;
using Welletec.Pilot.LoodsmanViewer.ViewerModel;
using Visualizer.ExceptionDialog;
using Visualizer.Tools;
using Proxy.Net;
using Proxy.Net.WPF;

namespace Visualizer
{
    /// <summary>
    /// The viewer behind ExternalViewerWrapper. It shows the empty model until Initialize, then the
    /// model of the preview type it is given.
    /// </summary>
    [VisualPluginAttribute]
    [NeedsManagedWrapper(typeof(ExternalViewerWrapper))]
    [Plugin]
    public partial class ExternalViewerControl : VisualPlugin, IViewerControl
    {
        private readonly IExternalViewerModelFactory _modelFactory = new ExternalViewerModelFactory();
        private readonly IDialogService _dialogService;
        private IModelWorker _modelWorker;

        public ExternalViewerControl()
        {
            // This must come before InitializeComponent, because the XAML uses the colour scheme
            // it sets.
            _dialogService = VisualPluginSetup.Initialize(Dispatcher);
            InitializeComponent();

            // The control always has a model, so LoadFile and Clear never meet a null model, even
            // before Initialize.
            ViewModel = _modelFactory.GetEmptyDocumentView();
        }

        /// <summary>
        /// The model shown, which the fullscreen window reaches through the plug-in.
        /// </summary>
        public IExternalViewerModel ViewModel
        {
            // Gives null if the DataContext has been replaced by something that is not a viewer
            // model.
            get { return DataContext as IExternalViewerModel; }
            private set { DataContext = value; }
        }

        public void Initialize(ILoodsmanApi handler, IUserExternal user, IFullScreenDataAdapterHolder fullScreenDataAdapterHolder, LoodsmanPreviewType type)
        {
            // Each call replaces the worker, and the model built below is bound to this new
            // worker.
            _modelWorker = new ModelWorker(Dispatcher, handler, user);
            _dialogService.SetParentWindow(new IntPtr(_modelWorker.LoodsmanHandler.GetWindowHandle()));
            ViewModel = _modelFactory.GetDocumentView(_modelWorker, fullScreenDataAdapterHolder, type);
        }

        public void LoadFile(string fileName, bool readOnly)
        {
            ViewModel.OpenFile(fileName, readOnly);
        }

        public void Clear()
        {
            ViewModel.Clear();
        }

        public int GetSignatureCount()
        {
            // Needs Initialize to have run, since _modelWorker is set only there.
            return _modelWorker.GetSignatureCount();
        }

        public ISignature GetSignature(int index)
        {
            return _modelWorker.GetSignature(index);
        }
    }
}
