// Stand-in for the maker's page comparer (Welletec.Pilot.DocumentComparer), not the comparer
// itself: finding and drawing the differences between pages is its work and is left out.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using Welletec.Pilot.Common;
using Welletec.Pilot.XpsRender.Viewer;

namespace Welletec.Pilot.DocumentComparer
{
    public class ZoomEventArgs : EventArgs
    {
        public double Zoom { get; set; }
    }

    /// <summary>One document in a comparison.</summary>
    public interface IComparableRenderAdapter : IDisposable
    {
        event EventHandler<ZoomEventArgs> ZoomChangedSync;
        ScrollViewer ScrollViewer { get; }
        void EnableComparisionMode();
        void DisableComparisionMode();
        void StartComparison(bool isAuto);
        void EndComparison();
        void RemoveDiffAdorner();
    }

    public interface IPageAnalyser
    {
    }

    public class PageAnalyser : IPageAnalyser
    {
    }

    public class CompareWorker
    {
        public CompareWorker(IPageAnalyser pageAnalyser)
        {
        }

        public void Compare(List<IComparableRenderAdapter> documents, BackgroundWorker worker, ExceptionInvoker exceptionInvoker)
        {
        }

        public void SynchronizeScroll(ScrollViewer source, List<IComparableRenderAdapter> documents)
        {
        }

        public void SynchronizeZoom(IComparableRenderAdapter source, List<IComparableRenderAdapter> documents, ZoomEventArgs e)
        {
        }
    }
}

namespace Welletec.Pilot.DocumentComparer.UI
{
    public interface IDiffAdornerFactory
    {
        int ComparedPageCount { get; }
        IDiffAdornerFactory Init(IDocumentViewer documentViewer);
    }

    public interface IDifferenceDrawer
    {
        void SetFactory(IDiffAdornerFactory factory);
        void Draw(ReadOnlyCollection<DocumentPageView> pageViews, int pageIndex);
        void DrawDifferenceOnVerticalScrollbar(ScrollBar scrollBar, double documentHeight);
        void DrawDifferenceOnHorizontalScrollbar(ScrollBar scrollBar, double documentWidth);
        void RemoveDiffAdorners();
    }

    public interface IDiffrenceDrawerFactory
    {
        IDifferenceDrawer CreateDrawer(AdornerLayer differenceLayer, AdornerLayer compareInfoLayer, AdornerLayer pageNumbersLayer);
    }

    public class DifferenceDrawerFactory : IDiffrenceDrawerFactory
    {
        public DifferenceDrawerFactory(bool drawOnScrollBars)
        {
        }

        public IDifferenceDrawer CreateDrawer(AdornerLayer differenceLayer, AdornerLayer compareInfoLayer, AdornerLayer pageNumbersLayer)
        {
            return new DifferenceDrawer();
        }

        private class DifferenceDrawer : IDifferenceDrawer
        {
            public void SetFactory(IDiffAdornerFactory factory) { }
            public void Draw(ReadOnlyCollection<DocumentPageView> pageViews, int pageIndex) { }
            public void DrawDifferenceOnVerticalScrollbar(ScrollBar scrollBar, double documentHeight) { }
            public void DrawDifferenceOnHorizontalScrollbar(ScrollBar scrollBar, double documentWidth) { }
            public void RemoveDiffAdorners() { }
        }
    }

    public class CompareInfoTextBlock : TextBlock
    {
        public void Init()
        {
        }
    }
}

namespace Welletec.Pilot.Common
{
    public interface IExceptionListener
    {
    }

    public class ExceptionInvoker
    {
    }
}

namespace Welletec.Pilot.Core
{
    public enum EUpdateFlag
    {
        MainDocument
    }
}

namespace Welletec.Pilot.XpsRender.Tools
{
    public static class StringExtensions
    {
        public static bool IsPdfAlike(this string filePath)
        {
            return string.Equals(System.IO.Path.GetExtension(filePath), ".pdf", StringComparison.OrdinalIgnoreCase);
        }
    }
}
