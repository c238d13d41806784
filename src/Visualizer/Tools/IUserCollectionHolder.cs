namespace Visualizer.Tools
{
    /// <summary>
    /// Обертка над списком пользователей
    /// </summary>
    public interface IUserCollectionHolder
    {
        /// <summary>
        /// Количество пользователей
        /// </summary>
        int GetCount();

        /// <summary>
        /// Получить конкретного пользователя
        /// </summary>
        /// <param name="index">Индекс пользователя</param>
        IUser GetUser(int index);
    }
}
