using System;

namespace Welletec.Pilot.LoodsmanViewer.History
{
    /// <summary>
    /// One version of a file. Index is the host's history index of the version.
    /// </summary>
    public class HistoryItem
    {
        public DateTime ChangeDate { get; set; }
        public string Reason { get; set; }
        public int Index { get; set; }
        public string UserName { get; set; }
    }
}
