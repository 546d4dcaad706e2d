/*
 * Event data giving a start and end index of rows or columns and whether they were hidden or
 * shown.
 */
using System;

namespace CYMENEX.SyvoRia.Model {
    public class RowColumnVisibilityChangedEventArgs : EventArgs {
        public RowColumnVisibilityChangedEventArgs(int startIndex, int endIndex, bool hide) {
            StartIndex = startIndex;
            EndIndex = endIndex;
            Hide = hide;
        }
        public int StartIndex { get; private set; }
        public int EndIndex { get; private set; }
        public bool Hide { get; private set; }
    }
}
