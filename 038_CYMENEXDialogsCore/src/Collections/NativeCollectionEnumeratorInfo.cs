/*
 * Pairs a ShellItem enumerator with flags that describe it: whether it is empty, whether it hit an
 * error, and whether it may only be enumerated asynchronously. Initialize passes a cancellation
 * token to the enumerator and does nothing when there is none. EmptyNativeCollectionEnumerator
 * yields nothing: MoveNext returns false, Current is null, and its other members do nothing.
 */
using System.Threading;
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.Dialogs.Core.Collections
{
    internal struct NativeCollectionEnumeratorInfo
    {

        public NativeCollectionEnumeratorInfo(ISupportCancellationEnumerator<ShellItem> enumerator, bool isEmpty, bool hasError, bool onlyAsyncEnumeration)
        {
            Enumerator = enumerator;
            IsEmpty = isEmpty;
            HasError = hasError;
            OnlyAsyncEnumeration = onlyAsyncEnumeration;
        }

        public void Initialize(CancellationToken cancellationToken)
        {
            // The null-conditional call lets a struct built without an enumerator be initialized
            // without error.
            Enumerator?.Initialize(cancellationToken);
        }

        public ISupportCancellationEnumerator<ShellItem> Enumerator { get; }

        public bool IsEmpty { get; }

        public bool HasError { get; }

        public bool OnlyAsyncEnumeration { get; }
    }

    internal struct EmptyNativeCollectionEnumerator : ISupportCancellationEnumerator<ShellItem>
    {
        public ShellItem Current => null;

        object System.Collections.IEnumerator.Current => null;

        public void Initialize(CancellationToken cancellationToken)
        {

        }

        public bool MoveNext()
        {
            return false;
        }

        public void Reset()
        {

        }

        public void Dispose()
        {

        }
    }
}
