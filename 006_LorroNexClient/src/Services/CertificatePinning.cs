namespace LorroNex.Client.Services;

/// <summary>
/// A pinned certificate for one host (parameter of ICertificatePinner.AddPin).
/// </summary>
public class CertificatePin
{
}

/// <summary>
/// Result of ICertificatePinner.Validate.
/// </summary>
public class PinningValidationResult
{
}

/// <summary>
/// Raised by ICertificatePinner when a certificate does not match its pin.
/// </summary>
public class PinningValidationFailedEventArgs : EventArgs
{
}
