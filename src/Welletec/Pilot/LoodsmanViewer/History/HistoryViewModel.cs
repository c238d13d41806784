/*
 * Lists the saved versions of one document, taken from the full-screen data, and lets the user
 * open a selected version in the main viewer. RecieveHistory must run first, because it stores the
 * document index and version count used by ShowSelectedDocument, GetPreviousVersion and
 * SetCurrentVersion. Items are shown newest date first. Each item's Index keeps its position in
 * the source list, and file lookups use that Index.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Welletec.Pilot.LoodsmanViewer.Tools;
using Welletec.Pilot.VisualElements.Controls.Windows;
using Welletec.Pilot.VisualElements.Tools;
using Visualizer;
using Visualizer.Tools;

namespace Welletec.Pilot.LoodsmanViewer.History
{
    public class HistoryViewModel : PropertyChangedBase, ITitleProvider
    {
        private readonly IFullScreenDataAdapter _fullScreenData;
        private readonly IExternalViewerModel _mainViewer;
        private ObservableCollection<HistoryItem> _historyCollection;
        private int _currentDocumentIndex;
        private int _historyCount;
        /// <summary>
        /// Set to the last index read, so a load with three versions leaves it at 2. When the count
        /// is zero it keeps its old value.
        /// </summary>
        private int _newestVersionIndex;
        private HistoryItem _selectedItem;

        public void OnHistoryLoaded(Collection<HistoryItem> historyItems)
        {
            HistoryCollection.Clear();
            foreach (var historyItem in historyItems)
            {
                HistoryCollection.Add(historyItem);
            }
        }

        public HistoryItem SelectedItem
        {
            get { return _selectedItem; }
            private set
            {
                _selectedItem = value;
                NotifyOfPropertyChange(() => SelectedItem);
            }
        }

        public ObservableCollection<HistoryItem> HistoryCollection
        {
            get { return _historyCollection; }
            set
            {
                _historyCollection = value;
                NotifyOfPropertyChange(() => HistoryCollection);
            }
        }


        public HistoryViewModel(IFullScreenDataAdapter fullScreenData, IExternalViewerModel viewer)
        {
            HistoryCollection = new ObservableCollection<HistoryItem>();
            _fullScreenData = fullScreenData;
            _mainViewer = viewer;

        }
        public void OnSelectionChanged(HistoryItem selectedItem)
        {
            SelectedItem = selectedItem;
        }

        public void Clear()
        {
            HistoryCollection.Clear();
        }

        public void DisplayObject(bool isActual)
        {
        }

        public void ShowSelectedDocument()
        {
            bool isReadOnly = true;

            var fileName = _fullScreenData.GetHistoryFile(_currentDocumentIndex, SelectedItem.Index);

            // Only the highest-index version can take the file's own read-only flag; every older
            // version opens read-only.
            if (SelectedItem.Index == _newestVersionIndex)
            {
                var file = _fullScreenData.GetFileInfo(_currentDocumentIndex);
                isReadOnly = file.IsReadOnly;
            }

            _mainViewer.OpenFile(fileName, isReadOnly);
        }

        public void RecieveHistory(int index)
        {
            _currentDocumentIndex = index;

            _historyCount = _fullScreenData.GetHistoryCount(_currentDocumentIndex);

            var collection = new List<HistoryItem>();

            for (int i = 0; i < _historyCount; i++)
            {
                collection.Add(_fullScreenData.GetHistoryInfo(_currentDocumentIndex, i));
                _newestVersionIndex = i;
            }
            // Sorting replaces the collection rather than editing it, so bindings receive a
            // property change for HistoryCollection.
            collection = collection.OrderByDescending(item => item.ChangeDate).ToList();
            HistoryCollection = new ObservableCollection<HistoryItem>(collection);
        }

        public string GetPreviousVersion()
        {
            // Index 0 has no earlier version, so that case returns an empty string, as does having
            // no selection. With Index 3 selected, the file at index 2 is returned.
            if (SelectedItem != null && SelectedItem.Index != 0)
            {
                return _fullScreenData.GetHistoryFile(_currentDocumentIndex, SelectedItem.Index - 1);
            }
            return string.Empty;
        }

        public void SetCurrentVersion(string filePath)
        {
            // Compares every version's file path. When several match, the last one wins; when none
            // match, the selection stays as it was.
            for (var i = 0; i < _historyCount; i++)
            {
                var fileName = _fullScreenData.GetHistoryFile(_currentDocumentIndex, i);
                if (fileName != null && fileName.Equals(filePath))
                {
                    // Looks up by source index rather than list position, because the list is
                    // sorted by date.
                    var item = HistoryCollection.FirstOrDefault(n => n.Index == i);
                    SelectedItem = item;
                }
            }
        }


        public string Title
        {
            get { return "ИЗМЕНЕНИЯ"; }
        }
    }
}
