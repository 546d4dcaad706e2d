namespace LorroNex.Client.Services
{
    /// <summary>
    /// Event args for peer added event
    /// Located in Core layer to avoid circular dependencies
    /// </summary>
    public class WireGuardPeerAddedEventArgs : EventArgs
    {
        public string InterfaceName { get; set; } = string.Empty;
        public string PublicKey { get; set; } = string.Empty;
        /// <summary>
        /// Copied from the added peer; null when that peer has none.
        /// </summary>
        public string? Endpoint { get; set; }
    }
}
