using System;

namespace Visualizer.Tools
{
    /// <summary>
    /// Объект пользователя
    /// </summary>
    public interface IUser
    {
        /// <summary>
        /// Логин пользователя
        /// </summary>
        /// <returns>Логин пользователя</returns>
        String GetLogin();

        /// <summary>
        /// ФИО пользователя
        /// </summary>
        /// <returns>ФИО пользователя</returns>
        String GetFio();

        /// <summary>
        /// Роль пользователя
        /// </summary>
        /// <returns>Роль пользователя</returns>
        String GetRole();
    }
}
