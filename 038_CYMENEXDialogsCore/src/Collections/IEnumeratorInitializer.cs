using System.Threading;

namespace CYMENEX.Dialogs.Core.Collections
{
    /// <summary>
    /// Инициализатор создает экземпляр перечислителя 
    /// </summary>
    /// <typeparam name="TItem">Тип объекта перечисления, можно использовать интерфейс или сам класс</typeparam>
    internal interface IEnumeratorInitializer<TItem>
    {
        /// <summary>
        /// Create and initialize enumerator before start enumeration
        /// </summary>
        bool CtorInvoke(out ISupportCancellationEnumerator<TItem> enumerator, CancellationToken cancellationToken);

        /// <summary>
        /// Create and initialize enumerator on start enumeration.
        /// It allow to load root items before start enumeration in separate thread
        /// </summary>
        bool StartEnumerationInvoke(out ISupportCancellationEnumerator<TItem> enumerator, CancellationToken cancellationToken);
    }
}
