using Welletec.Pilot.LoodsmanViewer.Tools;
using Visualizer;
using Visualizer.Tools;

namespace Welletec.Pilot.LoodsmanViewer.Tools
{
    /// <summary>
    /// Предоставляет дизайн-моделей для внешних просмотрщиков
    /// при разных режимах просмотра
    /// </summary>
    public interface IExternalViewerModelFactory
    {
        /// <summary>
        /// Возвращает дизайн-модель нормального просмотрщика
        /// </summary>
        IExternalViewerModel GetDocumentView(IModelWorker modelWorker, IFullScreenDataAdapterHolder fullScreenDataAdapterHolder, LoodsmanPreviewType type);

        /// <summary>
        /// Возвращает дизайн-модель просмотрщика, возникающего в начале при открытии документа
        /// </summary>
        IExternalViewerModel GetEmptyDocumentView();

    }


}
