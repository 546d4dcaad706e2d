/*
 * Holds a snapshot of exit-node state: whether this node serves as or uses an exit node, since
 * when, its overlay address, and its DNS and excluded-network lists.
 */
using System;
using System.Collections.Generic;
using Serilog;

namespace LorroNex.Client.Services
{
    /// <summary>
    /// Exit node status information
    /// </summary>
    public class ExitNodeStatus
    {
        public bool IsExitNode { get; set; }
        public bool IsUsingExitNode { get; set; }
        public string? CurrentExitNode { get; set; }
        public DateTime? EnabledSince { get; set; }
        public string? ExitNodeVirtualIp { get; set; }
        public bool SplitTunnelingEnabled { get; set; }
        /// <summary>
        /// Both lists start empty rather than null, so callers can enumerate them without a null
        /// check.
        /// </summary>
        public List<string> DnsServers { get; set; } = new();
        public List<string> ExcludedNetworks { get; set; } = new();
    }
}
