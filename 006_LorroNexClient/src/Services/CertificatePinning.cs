namespace LorroNex.Client.Services;

/// <summary>
/// A pinned certificate for one host: the accepted SHA-256 hashes of its public key (Base64).
/// </summary>
public class CertificatePin
{
    public string Hostname { get; set; } = string.Empty;
    public List<string> Sha256Pins { get; set; } = new();
}

/// <summary>
/// Result of ICertificatePinner.Validate.
/// </summary>
public class PinningValidationResult
{
    public bool IsValid { get; set; }
    public string? Reason { get; set; }
}

/// <summary>
/// Raised by ICertificatePinner when a certificate does not match its pin.
/// </summary>
public class PinningValidationFailedEventArgs : EventArgs
{
    public string Hostname { get; set; } = string.Empty;
    public string? Reason { get; set; }
}
