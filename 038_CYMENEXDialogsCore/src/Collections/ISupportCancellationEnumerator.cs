/*
 * An enumerator with an extra initialization step that takes a cancellation token.
 */
using System.Collections.Generic;
using System.Threading;

namespace CYMENEX.Dialogs.Core.Collections
{
    internal interface ISupportCancellationEnumerator<TElement> : IEnumerator<TElement>
    {
        /// <summary>
        /// Инициализирует перечислитель
        /// </summary>
        void Initialize(CancellationToken cancellationToken);
    }
}
