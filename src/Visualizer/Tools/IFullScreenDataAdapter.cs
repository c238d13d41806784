using Welletec.Pilot.LoodsmanViewer.History;
using Welletec.Pilot.LoodsmanViewer.Tools;

namespace Visualizer.Tools
{
    /// <summary>
    /// Интерфейс к данным
    /// </summary>
    public interface IFullScreenDataAdapter
    {
        /// <summary>
        /// Получает количество файлов для просмотра
        /// </summary>
        /// <returns>Количество файлов</returns>
        int GetFileCount();

        /// <summary>
        /// Получает индекс файла который надо открыть на просмотр
        /// </summary>
        /// <returns>индекс файла на просмотр</returns>
        int GetFileStartIndex();

        /// <summary>
        /// Получает путь к файлу по его индексу
        /// </summary>
        /// <param name="index">Индекс файла</param>
        /// <returns>путь к файлу из массива файлов</returns>
        string GetFile(int index);

        /// <summary>
        /// Получает информацию о файле
        /// </summary>
        /// <param name="index">Индекс файла</param>
        /// <returns>информация о файле</returns>
        FileItem GetFileInfo(int index);

        /// <summary>
        /// Получает количество версий файла
        /// </summary>
        int GetHistoryCount(int index);

        /// <summary>
        /// Получает информацию о версии
        /// </summary>
        /// <param name="index">индекс файла</param>
        /// <param name="indexHistory">индекс версии файла</param>
        /// <returns>Информация о версии</returns>
        HistoryItem GetHistoryInfo(int index, int indexHistory);

        /// <summary>
        /// Получает путь к файлу определенной версии
        /// </summary>
        /// <param name="index">индекс файла</param>
        /// <param name="indexHistory">индекс версии файла</param>
        /// <returns>путь к файлу</returns>
        string GetHistoryFile(int index, int indexHistory);

        /// <summary>
        /// Начать сохранение файла
        /// </summary>
        bool StartSaveFile(int index);

        /// <summary>
        /// Окончить сохранение файла
        /// </summary>
        void FinishSaveFile(int index);

        /// <summary>
        /// Отменить сохранение файла
        /// </summary>
        void CancelSaveFile(int index);

        /// <summary>
        /// Завершить подпись документа
        /// </summary>
        /// <param name="index">индекс файла</param>
        void OnDocumentSigned(int index);

        /// <summary>
        /// Обновить клиент
        /// </summary>
        void Refresh();
    }
}
