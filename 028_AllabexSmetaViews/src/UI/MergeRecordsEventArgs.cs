/*
 * Carries a single IsLeftDict flag that is set by the constructor and cannot be changed
 * afterwards.
 */
namespace Allabex.Smeta.Views.UI
{
    using System;

    [Serializable]
    public class MergeRecordsEventArgs : EventArgs
    {
        public MergeRecordsEventArgs(bool isLeftDict)
        {
            this.IsLeftDict = isLeftDict;
        }

        public bool IsLeftDict { get; private set; }
    }
}
