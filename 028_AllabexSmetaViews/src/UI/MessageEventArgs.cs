/*
 * Carries a Link and a Message string; both come from the constructor but stay publicly settable.
 */
namespace Allabex.Smeta.Views.UI
{
    using System;

    [Serializable]
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(string link, string message)
        {
            this.Link = link;
            this.Message = message;
        }

        public string Link { get; set; }

        public string Message { get; set; }
    }
}
