/*
 * Gives a model's comparable render adapter, creates one, and is told when compare mode ends.
 */
using Welletec.Pilot.DocumentComparer;

namespace Welletec.Pilot.LoodsmanViewer.Compare
{
    public interface IModelComparator
    {
        IComparableRenderAdapter ComparableRender { get; }
        IComparableRenderAdapter CreateComparableRender();
        void OnExitCompareMode();
    }
}
