/*
 * Values default to 0 through 3 in declaration order, with EmptyPreview as 0.
 */
namespace Visualizer.Tools
{
    // Перечисление режимов просмотра
    public enum LoodsmanPreviewType
    {
        EmptyPreview,
        NormalPreview,
        FullscreenMasterPreview,
        FullscreenSlavePreview
    }
}
