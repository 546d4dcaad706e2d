/*
 * A list of thumbnail buttons whose Dispose disposes every button it holds, in order.
 */
using System;
using System.Collections.ObjectModel;

namespace CYMENEX.Utils.Taskbar
{
    public class ThumbnailButtonCollection : Collection<ThumbnailButton>, IDisposable
    {
        public void Dispose()
        {
            foreach (var button in this)
                button.Dispose();
        }
    }
}
