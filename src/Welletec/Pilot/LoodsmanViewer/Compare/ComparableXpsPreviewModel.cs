/*
 * A preview model whose documents can take part in a two-document comparison. It adds a history
 * tab for one document index and keeps the selected tab in per-user settings. The constructor
 * creates a ModelComparator over the base class's render view model. From then on, every loaded
 * document is registered with the shared compare manager. Info banners are queued on the
 * dispatcher, so callers on any thread can show or hide them. A model built as slave never reads
 * or writes settings, so only the main preview stores the tab choice.
 */
using System.Windows;
using Welletec.Pilot.DocumentComparer.UI;
using Welletec.Pilot.LoodsmanViewer.History;
using Welletec.Pilot.LoodsmanViewer.Tools;
using Welletec.Pilot.VisualElements.Tools;
using Welletec.Pilot.XpsRender.Annotations;
using Welletec.Pilot.XpsRender.Printer;
using Welletec.Pilot.XpsRender.Signatures;
using Welletec.Pilot.XpsRender.Viewer;
using Visualizer;
using Visualizer.Tools;

namespace Welletec.Pilot.LoodsmanViewer.Compare
{
    public class ComparableXpsPreviewModel : XpsPreviewModel, IComparablePreviewModel
    {
        private readonly ModelComparator _comparator;
        private readonly System.Windows.Threading.Dispatcher _dispatcher;
        private readonly int _currentDocumentIndex;
        private HistoryViewModel _historyModel;
        private readonly bool _isSlave;
        /// <summary>
        /// Holds the selected tab index, so the property survives between sessions through
        /// LoadSettings and SaveSettings.
        /// </summary>
        private readonly FullscreenXpsPreviewSettings _xpsPreviewSettings = new FullscreenXpsPreviewSettings();

        public ComparableXpsPreviewModel(AnnotationHandler annotationHandler,
             SignatureHandler signatureHandler, PrintManager printManager, IPrintDialogFactory printDialogFactory,
             IRenderHostApp hostApp, ICompareManager compareManager, IFullScreenDataAdapter fullScreenDataAdapter, IExternalViewerModel viewer, IToolbar toolbar, int documentIndex, bool isSlave = false)
             : base(annotationHandler, signatureHandler, printManager, printDialogFactory, hostApp, toolbar)
        {
            _isSlave = isSlave;
            _currentDocumentIndex = documentIndex;
            _dispatcher = hostApp.GetDispatcher();
            // Needs the render view model from the base constructor. From here on, each document
            // load adds a new comparable render to the compare manager.
            _comparator = new ModelComparator(compareManager, XpsRenderViewModel, _dispatcher);
            InitTabControl(fullScreenDataAdapter, viewer);
        }

        public override int SelectedTabIndex
        {
            get { return _xpsPreviewSettings.SelectedTabIndex; }
            set
            {
                // Negative values are clamped to zero. For example, setting -1 stores 0.
                _xpsPreviewSettings.SelectedTabIndex = value < 0 ? 0 : value;
                NotifyOfPropertyChange(() => SelectedTabIndex);
            }
        }

        /// <summary>
        /// True only while this model's current comparable render is in the compare manager's list.
        /// </summary>
        public bool InCompare()
        {
            return _comparator.CompareManager.IsInCompare(_comparator.ComparableRender);
        }

        /// <summary>
        /// Treats an empty string from the history model as meaning there is no previous version.
        /// </summary>
        public bool HasPreviousVersion()
        {
            var previousVersion = _historyModel.GetPreviousVersion();
            return !previousVersion.Equals(string.Empty);
        }

        public void ReloadHistory(int index)
        {
            _historyModel.RecieveHistory(index);
        }

        private void InitTabControl(IFullScreenDataAdapter fullScreenDataAdapter, IExternalViewerModel viewer)
        {
            _historyModel = new HistoryViewModel(fullScreenDataAdapter, viewer);
            // History is fetched for this model's document index before the tab is added, so the
            // tab starts filled.
            _historyModel.RecieveHistory(_currentDocumentIndex);
            AddTab(_historyModel);
        }

        public override void LoadSettings()
        {
            if (!_isSlave)
                SettingsSerializer.Current.Restore(_xpsPreviewSettings);
        }

        public override void SaveSettings()
        {
            if (!_isSlave)
                SettingsSerializer.Current.Save(_xpsPreviewSettings);
        }

        /// <summary>
        /// The comparator goes first: it unsubscribes from document loads and drops its render from
        /// the compare manager before the base class clears the view.
        /// </summary>
        public override void Clear()
        {
            _comparator.Clear();
            base.Clear();
        }

        public string GetPreviousVersion()
        {
            return _historyModel.GetPreviousVersion();
        }

        /// <summary>
        /// The banner is centred. Unlike the adapter's banners, it keeps its default colour.
        /// </summary>
        public void ShowInfo(string message)
        {
            _dispatcher.BeginInvoke(new System.Action(() =>
            {
                var compareInfoTextBlock = new CompareInfoTextBlock { Text = message, HorizontalAlignment = HorizontalAlignment.Center };
                compareInfoTextBlock.Resources.MergedDictionaries.Add(ApplicationGenericResources.Instance);
                compareInfoTextBlock.Init();
                XpsRenderViewModel.ShowInfo(compareInfoTextBlock);
            }));
        }

        public void HideInfo()
        {
            _dispatcher.BeginInvoke(new System.Action(() => XpsRenderViewModel.HideInfo()));
        }

        public void SetCurrentVersion(string filePath)
        {
            _historyModel.SetCurrentVersion(filePath);
        }

        /// <summary>
        /// Explicit implementation that exposes the base class's render view model through the
        /// interface.
        /// </summary>
        XpsRenderViewModel IComparablePreviewModel.XpsRenderViewModel { get { return XpsRenderViewModel; } }
    }
}
