/*
 * Joins the fullscreen window's two viewers, with the master's model driving everything.
 * InitLeftSide initialises the master and subscribes to its four events. InitRightSide initialises
 * the slave and starts outside compare mode. Exit closes the window, and toggling compare mode
 * sets the mode and reloads the slave. A document change reloads the slave only while comparing.
 * Show-preview offers the adapter's files in a list dialog and opens the chosen one in the master.
 * InitLeftSide must come before OpenFile, and the model passes itself to both viewers as their
 * IFullScreenDataAdapterHolder.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Welletec.Pilot.LoodsmanViewer.ViewerModel;
using Welletec.Pilot.VisualElements.Tools;
using Visualizer;
using Visualizer.Tools;

namespace Welletec.Pilot.LoodsmanViewer
{
    /// <summary>
    /// Joins the fullscreen window's master and slave viewers: the master's commands drive the
    /// window, compare mode and the choice of document.
    /// </summary>
    public class FullscreenExternalViewerModel : PropertyChangedBase, IFullScreenDataAdapterHolder
    {
        private readonly IFullScreenDataAdapter _fullScreenDataAdapter;
        private readonly Window _window;
        private readonly ExternalViewerControl _masterViewer;
        private readonly ExternalViewerControl _slaveViewer;
        private ExternalViewerComparableMasterModel _masterModel;
        private bool _isCompareMode;

        public FullscreenExternalViewerModel(IFullScreenDataAdapter fullScreenDataAdapter, Window window,
            ExternalViewerControl masterViewer, ExternalViewerControl slaveViewer)
        {
            _fullScreenDataAdapter = fullScreenDataAdapter;
            _window = window;
            _masterViewer = masterViewer;
            _slaveViewer = slaveViewer;
        }

        /// <summary>
        /// The slave is shown only in compare mode.
        /// </summary>
        public bool IsCompareMode
        {
            get { return _isCompareMode; }
            // Raises the change notice, so the bound view shows or hides the slave.
            private set
            {
                _isCompareMode = value;
                NotifyOfPropertyChange(() => IsCompareMode);
            }
        }

        private ExternalViewerComparableSlaveModel SlaveModel
        {
            // The cast needs the slave to hold the model that InitRightSide set for the slave
            // preview type.
            get { return (ExternalViewerComparableSlaveModel)_slaveViewer.ViewModel; }
        }

        public IFullScreenDataAdapter GetFullScreenDataAdapter()
        {
            return _fullScreenDataAdapter;
        }

        public void InitLeftSide(ILoodsmanApi loodsmanApi, IUserExternal user)
        {
            // Passing this as the holder lets the master's model reach the adapter through
            // GetFullScreenDataAdapter.
            _masterViewer.Initialize(loodsmanApi, user, this, LoodsmanPreviewType.FullscreenMasterPreview);
            // The cast relies on the factory building the comparable master model for
            // FullscreenMasterPreview.
            _masterModel = (ExternalViewerComparableMasterModel)_masterViewer.ViewModel;
            _masterModel.OnExitFullscreenMode += (sender, e) => _window.Close();
            _masterModel.OnToggleCompareMode += OnToggleCompareMode;
            _masterModel.OnDocChange += OnDocChange;
            _masterModel.OnShowPreview += OnShowPreview;
        }

        public void InitRightSide(ILoodsmanApi loodsmanApi, IUserExternal user)
        {
            _slaveViewer.Initialize(loodsmanApi, user, this, LoodsmanPreviewType.FullscreenSlavePreview);
            // Setting false also raises the notice, so the slave starts hidden.
            IsCompareMode = false;
        }

        public void OpenFile(string filePath, bool readOnly)
        {
            // Needs InitLeftSide first, since _masterModel is null until then.
            _masterModel.OpenFile(filePath, readOnly);
        }

        /// <summary>
        /// A null path leaves compare mode; any other, empty included, is the previous version to
        /// show beside the master's document.
        /// </summary>
        private void OnToggleCompareMode(object sender, PreviousVersionEventArgs e)
        {
            // For example, a null path gives false and leaves compare mode, while an empty path
            // gives true.
            IsCompareMode = e.FilePath != null;
            // Reused so that entering compare mode loads the slave at once. When leaving it, the
            // mode is already false, so the slave is left as it was.
            OnDocChange(sender, e);
        }

        /// <summary>
        /// While comparing, the slave follows to the previous version of the master's document.
        /// </summary>
        private void OnDocChange(object sender, PreviousVersionEventArgs e)
        {
            if (IsCompareMode)
            {
                // The slave gets the master's current index together with the previous version's
                // path.
                SlaveModel.LoadPreviosVersion(e.FilePath, _masterModel.CurrentDocIndex);
            }
        }

        /// <summary>
        /// Lists the files to view; the one picked opens in the master.
        /// </summary>
        private void OnShowPreview(object sender, EventArgs e)
        {
            var documents = new List<DocumentItem>();
            // The count is read from the adapter again on each pass.
            for (var i = 0; i < _fullScreenDataAdapter.GetFileCount(); i++)
            {
                var fileInfo = _fullScreenDataAdapter.GetFileInfo(i);
                // The index is kept so that the chosen item can set the master's CurrentDocIndex.
                documents.Add(new DocumentItem(i) { Path = _fullScreenDataAdapter.GetFile(i), Name = fileInfo.Title, IsReadOnly = fileInfo.IsReadOnly });
            }
            var documentList = new ListBox { ItemsSource = documents, DisplayMemberPath = "Name" };
            var dialog = new Window
            {
                Title = "Выбрать документ для просмотра",
                Content = documentList,
                Owner = _window,
                Width = 400,
                Height = 500,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            // Setting DialogResult closes the dialog: it gives true when an item is selected, and
            // false when the double-click lands with nothing selected.
            documentList.MouseDoubleClick += (list, click) => dialog.DialogResult = documentList.SelectedItem != null;
            // ShowDialog gives false when the dialog is closed without a pick, so nothing opens.
            if (dialog.ShowDialog() == true)
            {
                var document = (DocumentItem)documentList.SelectedItem;
                // The index is set before opening, so it matches the document being opened.
                _masterModel.CurrentDocIndex = document.Index;
                _masterModel.OpenFile(document.Path, document.IsReadOnly);
            }
        }
    }
}
