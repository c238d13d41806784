/*
 * Drives the full-screen master viewer, which steps through the files the full-screen data adapter
 * supplies and can switch into a version-compare mode. InitToolbar builds the navigation, compare
 * and full-screen commands, and InitModel then creates the comparable preview model and turns
 * those commands into toolbar buttons. Navigation saves annotations, moves the index, reopens the
 * file through the model worker and raises OnDocChange with the previous version's path. The
 * compare toggles change state on the compare manager and raise OnToggleCompareMode. The worker is
 * reloaded before each open, and annotations are saved whenever a loaded document is left.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Welletec.Pilot.Core;
using Welletec.Pilot.VisualElements.Themes;
using Welletec.Pilot.VisualElements.Tools;
using Welletec.Pilot.XpsRender;
using Welletec.Pilot.LoodsmanViewer.Annotations;
using Welletec.Pilot.LoodsmanViewer.Compare;
using Welletec.Pilot.LoodsmanViewer.Tools;
using Welletec.Pilot.XpsRender.Annotations;
using Welletec.Pilot.VisualElements.Controls;
using Welletec.Pilot.XpsRender.Printer;
using Welletec.Pilot.XpsRender.Signatures;
using Welletec.Pilot.XpsRender.Tools;
using Welletec.Pilot.XpsRender.Viewer;
using Microsoft.Practices.Prism.Commands;
using Visualizer;
using Visualizer.Signatures;
using Visualizer.Tools;

namespace Welletec.Pilot.LoodsmanViewer.ViewerModel
{
    public class ExternalViewerComparableMasterModel : PropertyChangedBase, ISignatureLoader, IRenderHostApp, IExternalViewerModel, IToolbarBehaviour
    {
        #region Поля и события
        #region Fields
        private readonly IToolbar _toolbar;
        private readonly IModelWorker _modelWorker;
        private readonly IFullScreenDataAdapter _fullScreenDataAdapter;
        /// <summary>
        /// Each master owns its own holder. The compare toggles, ExitFromCompareMode and InitModel
        /// ask it for the manager, and ToggleFullscreen clears it on leaving full screen.
        /// </summary>
        private readonly CompareManagerHolder _compareManagerHolder = new CompareManagerHolder();
        private string _currentFileName;
        /// <summary>
        /// Created in InitModel; after each toggle its checked state is set from _isCompareMode.
        /// </summary>
        private ToolbarToggleButton _compareModeToolbarButton;
        /// <summary>
        /// Created only when ToggleCompareMode turns the mode on, so it stays null until the first
        /// time compare mode is entered.
        /// </summary>
        private ToolbarToggleButton _autoComapreModeToolbarButton;
        private bool _isCompareMode;
        /// <summary>
        /// Read-only flag of the file that is open now, kept so ExitFromCompareMode and the compare
        /// toggle reopen that file with the same flag.
        /// </summary>
        private bool _isReadOnly;

        private DelegateCommand _autoCompareCommand;
        private DelegateCommand _manualCompareCommand;
        private DelegateCommand _fullScreenCommand;
        private DelegateCommand _previousDocCommand;
        private DelegateCommand _nextDocCommand;
        private DelegateCommand _showDocumentsPreview;
        #endregion

        #region Events
        /// <summary>
        /// These are delegate-typed properties rather than C# events, and each is invoked only
        /// after a null check. ToggleFullscreen and ToggleCompareMode do nothing at all when their
        /// handler is unset.
        /// </summary>
        public EventHandler OnExitFullscreenMode { get; set; }
        public EventHandler<PreviousVersionEventArgs> OnToggleCompareMode { get; set; }
        public EventHandler<PreviousVersionEventArgs> OnDocChange { get; set; }
        public EventHandler OnShowPreview { get; set; }
        #endregion
        #endregion

        #region Свойства

        public ICommand ToggleNavigationCommand { get; private set; }

        public string ToggleListViewText { get; private set; }

        /// <summary>
        /// Setting the index re-queries both navigation commands, so the arrow buttons enable or
        /// disable at the ends of the list. The setter needs InitToolbar to have created those
        /// commands, which is why the constructor writes the backing field instead.
        /// </summary>
        public int CurrentDocIndex
        {
            get { return _currentDocIndex; }
            set
            {
                _currentDocIndex = value;
                _previousDocCommand.RaiseCanExecuteChanged();
                _nextDocCommand.RaiseCanExecuteChanged();
            }
        }

        private int _currentDocIndex;

        public IComparablePreviewModel XpsPreviewModel
        {
            get { return _xpsPreviewModel; }
            set
            {
                _xpsPreviewModel = value;
                NotifyOfPropertyChange(() => XpsPreviewModel);
            }
        }

        private IComparablePreviewModel _xpsPreviewModel;

        /// <summary>
        /// Written only by OpenFile and LoadFileWithIndexDelta; the property has no setter.
        /// </summary>
        public String CurrentFileName
        {
            get { return _currentFileName; }
        }

        public IPreviewModel Preview
        {
            get { return XpsPreviewModel; }
        }

        public XpsRenderType AppType
        {
            get { return XpsRenderType.ComparablePreview; }
        }
        #endregion

        #region Конструктор

        /// <summary>
        /// The start index comes from the adapter and goes straight into the field, because the
        /// commands the setter touches don't exist yet. The worker is then reloaded with this model
        /// right away.
        /// </summary>
        public ExternalViewerComparableMasterModel(IModelWorker modelWorker, IFullScreenDataAdapterHolder fullScreenDataAdapterHolder, IToolbar toolbar)
        {
            _toolbar = toolbar;
            _modelWorker = modelWorker;
            _fullScreenDataAdapter = fullScreenDataAdapterHolder.GetFullScreenDataAdapter();
            _currentDocIndex = _fullScreenDataAdapter.GetFileStartIndex();
            _modelWorker.Reload(this);
        }
        #endregion

        #region Методы
        public Dispatcher GetDispatcher()
        {
            return _modelWorker.GetDispatcher();
        }

        public void InitModel(AnnotationHandler annotationHandler, SignatureHandler signatureHandler, PrintManager printManager, PrinterDialogFactory printerDialogFactory, Dispatcher dispatcher)
        {
            // The preview model gets the current index and the compare manager from this model's
            // holder, and this model is passed in two of its parameters.
            XpsPreviewModel = new ComparableXpsPreviewModel(annotationHandler, signatureHandler, printManager, printerDialogFactory, this, _compareManagerHolder.GetCompareMangerInstance(),
                _fullScreenDataAdapter, this, new Welletec.Pilot.XpsRender.Viewer.Toolbar(), _currentDocIndex, false);
            
            _toolbar.InitToolbar(this);

            // The buttons are built from the command fields, which only InitToolbar assigns. Those
            // fields must be set by this point, or the buttons carry null commands.
            _compareModeToolbarButton = new ToolbarToggleButton { Command = _manualCompareCommand };
            _xpsPreviewModel.XpsRenderViewModel.AddToolbarButton(_compareModeToolbarButton, true);
            _xpsPreviewModel.XpsRenderViewModel.AddToolbarButton(new ToolbarButton { Command = _nextDocCommand }, false);
            _xpsPreviewModel.XpsRenderViewModel.AddToolbarButton(new ToolbarButton { Command = _previousDocCommand }, false);
            _xpsPreviewModel.XpsRenderViewModel.AddToolbarButton(new ToolbarButton { Command = _showDocumentsPreview }, false);
            // If the model is initialised again while compare mode is on, the compare button is
            // checked and the auto-compare button is added back, so the toolbar matches the state
            // kept in the fields.
            if (_isCompareMode)
            {
                _compareModeToolbarButton.IsChecked = true;
                _xpsPreviewModel.XpsRenderViewModel.AddToolbarButton(_autoComapreModeToolbarButton, true);
            }
            _xpsPreviewModel.XpsRenderViewModel.AddToolbarButton(new ToolbarButton { Command = _fullScreenCommand }, true);
        }

        public IAnnotationFactory GetAnnotationFactory(IUser user, string filepath, object lockObject, ILoodsman loodsman, Dispatcher dispatcher)
        {
            return new LoodsmanAnnotationFactoryFullscreen(user, filepath, lockObject, loodsman, dispatcher, _fullScreenDataAdapter, this);
        }

        public ISignatureFactory GetSignatureFactory(IUser user, string filepath, object lockObject, ILoodsman loodsman, Dispatcher dispatcher)
        {
            var listener = new FullscreenDocumentChangeListener(loodsman, _fullScreenDataAdapter, lockObject, filepath, this, this);
            return new LoodsmanSignatureFactory(user, loodsman, listener);
        }

        public void ReloadHistory(int index)
        {
            _xpsPreviewModel.ReloadHistory(index);
        }

        public void Clear()
        {
            _modelWorker.Clear(this);
        }

        public void SaveAnnotations()
        {
            _modelWorker.SaveAnnotation();
        }

        /// <summary>
        /// Creates the six commands with their hints and icons. They must exist before InitModel
        /// builds buttons from them and before CurrentDocIndex is set through its property.
        /// </summary>
        public void InitToolbar()
        {

            _previousDocCommand = new DelegateCommand(LoadPreviousDoc, CanLoadPreviousDoc)
            {
                Hint = "Предыдущий документ",
                Icon = Icons.Instance.LeftArrow
            };

            _nextDocCommand = new DelegateCommand(LoadNextsDoc, CanLoadNextDoc)
            {
                Hint = "Следующий документ",
                Icon = Icons.Instance.RightArrow
            };

            _fullScreenCommand = new DelegateCommand(ToggleFullscreen)
            {
                Hint = LocalizationResources.ExitFullscreen,
                Icon = Icons.Instance.FullScreenExitIcon
            };
            // CanCompare returns true, so the auto-compare, compare and document-picker commands
            // are always enabled.
            _autoCompareCommand = new DelegateCommand(ToggleAutoCompareMode, CanCompare)
            {
                Hint = "Авто сравнение",
                Icon = Icons.Instance.CompareModeAuto
            };
            _manualCompareCommand = new DelegateCommand(ToggleCompareMode, CanCompare)
            {
                Hint = "Сравнение версий документа",
                Icon = Icons.Instance.CompareMode
            };
            _showDocumentsPreview = new DelegateCommand(CommandForPreview, CanCompare)
            {
                Hint = "Выбрать документ для просмотра",
                Icon = Icons.Instance.CompareBrowse
            };
        }

        public void RaiseToolbarButtonsCanExecute()
        {
        }

        /// <summary>
        /// CloseCurrent runs first, so the document being left has its annotations saved and the
        /// worker is reloaded. The file name is stored before the path check, so a later reopen
        /// uses the same path even when it is empty or PDF-like. In both of those cases the preview
        /// is cleared, a message is shown (no file, or PDF not supported in this mode) and nothing
        /// is loaded.
        /// </summary>
        public void OpenFile(string filePath, bool readOnly)
        {
            CloseCurrent();
            _isReadOnly = readOnly;
            _xpsPreviewModel.AddUpdateMask(EUpdateFlag.MainDocument);
            _currentFileName = filePath;
            _xpsPreviewModel.SetCurrentVersion(filePath);
            _xpsPreviewModel.HideInfo();
            if (string.IsNullOrEmpty(filePath) || filePath.IsPdfAlike())
            {
                _xpsPreviewModel.Clear();

                string message = "Невозможно открыть Pdf в данном режиме";
                if (string.IsNullOrEmpty(filePath))
                {
                    message = "Нет файла";
                }

                _xpsPreviewModel.ShowInfo(message);
                return;
            }            
            // The caller's read-only flag goes to the worker together with the preview model and
            // this host.
            _modelWorker.LoadFile(filePath, readOnly, XpsPreviewModel, this);
        }

        /// <summary>
        /// The manager leaves compare mode first, then the worker is reloaded, then the current
        /// file is reopened with its own read-only flag.
        /// </summary>
        public void ExitFromCompareMode()
        {
            // Only the manager's state changes here. _isCompareMode and the toolbar buttons are
            // left for the caller to update.
            CompareManager compareManager = _compareManagerHolder.GetCompareMangerInstance();
            compareManager.ExitFromCompareMode();
            _modelWorker.Reload(this);
            OpenFile(_currentFileName, _isReadOnly);
        }

        private bool CanCompare()
        {
            return true;
        }

        /// <summary>
        /// True while a later file exists. With 5 files, index 3 gives 3 &lt; 4, which is true, and
        /// index 4 gives false. With 0 files the bound is -1, so it is never true.
        /// </summary>
        private bool CanLoadNextDoc()
        {
            int count = _fullScreenDataAdapter.GetFileCount();
            return _currentDocIndex < count - 1;
        }

        private void LoadNextsDoc()
        {
            LoadFileWithIndexDelta(+1);
        }

        private bool CanLoadPreviousDoc()
        {
            return _currentDocIndex > 0;
        }

        private void LoadPreviousDoc()
        {
            LoadFileWithIndexDelta(-1);
        }

        private void CommandForPreview()
        {
            if (OnShowPreview != null)
                OnShowPreview.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Annotations are saved before the index moves, so they belong to the document being left.
        /// Example: at index 2 with delta +1, the index becomes 3, file 3 is opened with the
        /// read-only flag from its FileItem, and file 3's previous version is then reported.
        /// </summary>
        private void LoadFileWithIndexDelta(int delta)
        {
            if (_modelWorker != null)
            {
                _modelWorker.SaveAnnotation();
            }
            CurrentDocIndex += delta;

            _currentFileName = _fullScreenDataAdapter.GetFile(CurrentDocIndex);
            FileItem fileInfo = _fullScreenDataAdapter.GetFileInfo(CurrentDocIndex);
            _isReadOnly = fileInfo.IsReadOnly;
            OpenFile(_currentFileName, _isReadOnly);
            // Read after OpenFile, so it describes the newly opened file, and OnDocChange passes
            // that path to subscribers.
            string prevVersion = XpsPreviewModel.GetPreviousVersion();

            if (OnDocChange != null)
                OnDocChange.Invoke(this, new PreviousVersionEventArgs { FilePath = prevVersion });
        }

        /// <summary>
        /// Returns early when there is no render view model yet. Otherwise it saves annotations
        /// only if a document is loaded, then reloads the worker.
        /// </summary>
        private void CloseCurrent()
        {
            if (XpsPreviewModel.XpsRenderViewModel == null)
                return;

            if (XpsPreviewModel.XpsRenderViewModel.Document != null)
            {
                _modelWorker.SaveAnnotation();
            }
            _modelWorker.Reload(this);
        }

        /// <summary>
        /// Every step is skipped when nothing handles OnExitFullscreenMode. Annotations are saved
        /// before the worker is cleared, and the compare manager is cleared before the event fires.
        /// </summary>
        private void ToggleFullscreen()
        {
            if (OnExitFullscreenMode != null)
            {
                SaveAnnotations();
                _modelWorker.Clear(this);
                _compareManagerHolder.ClearManager();
                OnExitFullscreenMode.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Flips IsAuto on the compare manager and copies the new value onto the button. The
        /// command is bound only to the auto-compare button, which exists only after compare mode
        /// has been entered.
        /// </summary>
        private void ToggleAutoCompareMode()
        {
            var compareManager = _compareManagerHolder.GetCompareMangerInstance();
            compareManager.IsAuto = !compareManager.IsAuto;
            _autoComapreModeToolbarButton.IsChecked = compareManager.IsAuto;
        }

        /// <summary>
        /// Without a subscriber, the mode is not flipped at all.
        /// </summary>
        private void ToggleCompareMode()
        {
            if (OnToggleCompareMode == null)
            {
                return;
            }

            _isCompareMode = !_isCompareMode;
            var prevVersion = XpsPreviewModel.GetPreviousVersion();
            // Entering adds a new auto-compare button, passes the previous version's path to
            // subscribers and selects tab 2 of the preview. Leaving makes the manager exit compare
            // mode, then reloads the worker and reopens the current file with its own read-only
            // flag, once inside ExitFromCompareMode and once more here. Subscribers then get empty
            // event args.
            if (_isCompareMode)
            {
                _autoComapreModeToolbarButton = new ToolbarToggleButton { Command = _autoCompareCommand };
                _xpsPreviewModel.XpsRenderViewModel.AddToolbarButtonPrelast(_autoComapreModeToolbarButton);
                OnToggleCompareMode.Invoke(this, new PreviousVersionEventArgs { FilePath = prevVersion });
                XpsPreviewModel.SelectedTabIndex = 2;
            }
            else
            {
                ExitFromCompareMode();
                _modelWorker.Reload(this);
                OpenFile(_currentFileName, _isReadOnly);
                OnToggleCompareMode.Invoke(this, new PreviousVersionEventArgs());                
            }
            // In either branch, the compare button follows _isCompareMode and the auto-compare
            // button shows the manager's IsAuto value.
            _compareModeToolbarButton.IsChecked = _isCompareMode;
            bool isAuto = _compareManagerHolder.GetCompareMangerInstance().IsAuto;
            _autoComapreModeToolbarButton.IsChecked = isAuto;
        }

        public void Load(Stream stream)
        {
            _modelWorker.Load(stream);
        }
        #endregion
    }
}
