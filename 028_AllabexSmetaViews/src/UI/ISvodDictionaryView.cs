using Allabex.Core.Views.Events;
using Allabex.Core.Views.UI.Abstract;

namespace Allabex.Smeta.Views.UI
{
    /// <summary>
    /// Интерфейс для визуального представления справочника с выбором свода.
    /// </summary>
    public interface ISvodDictionaryView : IView
    {
        /// <summary>
        /// Событие сохранения.
        /// </summary>
        event
            ViewEventHandler<ISvodDictionaryView, SvodDictionaryEventArgs>
            SaveSelection;
    }
}
