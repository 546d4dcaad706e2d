using Allabex.Smeta.DomainObjects.SaveResults;

namespace Allabex.Smeta.Views.UI.Abstract
{
    /// <summary>
    /// Представление, осуществляющее обработку результата сохранения операции.
    /// </summary>
    public interface IOutcomeSavedView
    {
        /// <summary>
        /// Обработать результат сохранения.
        /// </summary>
        /// <param name="saveResult">Результат сохранения.</param>
        /// <returns>true если результат обработан корректно, иначе false.</returns>
        bool OnOutcomeSaved(BaseSmetaSaveResult saveResult);
    }
}
