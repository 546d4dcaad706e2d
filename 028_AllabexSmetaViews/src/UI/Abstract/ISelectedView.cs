using Allabex.Core.Collections;
using Allabex.Core.DomainModels.Abstract;

namespace Allabex.Smeta.Views.UI.Abstract
{
    /// <summary>
    /// Each implementing view needs its own selection logic; modifyingContext receives the
    /// substitutions to add.
    /// </summary>
    public interface ISelectedView
    {
        /// <summary>
        /// Выбор полей нескольких экранов. Для работы необходимо реализовать логику как на контрактах или сметах.
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="selectedValues">Выбранные поля</param>
        /// <param name="modifyingContext">Контекст операции для добавления подстановок</param>
        void Select(object sender,
            DictionaryList selectedValues,
            BaseSelectModifyingContext modifyingContext);
    }
}
