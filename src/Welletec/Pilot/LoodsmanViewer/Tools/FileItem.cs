namespace Welletec.Pilot.LoodsmanViewer.Tools
{
    /// <summary>
    /// A file of the fullscreen data: its title and whether it may be changed.
    /// </summary>
    public class FileItem
    {
        public string Title { get; set; }
        public bool IsReadOnly { get; set; }
    }
}
