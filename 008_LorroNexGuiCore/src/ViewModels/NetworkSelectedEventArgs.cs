using System;

namespace LorroNex.Gui.Core.ViewModels
{
    /// <summary>
    /// Event args for when a network is selected from the network list
    /// </summary>
    public class NetworkSelectedEventArgs : EventArgs
    {
        public NetworkSelectedEventArgs(string networkId)
        {
            NetworkId = networkId;
        }

        /// <summary>
        /// Set once in the constructor and never changed.
        /// </summary>
        public string NetworkId { get; }
    }
}
