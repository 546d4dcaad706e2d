/*
 * Ties a native folder wrapper to the IContextItemsProcessor contract. The creator class
 * constructs the processor, and Process forwards the items, filter and converter, together with
 * the stored wrapper, to FolderContextItemsProcessorHelper, which does all the work.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Dialogs.Core.SystemLayer.Windows.Helpers;
using CYMENEX.Dialogs.Core.View;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
    internal static class WindowsContextItemsProcessorCreator
    {
        public static WindowsContextItemsProcessor Create(WindowsNativeObjectWrapper nativeItemWrapper)
        {
            return new WindowsContextItemsProcessor(nativeItemWrapper);
        }
    }

    internal class WindowsContextItemsProcessor : IContextItemsProcessor
    {
        /// <summary>
        /// The folder passed to the helper on every Process call, set once in the constructor.
        /// </summary>
        private readonly WindowsNativeObjectWrapper nativeItemWrapper;

        public WindowsContextItemsProcessor(WindowsNativeObjectWrapper nativeItemWrapper)
        {
            this.nativeItemWrapper = nativeItemWrapper;
        }

        /// <summary>
        /// filter takes item and string pairs plus a sequence of strings and returns a sequence of
        /// pairs, while converter maps each item to a string.
        /// </summary>
        public CurrentContextPreparedInfo<TItem> Process<TItem>(TItem[] workItems,
                                                                Func<IEnumerable<Tuple<TItem, string>>, IEnumerable<string>,
                                                                IEnumerable<Tuple<TItem, string>>> filter,
                                                                Func<TItem, string> converter)
        {
            return FolderContextItemsProcessorHelper.Process<TItem>(nativeItemWrapper, workItems, filter, converter);
        }
    }
}
