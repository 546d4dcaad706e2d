namespace LorroNex.Client.Services;

/// <summary>
/// Picks the key storage for this platform: the keyring-backed stores on Linux and macOS,
/// the encrypted file store (DPAPI-wrapped master key) elsewhere.
/// </summary>
public static class SecureKeyStorageFactory
{
    public static ISecureKeyStorage Create()
    {
        if (OperatingSystem.IsLinux())
            return new LinuxSecureKeyStorage();
        if (OperatingSystem.IsMacOS())
            return new MacOSSecureKeyStorage();
        return new FileSecureKeyStorage();
    }
}
