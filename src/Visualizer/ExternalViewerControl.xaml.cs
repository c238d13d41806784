using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Welletec.Pilot.VisualElements.Themes;
using Welletec.Pilot.VisualElements.Tools;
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
        private IModelWorker _modelWorker;

        private static IDialogService _dialogService;

        public ExternalViewerControl()
        {
            var color = System.Windows.Media.Color.FromArgb(255, 0x53, 0xB8, 0x72);
            ColorScheme.Initialize(color);

            LayoutSerializer.SetApplicationSettingsSerializer(new SettingsSerializer(new SettingsStoreFactory(null), new List<Type>(), "ExternalViewer"));

            _dialogService = new DialogService();
            Dispatcher.UnhandledException += ShowException;
            InitializeComponent();

            ViewModel = _modelFactory.GetEmptyDocumentView();
        }

        /// <summary>
        /// The model shown, which the fullscreen window reaches through the plug-in.
        /// </summary>
        public IExternalViewerModel ViewModel
        {
            get { return DataContext as IExternalViewerModel; }
            private set { DataContext = value; }
        }

        public void Initialize(ILoodsmanApi handler, IUserExternal user, IFullScreenDataAdapterHolder fullScreenDataAdapterHolder, LoodsmanPreviewType type)
        {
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
            return _modelWorker.GetSignatureCount();
        }

        public ISignature GetSignature(int index)
        {
            return _modelWorker.GetSignature(index);
        }

        private void ShowException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            e.Handled = true;
            _dialogService.ShowException(e.Exception);
        }
    }
}
