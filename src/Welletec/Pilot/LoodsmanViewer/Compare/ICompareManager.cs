/*
 * Contract for a compare mode over IComparableRenderAdapter items: start and exit it, add, remove
 * and test membership, with busy, auto and waiting state and saved preferences.
 */
using Welletec.Pilot.DocumentComparer;


namespace Welletec.Pilot.LoodsmanViewer.Compare
{
    public interface ICompareManager
    {
        bool IsBusy { get; }
        void StartCompareProcess();
        void ExitFromCompareMode();
        void AddToCompare(IComparableRenderAdapter xpsComparable);
        void RemoveFromCompare(IComparableRenderAdapter xpsComparable);
        void SavePreferences();
        bool IsAuto { get; set; }
        bool WaitingForDocument();
        bool IsInCompare(IComparableRenderAdapter xpsComparable);
    }
}
