namespace Visualizer.Tools
{
    /// <summary>
    /// Объект для доступа к Pilot-ICE
    /// </summary>
    public interface ILoodsman
    {
        /// <summary>
        /// Оповестить об изменениях в файле
        /// </summary>
        void OnDocumentChanged();

        /// <summary>
        /// Оповестить о подписи документа
        /// </summary>
        void OnDocumentSigned();

        /// <summary>
        /// Получить список пользователей для возможной подписи
        /// </summary>
        /// <returns>Список пользователей</returns>
        IUserCollectionHolder GetUsersForSignatureDefinitions();

        /// <summary>
        /// Получает хендл окна Pilot-ICE
        /// </summary>
        /// <returns>Хендл окна Pilot-ICE</returns>
        int GetWindowHandle();

        /// <summary>
        /// StartSaveFile should be paired with exactly one FinishSaveFile or CancelSaveFile, with
        /// GetLastError giving failure details.
        /// </summary>
        void  StartSaveFile();
        void  FinishSaveFile();
        void  CancelSaveFile();
        string GetLastError();
    }
}
