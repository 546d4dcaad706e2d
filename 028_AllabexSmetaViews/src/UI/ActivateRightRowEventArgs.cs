/*
 * Carries a selecting flag and a RightLink string from the constructor; both stay settable, so a
 * handler can change what later handlers read.
 */
namespace Allabex.Smeta.Views.UI
{
    using System;
    using System.Diagnostics;

    [Serializable]
    public class ActivateRightRowEventArgs : EventArgs
    {
        [DebuggerStepThrough]
        public ActivateRightRowEventArgs(bool isSelecting, string rightLink)
        {
            this.IsSelecting = isSelecting;
            this.RightLink = rightLink;
        }

        public bool IsSelecting { get; set; }

        public string RightLink { get; set; }
    }
}
