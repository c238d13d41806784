/*
 * Links a render view model to a compare manager. Each time a document loads, it builds a fresh
 * ComparableRenderAdapter and adds it to the compare. Before replacing the old adapter, it removes
 * that adapter from the compare and disposes it. Clear stops listening for loads and releases the
 * current adapter.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Welletec.Pilot.DocumentComparer;
using Welletec.Pilot.DocumentComparer.UI;
using Welletec.Pilot.XpsRender.Viewer;

namespace Welletec.Pilot.LoodsmanViewer.Compare
{
    public class ModelComparator : IModelComparator
    {
        private readonly IXpsRenderViewModel _renderViewModel;
        private readonly Dispatcher _dispatcher;

        public ICompareManager CompareManager { get; private set; }
        public IComparableRenderAdapter ComparableRender { get; private set; }

        public ModelComparator(ICompareManager compareManager, IXpsRenderViewModel renderViewModel,
                               Dispatcher dispatcher)
            {
                CompareManager = compareManager;
                _renderViewModel = renderViewModel;
                _dispatcher = dispatcher;
                SubscribeInternalEvents();
            }

            /// <summary>
            /// Removing the old adapter first drops the manager's count. For example, it goes from
            /// 2 to 1, so adding the new adapter brings it back to 2 and restarts the comparison.
            /// </summary>
            public IComparableRenderAdapter CreateComparableRender()
            {
                if (ComparableRender != null)
                {
                    CompareManager.RemoveFromCompare(ComparableRender);
                    ComparableRender.Dispose();
                }
                // Passes true to the drawer factory for every adapter it creates.
                return ComparableRender = new ComparableRenderAdapter(_renderViewModel, new DifferenceDrawerFactory(true), _dispatcher);
            }

            public void OnExitCompareMode()
            {
            }

            public void Clear()
            {
				// Unsubscribing first stops a document load during teardown from creating a new
				// adapter.
				UnsubscribeInternalEvents();
                CompareManager.RemoveFromCompare(ComparableRender);
                if (ComparableRender != null)
                    ComparableRender.Dispose();
            }

            private void SubscribeInternalEvents()
            {
                _renderViewModel.OnDocumentLoaded += OnDocumentLoaded;
            }

            private void UnsubscribeInternalEvents()
            {
                _renderViewModel.OnDocumentLoaded -= OnDocumentLoaded;
            }

            private void OnDocumentLoaded(object sender, EventArgs e)
            {
                CompareManager.AddToCompare(CreateComparableRender());
            }
    }
}
