namespace CYMENEX.Dialogs.Core.View.Behaviors.Old
{
    /// <summary>
    /// Detail attached to an accept result, saying whether the typed text was a usable folder path,
    /// and if not, why not.
    /// </summary>
    internal enum InfoType
    {
        /// <summary>
        /// Валидный путь к папке.
        /// </summary>
        ValidFolderPath,
        /// <summary>
        /// Путь к папке не существует.
        /// </summary>
        FolderPathNotExists,
        /// <summary>
        /// В пути к папке содержатся не правильные символы.
        /// </summary>
        InvalidFolderPathChars,
        /// <summary>
        /// В имени присутствуют недопустимые символы.
        /// </summary>
        InvalidItemNameChars,
        /// <summary>
        /// Какой то пункт - имя пункта,
        /// </summary>
        SomeItem
    }
}
