/*
 * Mode is fixed by the constructor; DictObjCode, DepLink, DepLink2, OnlyCompare and LinkToActivate
 * are set afterwards and stay null or false until assigned.
 */
namespace Allabex.Smeta.Views.UI
{
    using System;
    using System.Diagnostics;

    [Serializable]
    public class DictionMergeEventArgs : EventArgs
    {
        [DebuggerStepThrough]
        public DictionMergeEventArgs( string mode )
        {
            this.Mode = mode;
        }

        public string Mode { get; private set; }

        public string DictObjCode { get; set; }

        public string DepLink { get; set; }

        public string DepLink2 { get; set; }

        public bool OnlyCompare { get; set; }

        public string LinkToActivate { get; set; }
    }
}
