using System;
using System.Windows.Forms;

namespace CYMENEX.Utils.DragDrop.Internal
{
    /// <summary>
    /// Provides a mechanism to be used to begin a drag/drop event using the standard behavior.
    /// </summary>
    public class StandardDragDropService : IDragDropService
    {
        /// <summary>
        /// Executes the drag drop operation.
        /// </summary>
        /// <typeparam name="TState">The op state type.</typeparam>
        /// <param name="dropSource">The drop source.</param>
        /// <param name="mouseEventsSource">The mouse events source (for DesignTimeDragDropManager).</param>
        /// <param name="data">The data.</param>
        /// <param name="allowedEffects">The allowed effects.</param>
        /// <param name="endCallback">The callback to be called when the drag/drop operation completes.</param>
        /// <param name="endCallbackState">State of the end callback.</param>
        public void DoDragDrop<TState>(Control dropSource,
                                              Control mouseEventsSource,
                                              object data,
                                              DragDropEffects allowedEffects,
                                              Action<DragDropEffects, TState> endCallback = null,
                                              TState endCallbackState = null)
            where TState : class
        {
            Guard.ArgumentNotNull(dropSource, nameof(dropSource));

            // Control.DoDragDrop blocks until the drop finishes, so the flag is true only while
            // this call runs.
            IsInDragDrop = true;

            DragDropEffects effect = dropSource.DoDragDrop(data, allowedEffects);

            // The callback runs synchronously with the final effect, before the flag is cleared.
            endCallback?.Invoke(effect, endCallbackState);

            IsInDragDrop = false;
        }

        public bool IsInDragDrop { get; private set; }
    }
}
