namespace CYMENEX.Dialogs.Core.Collections.Old
{
    /// <summary>
    /// Интерфейс для доступа к SubItems
    /// </summary>
    internal interface ISupportDisposeItemsCollection<out T> : System.Collections.IList, System.Collections.Generic.IEnumerable<T>, System.IDisposable where T : System.IDisposable
    {
        /// <summary>
        /// Ready is false while the enumeration has not finished; IsDisposed is true after Dispose.
        /// </summary>
        bool Ready { get; }
        bool IsDisposed { get; }

    }
}
