/*
 * Hosts an XPS viewer as a visual plugin and exposes it to an external caller through a wrapper
 * that turns exceptions into boolean results. The wrapper forwards LoadFile and Clear to the
 * plugin control. The control forwards them to a view model, which opens the file as a stream and
 * hands it to the render model. In its constructor the control builds or reuses that view model
 * and binds it to the named render view. As a result, the model's render view and render model
 * already exist when the first load or clear call arrives.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using Welletec.Pilot.VisualElements.Themes;
using Welletec.Pilot.VisualElements.Tools;
using Welletec.Pilot.LoodsmanViewer.Tools;
using Welletec.Pilot.XpsRender.Viewer;
using Visualizer.ExceptionDialog;
using Welletec.Pilot.LoodsmanViewer;
using Proxy.Net;
using Proxy.Net.CrossPlatform;
using Proxy.Net.WPF;
using Proxy.Net.WPF.Internal;

namespace Visualizer
{
    [VisualPluginAttribute]
    [NeedsManagedWrapper(typeof(SimplifiedViewerWrapper))]
    [Plugin]
    public partial class SimplifiedVisualier : VisualPlugin, ISimplifiedViewerControl
    {
        /// <summary>
        /// Set once in the constructor. Clear uses it, but LoadFile reads DataContext instead, so
        /// the two paths only agree while DataContext still holds this model.
        /// </summary>
        private SimplifiedExternalViewerModel _viewModel;

        /// <summary>
        /// Static, so each new control overwrites the value for every instance.
        /// </summary>
        private static IDialogService _dialogService;

        public SimplifiedVisualier()
        {
            _dialogService = VisualPluginSetup.Initialize(Dispatcher);
            // InitializeComponent must run before InitViewModel, because InitViewModel reads the
            // named xpsRenderView element that InitializeComponent creates.
            InitializeComponent();

            InitViewModel();
        }

        public void LoadFile(string fileName)
        {
            var viewModel = DataContext as SimplifiedExternalViewerModel;
            // If DataContext has been replaced by anything else, the load is silently skipped and
            // the wrapper still reports success.
            if (viewModel != null)
            {
                viewModel.OpenFile(fileName);
            }
        }

        public void Clear()
        {
            _viewModel.Clear();
        }

        private void InitViewModel()
        {
            // Reuses a model already present in DataContext and creates a new one only when none
            // is there.
            _viewModel = DataContext as SimplifiedExternalViewerModel;
            if (_viewModel == null)
            {
                _viewModel = new SimplifiedExternalViewerModel(Dispatcher);
                DataContext = _viewModel;
            }

            // The null check makes render setup happen once per model. The view is assigned first
            // because InitRenderView writes the render model into it.
            if (_viewModel.XpsRenderView == null)
            {
                _viewModel.XpsRenderView = xpsRenderView;
                _viewModel.InitRenderView();
            }
            
        }
    }

    internal class SimplifiedExternalViewerModel : PropertyChangedBase, IRenderHostApp
    {
        private readonly Welletec.Pilot.XpsRender.Printer.PrintManager _printerManager;
        private readonly Dispatcher _dispatcher;

        public XpsRenderView XpsRenderView;

        public Welletec.Pilot.XpsRender.XpsRenderType AppType
        {
            get { return Welletec.Pilot.XpsRender.XpsRenderType.Acsimplifiedviewer; }
            // Writes are ignored, and the getter always returns the same render type.
            set { }
        }

        public System.Windows.Input.ICommand ToggleNavigationCommand { get; private set; }
        public string ToggleListViewText { get; private set; }
        IPreviewModel _xpsRenderModel;
        public IPreviewModel XpsRenderModel
        {
            get { return _xpsRenderModel; }
            set
            {
                _xpsRenderModel = value;
                NotifyOfPropertyChange(() => XpsRenderModel);
            }
        }

        public SimplifiedExternalViewerModel(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
            _printerManager = new Welletec.Pilot.XpsRender.Printer.PrintManager();
        }

        public Dispatcher GetDispatcher()
        {
            return _dispatcher;
        }

        public void InitRenderView()
        {
            // Passing IntPtr.Zero gives the print dialogs no owner window. The model passes itself
            // as the render host.
            XpsRenderModel = new Welletec.Pilot.XpsRender.Viewer.XpsRenderViewModel(
                new Tools.PrinterDialogFactory(IntPtr.Zero), _printerManager, this,
                new Welletec.Pilot.XpsRender.Viewer.Toolbar());
            XpsRenderModel.AnnotationViewModel = new Welletec.Pilot.LoodsmanViewer.Annotations.EditModeAnnotationViewModel();
            XpsRenderModel.SignatureViewModel = new Welletec.Pilot.LoodsmanViewer.Signatures.EditModeSignatureViewModel();

            // Attached to the view last, after the annotation and signature models are set.
            XpsRenderView.ViewModel = XpsRenderModel;
        }

        public void OpenFile(string fileName)
        {
            // The stream is disposed as soon as Load returns. A missing or locked file throws
            // here, and the exception reaches the wrapper's catch.
            using (var stream = System.IO.File.OpenRead(fileName))
            {
                XpsRenderModel.Load(stream);
            }
        }

        public void Clear()
        {
            XpsRenderModel.Clear();
        }
    }

    public class SimplifiedViewerWrapper : VisualPluginWrapper, IExternalSimplifiedViewerApi
    {
        /// <summary>
        /// Not reset on success, so GetLastError returns the most recent failure even after later
        /// calls succeed.
        /// </summary>
        private string _lastError = string.Empty;

        private new ISimplifiedViewerControl PluginInstance
        {
            // Yields null when the hosted instance does not implement the control interface. The
            // NullReferenceException that follows is caught by the calls below.
            get { return base.PluginInstance as ISimplifiedViewerControl; }
        }


        public string GetLastError()
        { 
            return _lastError;
        }

        /// <summary>
        /// Returns false and records the exception message, so no exception escapes to the external
        /// caller.
        /// </summary>
        public bool LoadFile(string fileName)
        {
            try
            {
                PluginInstance.LoadFile(fileName);
                return true;
            }
            catch (Exception e)
            {
                _lastError = e.Message;
                return false;
            }
        }

        public bool Clear()
        {
            try
            {
                PluginInstance.Clear();
                return true;
            }
            catch (Exception e)
            {
                _lastError = e.Message;
                return false;
            }
        }
    }
}
