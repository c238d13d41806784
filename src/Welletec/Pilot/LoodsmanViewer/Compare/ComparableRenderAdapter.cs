/*
 * Connects one rendered XPS document to the comparison machinery. Its constructor builds a
 * difference drawer over three adorner layers of the render view model. EnableComparisionMode and
 * DisableComparisionMode attach and detach page-load and zoom handlers, and they also turn
 * rotation off while comparing. Drawing requests and info banners are queued on the dispatcher, so
 * the comparison worker can call them from any thread. Once DrawInternal has run, scrollbar size
 * handlers keep the difference marks on both scrollbars matched to the current size.
 * RemoveDiffAdorner removes those handlers and clears all drawn differences.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using Welletec.Pilot.DocumentComparer;
using Welletec.Pilot.DocumentComparer.UI;
using Welletec.Pilot.LoodsmanViewer.Tools;
using Welletec.Pilot.XpsRender;
using Welletec.Pilot.XpsRender.Adorners;
using Welletec.Pilot.XpsRender.Viewer;

namespace Welletec.Pilot.LoodsmanViewer.Compare
{
    public class ComparableRenderAdapter : IComparableRenderAdapter
    {
        private readonly IXpsRenderViewModel _renderViewModel;
        private readonly IDifferenceDrawer _drawer;
        private readonly Dispatcher _dispatcher;
        /// <summary>
        /// Re-raised with the adapter as sender, so a listener can tell which compared document
        /// changed zoom.
        /// </summary>
        public event EventHandler<ZoomEventArgs> ZoomChangedSync;

        public ComparableRenderAdapter(IXpsRenderViewModel xpsRenderViewModel, IDiffrenceDrawerFactory factory, Dispatcher dispatcher)
        {
            _renderViewModel = xpsRenderViewModel;
            _dispatcher = dispatcher;
            var differenceLayer = _renderViewModel.GetAdornerLayer(AdornerLayerType.DifferenceLayer);
            var compareInfoLayer = _renderViewModel.GetAdornerLayer(AdornerLayerType.DifferenceAndCompareInfoLayer);
            var pageNumbersLayer = _renderViewModel.GetAdornerLayer(AdornerLayerType.DifferenceAndPageNumbersLayer);
            // One drawer serves all three layers. Every later drawing call goes through it.
            _drawer = factory.CreateDrawer(differenceLayer, compareInfoLayer, pageNumbersLayer);
        }

        private IDocumentViewer Viewer { get { return _renderViewModel.DocumentViewer; } }

        public ScrollViewer ScrollViewer { get { return _renderViewModel.ScrollViewer; } }
        public double Zoom
        {
            get { return _renderViewModel.Zoom; }
            set { _renderViewModel.Zoom = value; }
        }

        public int PageCount
        {
            get { return Viewer.PageCount; }
        }

        public void EnableComparisionMode()
        {
            _renderViewModel.OnPageViewLoaded += OnPageViewLoaded;
            _renderViewModel.ZoomChanged += OnZoomChanged;
            // Rotation is locked for as long as the documents are compared. Disabling comparison
            // mode turns it back on.
            _renderViewModel.IsRotationAllowed = false;
        }

        public void DisableComparisionMode()
        {
            _renderViewModel.OnPageViewLoaded -= OnPageViewLoaded;
            _renderViewModel.ZoomChanged -= OnZoomChanged;
            _renderViewModel.IsRotationAllowed = true;
        }

        /// <summary>
        /// Copies the zoom of the sending render view model into the event args. This lets the
        /// other compared document follow it.
        /// </summary>
        private void OnZoomChanged(object sender, RoutedEventArgs routedEventArgs)
        {
            var handler = ZoomChangedSync;
            var model = sender as IXpsRenderViewModel;
            if (handler != null)
                handler(this, new ZoomEventArgs { Zoom = model.Zoom });
        }

        /// <summary>
        /// ViewPageNumber is reduced by one to get the zero-based page index that Draw also
        /// receives from DocumentPageView.PageNumber. For example, page 1 on screen is drawn as
        /// index 0.
        /// </summary>
        public void OnDocumentShown()
        {
            _drawer.Draw(Viewer.PageViews, Viewer.ViewPageNumber - 1);
            DrawDifferenceOnScrollBars();
            Viewer.UpdateTiles();
        }

        /// <summary>
        /// Redraws differences for a page each time its view loads, because page views that are
        /// scrolled into view are created after the first draw.
        /// </summary>
        private void OnPageViewLoaded(object sender, EventArgs eventArgs)
        {
            var page = sender as DocumentPageView;
            if (page != null)
                _drawer.Draw(Viewer.PageViews, page.PageNumber);
        }

        /// <summary>
        /// A blocking progress message is shown only for automatic comparison. Navigation is reset
        /// in both cases.
        /// </summary>
        public void StartComparison(bool isAuto)
        {
            if (isAuto)
                _renderViewModel.ShowBlockingProgress("Выполняется сравнение");
            _renderViewModel.ResetNavigation();
        }

        public void EndComparison()
        {
            _renderViewModel.HideBlockingProgress();
        }


        /// <summary>
        /// Detaches the scrollbar handlers that DrawInternal attached, so resizing no longer
        /// redraws marks after the differences are removed.
        /// </summary>
        public void RemoveDiffAdorner()
        {
            Viewer.GetVerticalScrollBar().SizeChanged -= OnVerticatlScrollSizeChanged;
            Viewer.GetHorizontalScrollBar().SizeChanged -= OnHorizontalScrollSizeChanged;
            _drawer.RemoveDiffAdorners();
            _renderViewModel.HideInfo();
        }

        /// <summary>
        /// May be called off the UI thread. The actual drawing is queued on the dispatcher.
        /// </summary>
        public void Draw(IDiffAdornerFactory factory)
        {
            _dispatcher.BeginInvoke(new Action(() => DrawInternal(factory)));
        }

        public void DrawInternal(IDiffAdornerFactory factory)
        {
            // The factory is first initialised with this viewer and then handed to the drawer.
            // Each Draw call after that uses it.
            _drawer.SetFactory(factory.Init(Viewer));
            // Draws every compared page by zero-based index. For example, a ComparedPageCount of 3
            // draws pages 0, 1 and 2.
            for (var i = 0; i < factory.ComparedPageCount; i++)
                _drawer.Draw(Viewer.PageViews, i);
            Viewer.GetVerticalScrollBar().SizeChanged += OnVerticatlScrollSizeChanged;
            Viewer.GetHorizontalScrollBar().SizeChanged += OnHorizontalScrollSizeChanged;
            DrawDifferenceOnScrollBars();
        }

        public System.IO.MemoryStream GetXpsStreamCopy()
        {
            return _renderViewModel.GetXpsStreamCopy();
        }

        /// <summary>
        /// Queues a green banner, aligned left, saying the documents are identical. The text block
        /// needs the shared resources merged and Init called before it is shown.
        /// </summary>
        public void ShowIdenticalInfo()
        {
            _dispatcher.BeginInvoke(new Action(() =>
            {
                var compareInfoTextBlock = new CompareInfoTextBlock { Text = LocalizationResources.CompareAbsolutelyIdentical, HorizontalAlignment = HorizontalAlignment.Left, Foreground = new SolidColorBrush(Colors.Green) };
                compareInfoTextBlock.Resources.MergedDictionaries.Add(ApplicationGenericResources.Instance);
                compareInfoTextBlock.Init();
                _renderViewModel.ShowInfo(compareInfoTextBlock);
            }));
        }

        /// <summary>
        /// Same as the identical banner, except the text is the "absolutely different" message and
        /// it is red.
        /// </summary>
        public void ShowAbsolutelyDifferenttInfo()
        {
            _dispatcher.BeginInvoke(new Action(() =>
            {
                var compareInfoTextBlock = new CompareInfoTextBlock { Text = LocalizationResources.CompareAbsolutelyDiffrent, HorizontalAlignment = HorizontalAlignment.Left, Foreground = new SolidColorBrush(Colors.Red) };
                compareInfoTextBlock.Resources.MergedDictionaries.Add(ApplicationGenericResources.Instance);
                compareInfoTextBlock.Init();
                _renderViewModel.ShowInfo(compareInfoTextBlock);
            }));
        }

        /// <summary>
        /// Sets the scrollbar viewport to its new height before redrawing, so the marks are scaled
        /// against the document height at the current size.
        /// </summary>
        private void OnVerticatlScrollSizeChanged( object sender, SizeChangedEventArgs sizeChangedEventArgs)
        {
            var scrollBar = sender as ScrollBar;
            if (scrollBar != null)
            {
                scrollBar.ViewportSize = sizeChangedEventArgs.NewSize.Height;
                _drawer.DrawDifferenceOnVerticalScrollbar(scrollBar, Viewer.GetDocumentHeight());
            }
        }

        /// <summary>
        /// Horizontal counterpart of the vertical handler. It uses the new width and the document
        /// width.
        /// </summary>
        private void OnHorizontalScrollSizeChanged( object sender, SizeChangedEventArgs sizeChangedEventArgs)
        {
            var scrollBar = sender as ScrollBar;
            if (scrollBar != null)
            {
                scrollBar.ViewportSize = sizeChangedEventArgs.NewSize.Width;
                _drawer.DrawDifferenceOnHorizontalScrollbar(scrollBar, Viewer.GetDocumentWidth());
            }
        }

        private void DrawDifferenceOnScrollBars()
        {
            _drawer.DrawDifferenceOnVerticalScrollbar(Viewer.GetVerticalScrollBar(), Viewer.GetDocumentHeight());
            _drawer.DrawDifferenceOnHorizontalScrollbar(Viewer.GetHorizontalScrollBar(), Viewer.GetDocumentWidth());
        }

        /// <summary>
        /// Disposal only leaves comparison mode. Any drawn differences stay until RemoveDiffAdorner
        /// is called.
        /// </summary>
        public void Dispose()
        {
            DisableComparisionMode();
        }
    }
}
