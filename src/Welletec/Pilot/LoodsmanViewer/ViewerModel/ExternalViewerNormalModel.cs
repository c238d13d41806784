/*
 * View model of the normal external viewer. It owns an XpsPreviewModel and leaves loading, saving,
 * clearing and full-screen data to the IModelWorker, passing itself to the worker's LoadFile,
 * Reload and Clear. InitModel builds the preview model, hands this model to the toolbar and adds
 * the full-screen button. OpenFile closes the current document before loading, and remembers the
 * path and read-only flag so the full-screen window can open the same file. The factory methods
 * return LoodsmanAnnotationFactory and LoodsmanSignatureFactory instances.
 */
using System.IO;
using System.Windows.Input;
using Welletec.Pilot.LoodsmanViewer.Annotations;
using Welletec.Pilot.VisualElements.Themes;
using Welletec.Pilot.VisualElements.Tools;
using Welletec.Pilot.XpsRender;
using Welletec.Pilot.XpsRender.Annotations;
using Welletec.Pilot.XpsRender.External;
using Welletec.Pilot.XpsRender.Printer;
using Welletec.Pilot.XpsRender.Signatures;
using Welletec.Pilot.XpsRender.Viewer;
using Microsoft.Practices.Prism.Commands;
using Visualizer;
using Visualizer.Signatures;
using Visualizer.Tools;
using IUser = Visualizer.Tools.IUser;


namespace Welletec.Pilot.LoodsmanViewer.ViewerModel
{
    internal class ExternalViewerNormalModel : PropertyChangedBase,
        ISignatureLoader, IRenderHostApp, IExternalViewerModel, IToolbarBehaviour
    {
        private readonly IModelWorker _modelWorker;
        private readonly IToolbar _toolbar;
        /// <summary>
        /// Recorded by OpenFile and reused by ToggleFullscreen to open the same file full screen;
        /// before any OpenFile the path is null.
        /// </summary>
        private string _filePath;
        private bool _readOnly;
        private XpsPreviewModel _xpsPreviewModel;

        public XpsRenderType AppType
        {
            get { return XpsRenderType.ExternalNormal; }
        }

        public ICommand ToggleNavigationCommand { get; private set; }

        public string ToggleListViewText { get; private set; }

        public DelegateCommand FullScreenCommand { get; private set; }

        public XpsPreviewModel XpsPreviewModel
        {
            get { return _xpsPreviewModel; }
            // Raises a property-change notification so bound views pick up a replaced preview
            // model.
            set
            {
                _xpsPreviewModel = value;
                NotifyOfPropertyChange(() => XpsPreviewModel);
            }
        }

        /// <summary>
        /// The same object as XpsPreviewModel; it is null until something assigns that property, as
        /// InitModel does.
        /// </summary>
        public IPreviewModel Preview
        {
            get { return XpsPreviewModel; }
        }

        public ExternalViewerNormalModel(IModelWorker modelWorker, IToolbar toolbar)
        {
            _toolbar = toolbar;
            _modelWorker = modelWorker;
            // The worker's Reload gets this model during construction, before any file is open;
            // both fields are already assigned, so any callback from Reload finds them set.
            _modelWorker.Reload(this);
        }

        public System.Windows.Threading.Dispatcher GetDispatcher()
        {
            return _modelWorker.GetDispatcher();
        }

        public void SaveAnnotations()
        {
            _modelWorker.SaveAnnotation();
        }

        public void OpenFile(string filePath, bool readOnly)
        {
            // Order: close and reload, then store the path and flag, then load into the current
            // XpsPreviewModel, with this model passed along as the external viewer.
            CloseCurrent();
            _filePath = filePath;
            _readOnly = readOnly;
            _modelWorker.LoadFile(filePath, readOnly, XpsPreviewModel, this);
        }

        public void Reload()
        {
            _modelWorker.Reload(this);
        }

        public void ReloadHistory(int index)
        {
            
        }

        public void RaiseToolbarButtonsCanExecute()
        {
        }

        public void ReloadHistory()
        {
            
        }

        public void InitToolbar()
        {
            // Sets only FullScreenCommand, with a localized hint and icon.
            FullScreenCommand = new DelegateCommand(ToggleFullscreen) { Hint = LocalizationResources.Fullscreen, Icon = Icons.Instance.FullScreenIcon };
        }

        public void InitModel(AnnotationHandler annotationHandler, SignatureHandler signatureHandler, PrintManager printManager, PrinterDialogFactory printerDialogFactory, System.Windows.Threading.Dispatcher dispatcher)
        {
            XpsPreviewModel = new XpsPreviewModel(annotationHandler, signatureHandler, printManager, printerDialogFactory, this, new Welletec.Pilot.XpsRender.Viewer.Toolbar());
            _toolbar.InitToolbar(this);
            // The button takes whatever FullScreenCommand holds at this point; that property is
            // assigned only in InitToolbar, so it is null unless InitToolbar has already run.
            XpsPreviewModel.XpsRenderViewModel.AddToolbarButton(new Welletec.Pilot.VisualElements.Controls.ToolbarButton{Command = FullScreenCommand}, true);
        }

        public IAnnotationFactory GetAnnotationFactory(IUser user, string filepath, object lockObject, ILoodsman loodsman, System.Windows.Threading.Dispatcher dispatcher)
        {
            return new LoodsmanAnnotationFactory(user, filepath, lockObject, loodsman, dispatcher);
        }

        public ISignatureFactory GetSignatureFactory(IUser user, string filepath, object lockObject, ILoodsman loodsman, System.Windows.Threading.Dispatcher dispatcher)
        {
            // Each call builds a fresh change listener over the given handle, lock object and
            // path, with this model attached. The signature factory receives that listener rather
            // than the path or lock.
            var loodsmanDocumentChangeListener = new LoodsmanDocumentChangeListener(loodsman, lockObject, filepath, this);
            return new LoodsmanSignatureFactory(user, loodsman, loodsmanDocumentChangeListener);
        }

        public void Load(Stream stream)
        {
            _modelWorker.Load(stream);
        }

        public void Clear()
        {
            _modelWorker.Clear(this);
        }

        private void ToggleFullscreen()
        {
            // The int handle from the worker's ILoodsman is widened to IntPtr for
            // WindowInteropHelper.Owner.
            var loodsmanHandle = new System.IntPtr(_modelWorker.LoodsmanHandler.GetWindowHandle());
            // Annotations are saved before the full-screen window opens the same file, and the
            // full-screen adapter is built before the window that takes it.
            SaveAnnotations();
            _modelWorker.MakeFullscreenDataAdapter();
            var fullScreenWindow = new FullscreenExternalViewer(_modelWorker.FullScreenDataAdapter)
                {
                    WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner,
                };
            var wih = new System.Windows.Interop.WindowInteropHelper(fullScreenWindow);
            // The native owner is set before Show, so CenterOwner centres the window over the
            // handle's window.
            wih.Owner = loodsmanHandle;
            var model = fullScreenWindow.DataContext as FullscreenExternalViewerModel;
            // If the window's DataContext is not a FullscreenExternalViewerModel, the window is
            // never shown.
            if (model == null) return;
            model.InitLeftSide(_modelWorker.LoodsmanApiHandler, _modelWorker.UserExternal);
            // Both sides get the same API handler and user.
            model.InitRightSide(_modelWorker.LoodsmanApiHandler, _modelWorker.UserExternal);
            fullScreenWindow.Show();
            // Opens the path and flag from the last OpenFile after the window is shown.
            model.OpenFile(_filePath, _readOnly);
        }

        private void CloseCurrent()
        {
            // With no render view model there is nothing to close. A shown document has its
            // annotations saved before the worker's Reload receives this model.
            if (_xpsPreviewModel.XpsRenderViewModel == null) return;
            if (XpsPreviewModel.XpsRenderViewModel.Document != null)
            {
                _modelWorker.SaveAnnotation();
            }
            _modelWorker.Reload(this);
        }
    }
}
