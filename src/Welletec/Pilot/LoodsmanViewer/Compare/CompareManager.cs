/*
 * Coordinates the comparison of exactly two rendered documents. Adapters are added one at a time,
 * and the second one starts the process: each document enters comparison mode and gets shared zoom
 * and scroll handlers. In automatic mode, a BackgroundWorker also runs the page comparison on a
 * copy of the list. The IsAuto setter switches between clearing the drawn differences and starting
 * an automatic run. ExitFromCompareMode cancels the worker, ends progress on each document, and
 * detaches all handlers before emptying the list. Scroll and zoom syncing, and the comparison
 * itself, are passed to a CompareWorker.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using Welletec.Pilot.Common;
using Welletec.Pilot.DocumentComparer;
using Welletec.Pilot.XpsRender.Tools;

namespace Welletec.Pilot.LoodsmanViewer.Compare
{
    public class CompareManager : ICompareManager
    {
        private readonly List<IComparableRenderAdapter> _documentsInComparing;
        private readonly ExceptionInvoker _exceptionInvoker;
        private readonly BackgroundWorker _compareBackgroundWorker;
        private readonly CompareWorker _compareWorker;
        /// <summary>
        /// Backing field for IsAuto. Changing it through the property has side effects on the
        /// listed documents.
        /// </summary>
        private bool _isAuto;

        public bool IsAuto
        {
            get { return _isAuto; }
            // Turning auto off removes the differences already drawn. Turning it on starts a run
            // only if two documents are listed and no run is busy.
            set
            {
                _isAuto = value;
                if (!_isAuto)
                    RemoveAdornersFromDocs();
                else
                    StartAutoCompare();
            }
        }

        public CompareManager(IPageAnalyser pageAnalyser)
        {
            _exceptionInvoker = new ExceptionInvoker();
            _compareBackgroundWorker = new BackgroundWorker { WorkerSupportsCancellation = true };
            _documentsInComparing = new List<IComparableRenderAdapter>(2);

            // The list is passed as the worker argument, so DoWork never reads the live field.
            _compareBackgroundWorker.DoWork += (sender, args) => Compare((List<IComparableRenderAdapter>)args.Argument);
            // Completion, whether cancelled or not, ends the comparison on whatever documents are
            // listed at that moment.
            _compareBackgroundWorker.RunWorkerCompleted += (sender, args) => EndCompareProcess();
            _compareWorker = new CompareWorker(pageAnalyser);
        }

        ~CompareManager()
        {
            _compareBackgroundWorker.Dispose();
        }

        public void AddToCompare(IComparableRenderAdapter xpsComparable)
        {
            // The first add leaves the count at 1 and nothing happens. The second brings it to 2
            // and starts the process.
            _documentsInComparing.Add(xpsComparable);
            //внимание проверка только на 2 т.к. сравнение предусмотрено только двух документов 
            if (_documentsInComparing.Count == 2)
                StartCompareProcess();
        }

        public void RemoveFromCompare(IComparableRenderAdapter xpsComparable)
        {
            // Removing either document clears the differences from both, because a single document
            // has nothing left to compare with.
            if (_documentsInComparing.Contains(xpsComparable))
            {
                RemoveAdornersFromDocs();
                xpsComparable.ZoomChangedSync -= SynchronizeZoom;
                xpsComparable.ScrollViewer.ScrollChanged -= SynchronizeScroll;
                 _documentsInComparing.Remove(xpsComparable);
            }
        }

        /// <summary>
        /// Subscribes each document's zoom and scroll events to the shared handlers, so moving one
        /// document moves the other. The worker is started only in auto mode and only when it is
        /// idle.
        /// </summary>
        public void StartCompareProcess()
        {
            foreach (var document in _documentsInComparing)
            {
                document.EnableComparisionMode();
                document.ZoomChangedSync += SynchronizeZoom;
                document.ScrollViewer.ScrollChanged += SynchronizeScroll;
                document.StartComparison(IsAuto);
            }

            if (IsAuto && !_compareBackgroundWorker.IsBusy)
                _compareBackgroundWorker.RunWorkerAsync(new List<IComparableRenderAdapter>(_documentsInComparing));
        }

        public void RemoveAdornersFromDocs()
        {
            foreach (var document in _documentsInComparing)
                document.RemoveDiffAdorner();
        }

        public void ExitFromCompareMode()
        {
            // CancelAsync only requests cancellation. The progress is ended right away instead of
            // waiting for the worker to finish.
            _compareBackgroundWorker.CancelAsync();
            EndCompareProcess();

            foreach (var document in _documentsInComparing)
            {
                document.DisableComparisionMode();
                document.RemoveDiffAdorner();
                document.ScrollViewer.ScrollChanged -= SynchronizeScroll;
                document.ZoomChangedSync -= SynchronizeZoom;
            }

            // After clearing, a later RunWorkerCompleted finds no documents to update.
            _documentsInComparing.Clear();
        }

        public bool IsInCompare(IComparableRenderAdapter xpsComparable)
        {
            return _documentsInComparing.Contains(xpsComparable);
        }

        public bool IsBusy
        {
            get { return _compareBackgroundWorker.IsBusy; }
        }

        public void SavePreferences()
        {
            
        }

        public bool WaitingForDocument()
        {
            return false;
        }

        /// <summary>
        /// Runs only on two documents and only when no comparison is running.
        /// </summary>
        private void StartAutoCompare()
        {
            if (_documentsInComparing.Count != 2 || _compareBackgroundWorker.IsBusy)
                return;

            foreach (var document in _documentsInComparing)
                document.StartComparison(true);

            _compareBackgroundWorker.RunWorkerAsync(new List<IComparableRenderAdapter>(_documentsInComparing));
        }

        private void EndCompareProcess()
        {
            foreach (var document in _documentsInComparing)
                document.EndComparison();
        }

        /// <summary>
        /// The sender's ScrollViewer is the source, and the worker applies its offsets to the
        /// listed documents.
        /// </summary>
        private void SynchronizeScroll(object sender, ScrollChangedEventArgs e)
        {
            _compareWorker.SynchronizeScroll(sender as ScrollViewer, _documentsInComparing);
        }

        private void SynchronizeZoom(object sender, ZoomEventArgs e)
        {
            _compareWorker.SynchronizeZoom(sender as IComparableRenderAdapter, _documentsInComparing, e);
        }

        /// <summary>
        /// Works on the copy of the list made when the comparison started, since the list may
        /// change on the UI thread meanwhile.
        /// </summary>
        private void Compare(List<IComparableRenderAdapter> documents)
        {
            _compareWorker.Compare(documents, _compareBackgroundWorker, _exceptionInvoker);
        }
    }
}
