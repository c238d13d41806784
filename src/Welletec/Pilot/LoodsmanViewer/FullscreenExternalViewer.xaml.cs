using System.Windows;
using System.Windows.Controls;
using Welletec.Pilot.LoodsmanViewer.History;
using Visualizer.Tools;

namespace Welletec.Pilot.LoodsmanViewer
{
    /// <summary>
    /// Fullscreen window: the master viewer on the left and, in compare mode, the slave viewer with
    /// the previous version on the right.
    /// </summary>
    public partial class FullscreenExternalViewer : Window
    {
        public FullscreenExternalViewer(IFullScreenDataAdapter fullScreenDataAdapter)
        {
            InitializeComponent();
            DataContext = new FullscreenExternalViewerModel(fullScreenDataAdapter, this, masterViewer, slaveViewer);
        }

        private void OnHistorySelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var list = (ListView)sender;
            ((HistoryViewModel)list.DataContext).OnSelectionChanged((HistoryItem)list.SelectedItem);
        }

        private void OnHistoryDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var list = (ListView)sender;
            if (list.SelectedItem != null)
                ((HistoryViewModel)list.DataContext).ShowSelectedDocument();
        }
    }
}
