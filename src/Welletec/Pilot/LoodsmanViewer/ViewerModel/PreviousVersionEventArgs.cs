using System;

namespace Welletec.Pilot.LoodsmanViewer.ViewerModel
{
    /// <summary>
    /// The previous version of the document shown. Empty means there is none; null means compare
    /// mode is left.
    /// </summary>
    public class PreviousVersionEventArgs : EventArgs
    {
        public string FilePath { get; set; }
    }
}
