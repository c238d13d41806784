/*
 * Runs the read-only side of the full-screen comparison, which shows another version of a document
 * next to the master viewer. InitModel builds its preview model with tab 2 selected and with a
 * compare manager taken from a holder created just for that call. OpenFile and LoadPreviosVersion
 * both reload the worker and save annotations of a loaded document. Each then either shows a
 * message or loads the file through the worker, always read-only.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Welletec.Pilot.Core;
using Welletec.Pilot.VisualElements.Tools;
using Welletec.Pilot.LoodsmanViewer.Annotations;
using Welletec.Pilot.LoodsmanViewer.Compare;
using Welletec.Pilot.LoodsmanViewer.Tools;
using Welletec.Pilot.XpsRender;
using Welletec.Pilot.XpsRender.Annotations;
using Welletec.Pilot.XpsRender.Printer;
using Welletec.Pilot.XpsRender.Signatures;
using Welletec.Pilot.XpsRender.Tools;
using Welletec.Pilot.XpsRender.Viewer;
using System.IO;
using Visualizer;
using Visualizer.Signatures;
using Visualizer.Tools;

namespace Welletec.Pilot.LoodsmanViewer.ViewerModel
{
    internal class ExternalViewerComparableSlaveModel : PropertyChangedBase, ISignatureLoader, IRenderHostApp, IExternalViewerModel, IToolbarBehaviour
    {
        private readonly IModelWorker _modelWorker;
        private readonly IFullScreenDataAdapter _fullScreenDataAdapter;

        #region Свойства

        /// <summary>
        /// Index handed to the preview model in InitModel and to ReloadHistory. Only
        /// LoadPreviosVersion changes it, so InitModel uses 0 unless that method ran first.
        /// </summary>
        private int _currentDocumnetIndex;

        public ICommand ToggleNavigationCommand { get; private set; }

        public string ToggleListViewText { get; private set; }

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

        public XpsRenderType AppType
        {
            get { return XpsRenderType.ComparablePreview; }
        }
        #endregion

        #region Конструктор

        
        /// <summary>
        /// Unlike the master model, it takes no toolbar, and its InitToolbar does nothing. The
        /// worker is reloaded with this model as soon as it is built.
        /// </summary>
        public ExternalViewerComparableSlaveModel(IModelWorker modelWorker, IFullScreenDataAdapterHolder fullScreenDataAdapterHolder)
        {
            _fullScreenDataAdapter = fullScreenDataAdapterHolder.GetFullScreenDataAdapter();
            _modelWorker = modelWorker;
            _modelWorker.Reload(this);
        }
        #endregion

        public IPreviewModel Preview
        {
            get { return XpsPreviewModel; }
        }

        #region Методы
        public void InitModel(AnnotationHandler annotationHandler, SignatureHandler signatureHandler, PrintManager printManager, PrinterDialogFactory printerDialogFactory, Dispatcher dispatcher)
        {
            // The holder is local, so this class keeps no reference to it once the preview model
            // is built.
            var compareManagerHolder = new CompareManagerHolder();
             XpsPreviewModel = new ComparableXpsPreviewModel(annotationHandler, signatureHandler, printManager, printerDialogFactory, this, compareManagerHolder.GetCompareMangerInstance(),
                _fullScreenDataAdapter, this, new Welletec.Pilot.XpsRender.Viewer.Toolbar(), _currentDocumnetIndex, true);
            XpsPreviewModel.SelectedTabIndex = 2;
        }
        
        public IAnnotationFactory GetAnnotationFactory(IUser user, string filepath, object lockObject, ILoodsman loodsman, Dispatcher dispatcher)
        {
            // Passes null where the master model passes itself.
            return new LoodsmanAnnotationFactoryFullscreen(user, filepath, lockObject, loodsman, dispatcher, _fullScreenDataAdapter, null);
        }
        
        public ISignatureFactory GetSignatureFactory(IUser user, string filepath, object lockObject, ILoodsman loodsman, Dispatcher dispatcher)
        {
            var listener = new LoodsmanDocumentChangeListener(loodsman, lockObject, filepath, this);
            return new LoodsmanSignatureFactory(user, loodsman, listener);
        }

        public Dispatcher GetDispatcher()
        {
            return _modelWorker.GetDispatcher();
        }

        public void Clear()
        {
            _modelWorker.Clear(this);
        }


        public void InitToolbar()
        {
        }

        public void RaiseToolbarButtonsCanExecute()
        {
        }

        public void SaveAnnotations()
        {
            _modelWorker.SaveAnnotation();
        }

        /// <summary>
        /// The readOnly argument is not used, and the file is always loaded read-only. On an empty
        /// or PDF-like path the message is shown without clearing the preview.
        /// </summary>
        public void OpenFile(string filePath, bool readOnly)
        {
            CloseCurrent();
            _xpsPreviewModel.AddUpdateMask(EUpdateFlag.MainDocument);
            _xpsPreviewModel.SetCurrentVersion(filePath);
            _xpsPreviewModel.HideInfo();
            if (string.IsNullOrEmpty(filePath) || filePath.IsPdfAlike())
            {
                string message = "Невозможно открыть Pdf в данном режиме";
                if (string.IsNullOrEmpty(filePath))
                {
                    message = "Нет файла";
                }

                _xpsPreviewModel.ShowInfo(message);
                return;
            }
            _modelWorker.LoadFile(filePath,true,_xpsPreviewModel, this);
        }


        /// <summary>
        /// The index is set before CloseCurrent and ReloadHistory, so the history shown is the one
        /// for that index. An empty path means there is no earlier version and shows that message.
        /// The update mask is set only when a file is actually about to load.
        /// </summary>
        public void LoadPreviosVersion(string filePath, int index)
        {
            _currentDocumnetIndex = index;
            CloseCurrent();
            _xpsPreviewModel.ReloadHistory(_currentDocumnetIndex);
            _xpsPreviewModel.SetCurrentVersion(filePath);
            _xpsPreviewModel.HideInfo();
            if (string.IsNullOrEmpty(filePath) || filePath.IsPdfAlike())
            {
                _xpsPreviewModel.Clear();

                string message = "Невозможно открыть Pdf в данном режиме";
                if (string.IsNullOrEmpty(filePath))
                {
                    message = "Нет предыдущей версии";
                }

                _xpsPreviewModel.ShowInfo(message);
                return;
            }
            _xpsPreviewModel.AddUpdateMask(EUpdateFlag.MainDocument);
            _modelWorker.LoadFile(filePath, true, _xpsPreviewModel, this);
        }

        /// <summary>
        /// Passes the stream to the worker as it is.
        /// </summary>
        public void Load(Stream stream)
        {
            _modelWorker.Load(stream);
        }
        /// <summary>
        /// The worker is reloaded first, so the reload happens even when the render view model is
        /// absent. Annotations are saved afterwards, and only if a document is loaded.
        /// </summary>
        private void CloseCurrent()
        {
            _modelWorker.Reload(this);
            if (XpsPreviewModel.XpsRenderViewModel == null)
                return;

            if (XpsPreviewModel.XpsRenderViewModel.Document != null)
            {
                _modelWorker.SaveAnnotation();             
            }            
        }

        #endregion
    }
}
