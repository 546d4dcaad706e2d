/*
 * Carries a forced-update order: target version, download location, expected SHA-256, time forced,
 * target node, and optionally the current version.
 */
using System;

namespace LorroNex.Client.Services
{
    public class ForceUpdatePayload
    {
        public string TargetVersion { get; set; } = null!;
        public string DownloadUrl { get; set; } = null!;
        public string Sha256 { get; set; } = null!;
        public DateTime ForcedAt { get; set; }
        public string NodeId { get; set; } = null!;
        
        public string? CurrentVersion { get; set; }
    }
}
