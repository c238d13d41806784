// Stand-in for the maker's XPS renderer (Welletec.Pilot.XpsRender.Viewer), not the renderer itself:
// the models keep what is set and loaded and raise the events their callers wait for; drawing,
// paging and rotating are the real renderer's and are left out.
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using Welletec.Pilot.Core;
using Welletec.Pilot.VisualElements.Tools;
using Welletec.Pilot.XpsRender.Adorners;
using Welletec.Pilot.XpsRender.Annotations;
using Welletec.Pilot.XpsRender.External;
using Welletec.Pilot.XpsRender.Printer;
using Welletec.Pilot.XpsRender.Signatures;

namespace Welletec.Pilot.XpsRender
{
    public enum XpsRenderType
    {
        NoRender,
        Acsimplifiedviewer,
        ExternalNormal,
        ComparablePreview
    }
}

namespace Welletec.Pilot.XpsRender.Adorners
{
    public enum AdornerLayerType
    {
        DifferenceLayer,
        DifferenceAndCompareInfoLayer,
        DifferenceAndPageNumbersLayer
    }
}

namespace Welletec.Pilot.XpsRender.Viewer
{
    /// <summary>The renderer's control; it shows the model set on it.</summary>
    public class XpsRenderView : ContentControl
    {
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register("ViewModel", typeof(object),
            typeof(XpsRenderView), new PropertyMetadata(null, (view, e) => ((XpsRenderView)view).Content = e.NewValue));

        public object ViewModel
        {
            get { return GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }
    }

    /// <summary>The application that hosts a renderer.</summary>
    public interface IRenderHostApp
    {
        System.Windows.Threading.Dispatcher GetDispatcher();
    }

    /// <summary>A host whose toolbar commands are made when the toolbar is set up.</summary>
    public interface IToolbarBehaviour
    {
        void InitToolbar();
        void RaiseToolbarButtonsCanExecute();
    }

    public interface IToolbar
    {
        void InitToolbar(IToolbarBehaviour behaviour);
    }

    public class Toolbar : IToolbar
    {
        public void InitToolbar(IToolbarBehaviour behaviour)
        {
            behaviour.InitToolbar();
        }
    }

    public class EmptyLoadingChanger
    {
    }

    public class AnnotationViewModel : IAnnotationViewModel
    {
        public AnnotationViewModel(AnnotationHandler annotationHandler, EmptyLoadingChanger loadingChanger)
        {
        }

        public virtual bool HasAnnotations { get { return false; } }
        public virtual bool AnnotationsVisible { get { return true; } }
        public virtual bool IsAnnotationServiceStarted { get { return false; } }

        public virtual void Load(IDocumentViewer documentViewer)
        {
        }
    }

    public class SignatureViewModel : ISignatureViewModel
    {
        public SignatureViewModel(SignatureHandler signatureHandler, EmptyLoadingChanger loadingChanger)
        {
        }

        public virtual bool IsReadOnly { get { return true; } }

        public virtual bool IsSigned()
        {
            return false;
        }
    }

    /// <summary>What a host gives the renderer and what it loads into it.</summary>
    public interface IPreviewModel
    {
        IAnnotationViewModel AnnotationViewModel { get; set; }
        ISignatureViewModel SignatureViewModel { get; set; }
        int SelectedTabIndex { get; set; }
        void Load(Stream stream);
        void Clear();
        void SetRotationSaver(IRotationSaver rotationSaver);
        void AddUpdateMask(EUpdateFlag flag);
    }

    public interface IDocumentViewer
    {
        Stream FullXpsStream { get; }
        int PageCount { get; }
        ReadOnlyCollection<DocumentPageView> PageViews { get; }
        int ViewPageNumber { get; }
        ContentControl GetPartContentHost();
        ScrollBar GetVerticalScrollBar();
        ScrollBar GetHorizontalScrollBar();
        double GetDocumentHeight();
        double GetDocumentWidth();
        void UpdateTiles();
    }

    public class DocumentViewerEx : DocumentViewer, IDocumentViewer
    {
        private readonly ContentControl _contentHost = new ContentControl { Content = new Grid() };
        private readonly ScrollBar _verticalScrollBar = new ScrollBar { Orientation = Orientation.Vertical };
        private readonly ScrollBar _horizontalScrollBar = new ScrollBar { Orientation = Orientation.Horizontal };

        public Stream FullXpsStream { get; set; }
        public int ViewPageNumber { get { return MasterPageNumber; } }

        public ContentControl GetPartContentHost() { return _contentHost; }
        public ScrollBar GetVerticalScrollBar() { return _verticalScrollBar; }
        public ScrollBar GetHorizontalScrollBar() { return _horizontalScrollBar; }
        public double GetDocumentHeight() { return ExtentHeight; }
        public double GetDocumentWidth() { return ExtentWidth; }

        public void UpdateTiles()
        {
        }
    }

    public interface IXpsRenderViewModel
    {
        event EventHandler OnDocumentLoaded;
        event EventHandler OnPageViewLoaded;
        event RoutedEventHandler ZoomChanged;
        IDocumentViewer DocumentViewer { get; }
        ScrollViewer ScrollViewer { get; }
        double Zoom { get; set; }
        bool IsRotationAllowed { get; set; }
        AdornerLayer GetAdornerLayer(AdornerLayerType type);
        void ShowBlockingProgress(string message);
        void HideBlockingProgress();
        void ResetNavigation();
        void ShowInfo(UIElement info);
        void HideInfo();
        MemoryStream GetXpsStreamCopy();
    }

    /// <summary>
    /// The render part: keeps the loaded document and tells its listeners when a document has
    /// loaded. Toolbar, info and progress are display, which the stand-in does not show.
    /// </summary>
    public class XpsRenderViewModel : PropertyChangedBase, IXpsRenderViewModel, IPreviewModel
    {
        private DocumentViewerEx _documentViewer;
        private ScrollViewer _scrollViewer;
        private double _zoom;

        public XpsRenderViewModel(IPrintDialogFactory printDialogFactory, PrintManager printManager, IRenderHostApp hostApp, IToolbar toolbar)
        {
            IsRotationAllowed = true;
        }

        public event EventHandler OnDocumentLoaded;
        public event RoutedEventHandler ZoomChanged;

        /// <summary>Page views are the real renderer's; none is loaded here.</summary>
        public event EventHandler OnPageViewLoaded { add { } remove { } }

        public IAnnotationViewModel AnnotationViewModel { get; set; }
        public ISignatureViewModel SignatureViewModel { get; set; }
        public int SelectedTabIndex { get; set; }
        public MemoryStream Document { get; private set; }
        public bool IsRotationAllowed { get; set; }

        public double Zoom
        {
            get { return _zoom; }
            set
            {
                _zoom = value;
                var handler = ZoomChanged;
                if (handler != null)
                    handler(this, new RoutedEventArgs());
            }
        }

        public bool IsDocumentLoaded
        {
            get { return Document != null; }
        }

        public IDocumentViewer DocumentViewer
        {
            get { return _documentViewer ?? (_documentViewer = new DocumentViewerEx()); }
        }

        public ScrollViewer ScrollViewer
        {
            get { return _scrollViewer ?? (_scrollViewer = new ScrollViewer()); }
        }

        /// <summary>
        /// Keeps a copy of the whole stream, so the caller may close it after the call; a seekable
        /// stream is rewound first.
        /// </summary>
        public void Load(Stream stream)
        {
            if (stream.CanSeek)
                stream.Position = 0;
            var document = new MemoryStream();
            stream.CopyTo(document);
            Document = document;
            NotifyOfPropertyChange(() => Document);
            var handler = OnDocumentLoaded;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void Clear()
        {
            Document = null;
            NotifyOfPropertyChange(() => Document);
        }

        /// <summary>The saver is called when a page is rotated; the stand-in rotates nothing.</summary>
        public void SetRotationSaver(IRotationSaver rotationSaver)
        {
        }

        public void AddUpdateMask(EUpdateFlag flag)
        {
        }

        public void AddToolbarButton(Control button, bool isRight)
        {
        }

        public void AddToolbarButtonPrelast(Control button)
        {
        }

        public AdornerLayer GetAdornerLayer(AdornerLayerType type)
        {
            return null;
        }

        public void ShowBlockingProgress(string message)
        {
        }

        public void HideBlockingProgress()
        {
        }

        public void ResetNavigation()
        {
        }

        public void ShowInfo(UIElement info)
        {
        }

        public void HideInfo()
        {
        }

        public MemoryStream GetXpsStreamCopy()
        {
            return new MemoryStream(Document.ToArray());
        }
    }

    /// <summary>
    /// A render part with the annotation and signature parts beside it. The tabs a host adds are
    /// display, which the stand-in does not show.
    /// </summary>
    public class XpsPreviewModel : PropertyChangedBase, IPreviewModel
    {
        public XpsPreviewModel(AnnotationHandler annotationHandler, SignatureHandler signatureHandler, PrintManager printManager,
            IPrintDialogFactory printDialogFactory, IRenderHostApp hostApp, IToolbar toolbar)
        {
            XpsRenderViewModel = new XpsRenderViewModel(printDialogFactory, printManager, hostApp, toolbar);
            AnnotationViewModel = new AnnotationViewModel(annotationHandler, new EmptyLoadingChanger());
            SignatureViewModel = new SignatureViewModel(signatureHandler, new EmptyLoadingChanger());
        }

        public XpsRenderViewModel XpsRenderViewModel { get; private set; }
        public IAnnotationViewModel AnnotationViewModel { get; set; }
        public ISignatureViewModel SignatureViewModel { get; set; }
        public virtual int SelectedTabIndex { get; set; }

        public void AddTab(object tab)
        {
        }

        public virtual void LoadSettings()
        {
        }

        public virtual void SaveSettings()
        {
        }

        public void Load(Stream stream)
        {
            XpsRenderViewModel.Load(stream);
        }

        public virtual void Clear()
        {
            XpsRenderViewModel.Clear();
        }

        public void SetRotationSaver(IRotationSaver rotationSaver)
        {
            XpsRenderViewModel.SetRotationSaver(rotationSaver);
        }

        public void AddUpdateMask(EUpdateFlag flag)
        {
            XpsRenderViewModel.AddUpdateMask(flag);
        }
    }
}
