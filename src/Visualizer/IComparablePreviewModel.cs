/*
 * Adds to IPreviewModel: reloading history by index, setting the current version's file path,
 * reading the previous version, and showing or hiding an info message.
 */
using Welletec.Pilot.XpsRender.Viewer;
using System.Windows.Threading;
using Welletec.Pilot.DocumentComparer;


namespace Visualizer
{
    public interface IComparablePreviewModel : IPreviewModel
    {
        void ReloadHistory(int index);

        void SetCurrentVersion(string filePath);

        XpsRenderViewModel XpsRenderViewModel { get; }

        string GetPreviousVersion();

        void ShowInfo(string message);

        void HideInfo();
    }
}
