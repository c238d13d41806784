/*
 * Holds the viewer's interface texts as Russian const strings; const values are compiled into each
 * caller, so another assembly keeps an old text until it is rebuilt.
 */
namespace Welletec.Pilot.LoodsmanViewer
{
    /// <summary>
    /// Interface text of the viewer.
    /// </summary>
    public static class LocalizationResources
    {
        public const string Fullscreen = "Полноэкранный режим";
        public const string ExitFullscreen = "Выйти из полноэкранного режима";
        public const string PathIsNullOrEmpty = "Путь к файлу не задан";
        public const string CompareAbsolutelyIdentical = "Документы полностью совпадают";
        public const string CompareAbsolutelyDiffrent = "Документы полностью различаются";
    }
}
