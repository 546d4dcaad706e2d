namespace CYMENEX.Dialogs.Core.View.Behaviors.Old
{
    /// <summary>
    /// Result of Accept. Success covers both completed and failed handling, so callers must also
    /// check the info type to tell them apart.
    /// </summary>
    internal enum AcceptResult
    {
        /// <summary>
        /// Означает, что необходимо перенавигироваться в представлении.
        /// </summary>
        Navigation,
        /// <summary>
        /// Означает, что действие по Accept завершено успешно. 
        /// Также может быть попытка обработки провалилась.
        /// Для определения этого воспользоваться <see cref="AcceptResultInfo.InfoType"/>.
        /// </summary>
        Success,
        /// <summary>
        /// Означает, что имя не валидно
        /// </summary>
        BadFileName,
    }
}
