/*
 * Supplies the viewer toolbar's full-screen button and, in full-screen mode only, a compare
 * button. Create must be called before the full-screen command's CanExecute is queried, because
 * that check reads the preview model stored there. Pressing the full-screen button raises
 * OnToggleFullscreenMode for the host to handle.
 */
using System;
using Welletec.Pilot.VisualElements.Controls;
using Welletec.Pilot.VisualElements.Themes;
using Welletec.Pilot.XpsRender;
using Welletec.Pilot.XpsRender.Viewer;
using Microsoft.Practices.Prism.Commands;

namespace Welletec.Pilot.LoodsmanViewer.Toolbar
{
    public class PgsToolbarMain : IPgsToolbar
    {
        public DelegateCommand FullScreenCommand { get; private set; }

        public DelegateCommand CompareCommand { get; private set; }

        public event EventHandler OnToggleFullscreenMode;

        public PgsToolbarMain()
        {
            FullScreenCommand = new DelegateCommand(ToggleFullscreen, CanCreateFullscreen)
                                    {
                                        Hint = LocalizationResources.Fullscreen,
                                        Icon = Icons.Instance.FullScreenIcon
                                    };
            CompareCommand = new DelegateCommand(ToggleCompare)
                                 {
                                     Hint = "Toggle compare",
                                     Icon = Icons.Instance.DownArrowIcon
                                 };
        }

        private void ToggleCompare()
        {
            
        }

        XpsPreviewModel previewModel;

        private bool CanCreateFullscreen()
        {
            // Enabled only while a document is loaded. Update must be called after a document
            // loads or closes so the button re-queries this check.
            return previewModel.XpsRenderViewModel.IsDocumentLoaded;
        }

        private void ToggleFullscreen()
        {
            if (OnToggleFullscreenMode != null)
                OnToggleFullscreenMode(this, EventArgs.Empty);
        }

        public void Create(XpsPreviewModel xpsPreviewModel, bool isFullScreen)
        {
            previewModel = xpsPreviewModel;
            xpsPreviewModel.XpsRenderViewModel.AddToolbarButton(new ToolbarButton { Command = FullScreenCommand }, true);
            if(isFullScreen)
                xpsPreviewModel.XpsRenderViewModel.AddToolbarButton(new ToolbarButton { Command = CompareCommand }, true);
        }

        public void Update()
        {
            FullScreenCommand.RaiseCanExecuteChanged();
        }

    }
}
