/*
 * Stands in when no document view is wanted. It reports NoRender, builds a plain preview model
 * from new annotation, signature and print handlers, and ignores the open, save, load, clear and
 * toolbar calls. Only the annotation and signature factory methods do real work, returning
 * Loodsman factories.
 */
using System.Windows.Input;
using Welletec.Pilot.VisualElements.Tools;
using Welletec.Pilot.LoodsmanViewer.Annotations;
using Welletec.Pilot.LoodsmanViewer.Tools;
using Welletec.Pilot.XpsRender;
using Welletec.Pilot.XpsRender.Annotations;
using Welletec.Pilot.XpsRender.Printer;
using Welletec.Pilot.XpsRender.Signatures;
using Welletec.Pilot.XpsRender.Viewer;
using System.IO;
using System.Windows.Threading;
using Visualizer;
using Visualizer.Signatures;
using Visualizer.Tools;

namespace Welletec.Pilot.LoodsmanViewer.ViewerModel
{
    internal class ExternalViewerEmptyModel : PropertyChangedBase, ISignatureLoader, IRenderHostApp, IExternalViewerModel, IToolbarBehaviour
    {
        #region Поля
        private readonly Dispatcher _dispatcher;
        #endregion

        #region Свойства
        public ICommand ToggleNavigationCommand { get; private set; }

        public string ToggleListViewText { get; private set; }

        public XpsPreviewModel XpsPreviewModel
        {
            get { return _xpsPreviewModel; }
            set
            {
                _xpsPreviewModel = value;
                NotifyOfPropertyChange(() => XpsPreviewModel);
            }
        }

        private XpsPreviewModel _xpsPreviewModel;

        public XpsRenderType AppType
        {
            get { return XpsRenderType.NoRender; }
        }

        public IPreviewModel Preview
        {
            get { return XpsPreviewModel; }
        }


        #endregion

        #region Конструктор
        public ExternalViewerEmptyModel()
        {

            // No printer dialog factory is given, and this model is passed as the host. Because
            // InitModel does nothing, this preview model is the one that stays in place.
            XpsPreviewModel = new XpsPreviewModel(new AnnotationHandler(), new SignatureHandler(), new PrintManager(), null,
                                                           this, new Welletec.Pilot.XpsRender.Viewer.Toolbar());
        }
        #endregion

        #region Методы
        public Dispatcher GetDispatcher()
        {
            return _dispatcher;
        }
        /// <summary>
        /// Every argument is ignored, so handlers passed by the caller are not used.
        /// </summary>
        public void InitModel(AnnotationHandler annotationHandler, SignatureHandler signatureHandler, PrintManager printManager, PrinterDialogFactory printerDialogFactory, Dispatcher dispatcher)
        {
        }
         
        /// <summary>
        /// Uses the plain annotation factory, without the full-screen adapter that the comparable
        /// models pass.
        /// </summary>
        public IAnnotationFactory GetAnnotationFactory(IUser user, string filepath, object lockObject, ILoodsman loodsman, Dispatcher dispatcher)
        {
            return new LoodsmanAnnotationFactory(user, filepath, lockObject, loodsman, dispatcher);
        }
        
        public ISignatureFactory GetSignatureFactory(IUser user, string filepath, object lockObject, ILoodsman loodsman, Dispatcher dispatcher)
        {
            // The change listener gets this model as its host, as in the slave model.
            var listener = new LoodsmanDocumentChangeListener(loodsman, lockObject, filepath, this);
            return new LoodsmanSignatureFactory(user, loodsman, listener);
        }

        public void SaveAnnotations() { }

        public void OpenFile(string filePath, bool readOnly) { }

        public void Reload() { }

        public void ReloadHistory(int index) { }

        #region Unnused methods
        public void RaiseToolbarButtonsCanExecute()
        {
        }

        public void ReloadHistory()
        {
        }

        public void InitToolbar()
        {
        }

        public void Load(Stream stream)
        {
        }

        public void Clear()
        {
        }
        #endregion
        #endregion
    }
}
