using Welletec.Pilot.DocumentComparer;

namespace Welletec.Pilot.LoodsmanViewer.Compare
{
    /// <summary>
    /// Every holder gives the same compare manager, so the master and the slave compare in one
    /// manager, until ClearManager drops it.
    /// </summary>
    public class CompareManagerHolder
    {
        private static CompareManager _compareManager;

        public CompareManager GetCompareMangerInstance()
        {
            return _compareManager ?? (_compareManager = new CompareManager(new PageAnalyser()));
        }

        public void ClearManager()
        {
            _compareManager = null;
        }
    }
}
