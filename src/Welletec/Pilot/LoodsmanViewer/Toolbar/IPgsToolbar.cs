/*
 * Toolbar built for an XpsPreviewModel, windowed or full screen, refreshed by Update, with a
 * full-screen toggle event.
 */
using Welletec.Pilot.XpsRender.Viewer;


namespace Welletec.Pilot.LoodsmanViewer.Toolbar
{
    public interface IPgsToolbar
    {
        void Create(XpsPreviewModel xpsPreviewModel, bool isFullScreen);

        void Update();

        event System.EventHandler OnToggleFullscreenMode;
    }
}
