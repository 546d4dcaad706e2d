using System.Diagnostics;
using System.Security.Cryptography;

namespace LorroNex.Client.Services;

/// <summary>
/// Linux implementation of secure key storage using 
/// - GNOME Keyring (secret-tool) on desktop environments
/// - File-based storage with AES-GCM encryption as fallback
/// </summary>
public class LinuxSecureKeyStorage : ISecureKeyStorage
{
    /// <summary>
    /// Keyring entries are found by the attribute pair service=LorroNex and nodeid=&lt;sanitized
    /// id&gt;. Renaming this value orphans entries already stored.
    /// </summary>
    private readonly string _keyringServiceName = "LorroNex";
    private readonly string _basePath;
    
    public string StorageType => "Linux_Keyring";
    
    public LinuxSecureKeyStorage()
    {
        // Use XDG_DATA_HOME for Linux apps (typically ~/.local/share)
        var xdgDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME") 
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
        // Key files live under <XDG_DATA_HOME or ~/.local/share>/LorroNex/keys, one file per node.
        _basePath = Path.Combine(xdgDataHome, "LorroNex", "keys");
        
        // Ensure directory exists with restricted permissions
        Directory.CreateDirectory(_basePath);
        // Convert.ToInt32("700", 8) is 448, and SetDirectoryPermissions turns it back into the
        // "700" argument for chmod. A failed chmod is only logged, so construction still succeeds.
        SetDirectoryPermissions(_basePath, Convert.ToInt32("700", 8));
    }
    
    /// <summary>
    /// Store private key - tries keyring first, falls back to encrypted file
    /// </summary>
    public async Task StorePrivateKeyAsync(string nodeId, byte[] key, CancellationToken cancellationToken = default)
    {
        // Store throws on an empty ID or key. Retrieve, delete and has return null or false for an
        // empty ID instead.
        if (string.IsNullOrEmpty(nodeId))
            throw new ArgumentException("Node ID cannot be null or empty", nameof(nodeId));
        if (key == null || key.Length == 0)
            throw new ArgumentException("Key cannot be null or empty", nameof(key));
        
        // A successful keyring write returns without creating a file, so each node's key lives in
        // one place. Only a failed keyring write leads to the encrypted file. File errors are
        // logged and rethrown.
        try
        {
            // Try keyring first
            if (await TryStoreInKeyringAsync(nodeId, key, cancellationToken))
            {
                Serilog.Log.Debug("Private key stored in keyring for node {NodeId}", nodeId);
                return;
            }
            
            // Fallback to encrypted file
            await StoreInFileAsync(nodeId, key, cancellationToken);
        }
        catch (Exception ex)
        {
            Serilog.Log.Error(ex, "Failed to store private key for node {NodeId}", nodeId);
            throw;
        }
    }
    
    /// <summary>
    /// Retrieve private key - tries keyring first, then encrypted file
    /// </summary>
    public async Task<byte[]?> RetrievePrivateKeyAsync(string nodeId, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrEmpty(nodeId))
            return null;
        
        // Every failure here is logged and reported as null, including a file that no longer
        // decrypts. Callers see the same result for "missing" and "unreadable".
        try
        {
            // Try keyring first
            var keyringKey = await TryRetrieveFromKeyringAsync(nodeId, cancellationToken);
            if (keyringKey != null)
            {
                Serilog.Log.Debug("Private key retrieved from keyring for node {NodeId}", nodeId);
                return keyringKey;
            }
            
            // Fallback to encrypted file
            return await RetrieveFromFileAsync(nodeId, cancellationToken);
        }
        catch (Exception ex)
        {
            Serilog.Log.Error(ex, "Failed to retrieve private key for node {NodeId}", nodeId);
            return null;
        }
    }
    
    /// <summary>
    /// Delete private key from both keyring and file storage
    /// </summary>
    public async Task<bool> DeletePrivateKeyAsync(string nodeId, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrEmpty(nodeId))
            return false;
        
        try
        {
            // Both stores are cleared independently. The result is true if either one held the
            // key.
            bool deletedFromKeyring = await TryDeleteFromKeyringAsync(nodeId, cancellationToken);
            bool deletedFromFile = await DeleteFromFileAsync(nodeId, cancellationToken);
            
            return deletedFromKeyring || deletedFromFile;
        }
        catch (Exception ex)
        {
            Serilog.Log.Error(ex, "Failed to delete private key for node {NodeId}", nodeId);
            return false;
        }
    }
    
    /// <summary>
    /// Check if key exists in either storage
    /// </summary>
    public async Task<bool> HasPrivateKeyAsync(string nodeId)
    {
        if (string.IsNullOrEmpty(nodeId))
            return false;
        
        // Check file first (faster)
        var filePath = GetKeyFilePath(nodeId);
        // A file hit answers without starting secret-tool. The keyring check runs a full lookup
        // and decodes the secret.
        if (File.Exists(filePath))
            return true;
        
        // Check keyring
        return await CheckKeyringAsync(nodeId);
    }
    
    /// <summary>
    /// Store key in GNOME Keyring using secret-tool.
    /// Security: Key is passed via stdin, nodeId is sanitized for command line safety.
    /// </summary>
    private async Task<bool> TryStoreInKeyringAsync(string nodeId, byte[] key, CancellationToken cancellationToken)
    {
        try
        {
            // Sanitize nodeId for command line (only allow alphanumeric, dash and underscore)
            var safeNodeId = SanitizeForCommandLine(nodeId);
            // An ID made only of stripped characters, such as "...", has no keyring name, so
            // storage goes straight to the file.
            if (string.IsNullOrEmpty(safeNodeId))
                return false;
                
            var base64Key = Convert.ToBase64String(key);
            // The sanitized ID holds no quotes or spaces. That keeps the quoted label and the bare
            // attribute values as single arguments.
            var label = $"LorroNex Key for {safeNodeId}";
            
            // Use secret-tool store with key via stdin (not command line)
            var processStart = new ProcessStartInfo
            {
                FileName = "secret-tool",
                Arguments = $"store --label=\"{label}\" service {_keyringServiceName} nodeid {safeNodeId}",
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            
            using var process = Process.Start(processStart);
            if (process == null)
                return false;
            
            // Pass key via stdin to avoid exposure in process list
            await process.StandardInput.WriteLineAsync(base64Key);
            // Closing stdin ends the secret. WriteLineAsync adds a trailing newline, which lookup
            // removes with Trim before Base64 decoding.
            process.StandardInput.Close();
            
            await process.WaitForExitAsync(cancellationToken);
            // If secret-tool is missing, Process.Start throws and the catch returns false, so the
            // caller falls back to the file.
            return process.ExitCode == 0;
        }
        catch
        {
            return false;
        }
    }
    
    /// <summary>
    /// Retrieve key from GNOME Keyring using secret-tool
    /// </summary>
    private async Task<byte[]?> TryRetrieveFromKeyringAsync(string nodeId, CancellationToken cancellationToken)
    {
        try
        {
            // Sanitize nodeId for command line
            var safeNodeId = SanitizeForCommandLine(nodeId);
            if (string.IsNullOrEmpty(safeNodeId))
                return null;
            
            var processStart = new ProcessStartInfo
            {
                FileName = "secret-tool",
                Arguments = $"lookup service {_keyringServiceName} nodeid {safeNodeId}",
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            
            using var process = Process.Start(processStart);
            if (process == null)
                return null;
            
            var output = await process.StandardOutput.ReadToEndAsync(cancellationToken);
            await process.WaitForExitAsync(cancellationToken);
            
            // Exit code 0 with empty output is treated the same as no entry.
            if (process.ExitCode == 0 && !string.IsNullOrEmpty(output))
            {
                // Malformed Base64 throws FormatException, which the catch below reports as null.
                return Convert.FromBase64String(output.Trim());
            }
            
            return null;
        }
        catch
        {
            return null;
        }
    }
    
    /// <summary>
    /// Delete key from GNOME Keyring
    /// </summary>
    private async Task<bool> TryDeleteFromKeyringAsync(string nodeId, CancellationToken cancellationToken)
    {
        try
        {
            var safeNodeId = SanitizeForCommandLine(nodeId);
            if (string.IsNullOrEmpty(safeNodeId))
                return false;
            
            var processStart = new ProcessStartInfo
            {
                FileName = "secret-tool",
                Arguments = $"clear service {_keyringServiceName} nodeid {safeNodeId}",
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            
            using var process = Process.Start(processStart);
            if (process == null)
                return false;
            
            await process.WaitForExitAsync(cancellationToken);
            // Only exit code 0 counts as deleted.
            return process.ExitCode == 0;
        }
        catch
        {
            return false;
        }
    }
    
    /// <summary>
    /// Check if key exists in keyring
    /// </summary>
    private async Task<bool> CheckKeyringAsync(string nodeId)
    {
        // No cancellation is possible here because HasPrivateKeyAsync takes no token.
        var key = await TryRetrieveFromKeyringAsync(nodeId, CancellationToken.None);
        return key != null;
    }
    
    /// <summary>
    /// Sanitize nodeId for command line usage.
    /// Only allows alphanumeric characters, dash and underscore.
    /// </summary>
    private static string SanitizeForCommandLine(string input)
    {
        if (string.IsNullOrEmpty(input))
            return string.Empty;

        // Only allow alphanumeric, dash and underscore - prevents command injection
        var sb = new System.Text.StringBuilder();
        foreach (var c in input)
        {
            // char.IsLetterOrDigit accepts any Unicode letter or digit, not only ASCII. When any
            // character is removed, a hash of the raw ID is appended, so IDs such as "node.1" and
            // "node1" keep separate keyring entries. File names hash the raw ID as well.
            if (char.IsLetterOrDigit(c) || c == '-' || c == '_')
                sb.Append(c);
        }
        if (sb.Length == input.Length || sb.Length == 0)
            return sb.ToString();
        return sb.Append('-').Append(Convert.ToHexString(SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(input)))).ToString();
    }
    
    // ==================== File Storage ====================
    
    /// <summary>
    /// Store key in encrypted file
    /// </summary>
    private async Task StoreInFileAsync(string nodeId, byte[] key, CancellationToken cancellationToken)
    {
        var encryptedData = EncryptKey(key);
        var filePath = GetKeyFilePath(nodeId);
        
        await File.WriteAllBytesAsync(filePath, encryptedData, cancellationToken);
        // Permissions are set after the write, and a chmod failure is only logged, not thrown.
        SetFilePermissions(filePath, Convert.ToInt32("600", 8));
        
        Serilog.Log.Debug("Private key stored in encrypted file for node {NodeId}", nodeId);
    }
    
    /// <summary>
    /// Retrieve key from encrypted file
    /// </summary>
    private async Task<byte[]?> RetrieveFromFileAsync(string nodeId, CancellationToken cancellationToken)
    {
        var filePath = GetKeyFilePath(nodeId);
        
        if (!File.Exists(filePath))
            return null;
        
        var encryptedData = await File.ReadAllBytesAsync(filePath, cancellationToken);
        // DecryptKey throws if the data was altered or the derived key differs, for example after
        // the machine ID changes. RetrievePrivateKeyAsync turns that into null.
        return DecryptKey(encryptedData);
    }
    
    /// <summary>
    /// Delete key file with secure overwrite
    /// </summary>
    private async Task<bool> DeleteFromFileAsync(string nodeId, CancellationToken cancellationToken)
    {
        var filePath = GetKeyFilePath(nodeId);
        
        if (!File.Exists(filePath))
            return false;
        
        // Secure deletion: overwrite with random data first
        var fileInfo = new FileInfo(filePath);
        // The overwrite covers the current length. File.OpenWrite does not truncate, so the
        // existing bytes are replaced in place before the file is removed.
        var length = fileInfo.Length;
        
        using (var stream = File.OpenWrite(filePath))
        {
            var randomData = new byte[length];
            RandomNumberGenerator.Fill(randomData);
            await stream.WriteAsync(randomData, cancellationToken);
            await stream.FlushAsync(cancellationToken);
        }
        
        File.Delete(filePath);
        // True only when a file existed and was removed.
        return true;
    }
    
    /// <summary>
    /// Get file path for node's encrypted key
    /// </summary>
    private string GetKeyFilePath(string nodeId)
    {
        // Hash nodeId to avoid filesystem issues
        var hash = SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(nodeId));
        // A 32-byte SHA-256 gives 44 Base64 characters ending in one '='. Trimming leaves 43. '/'
        // and '+' are swapped because '/' would act as a path separator.
        var safeFileName = Convert.ToBase64String(hash)
            .Replace("/", "_")
            .Replace("+", "-")
            .TrimEnd('=');
        return Path.Combine(_basePath, $"{safeFileName}.key");
    }
    
    /// <summary>
    /// Set directory permissions using chmod
    /// </summary>
    private void SetDirectoryPermissions(string path, int mode)
    {
        try
        {
            var process = new ProcessStartInfo
            {
                FileName = "chmod",
                ArgumentList = { Convert.ToString(mode, 8), path },
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            
            using var p = Process.Start(process);
            // Waits so the mode is applied before the caller continues. The exit code is not
            // checked.
            p?.WaitForExit();
        }
        catch (Exception ex)
        {
            Serilog.Log.Warning(ex, "Failed to set directory permissions for {Path}", path);
        }
    }
    
    /// <summary>
    /// Set file permissions using chmod
    /// </summary>
    private void SetFilePermissions(string path, int mode)
    {
        try
        {
            var process = new ProcessStartInfo
            {
                FileName = "chmod",
                ArgumentList = { Convert.ToString(mode, 8), path },
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            
            using var p = Process.Start(process);
            p?.WaitForExit();
        }
        catch (Exception ex)
        {
            Serilog.Log.Warning(ex, "Failed to set file permissions for {Path}", path);
        }
    }
    
    /// <summary>
    /// Get derived encryption key using machine-specific identifier with PBKDF2.
    /// Security: Uses 100k iterations.
    /// </summary>
    private byte[] GetDerivedEncryptionKey()
    {
        // Use machine ID as password for key derivation
        var machineId = GetMachineId();
        // The machine ID is the password. A key file copied to another machine, or a changed
        // machine ID, yields a different key, and existing files no longer decrypt.
        var passwordBytes = System.Text.Encoding.UTF8.GetBytes(machineId);

        // A fixed salt. Changing it makes every existing key file unreadable. It differs from the
        // macOS salt.
        var saltBytes = System.Text.Encoding.UTF8.GetBytes("LorroNex-KeyStorage-Salt-v1");

        // Use PBKDF2 with 100,000 iterations for strong key derivation
        byte[] derivedKey = Rfc2898DeriveBytes.Pbkdf2(
            passwordBytes,
            saltBytes,
            iterations: 100000,
            HashAlgorithmName.SHA256,
            outputLength: 32);

        // PBKDF2 runs on every encrypt and decrypt: 100,000 SHA-256 iterations each call, giving a
        // 32-byte AES-256 key.
        return derivedKey;
    }
    
    /// <summary>
    /// Get machine identifier.
    /// </summary>
    private static string GetMachineId()
    {
        // Try to read machine-id
        var paths = new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" };

        // /etc/machine-id is tried before /var/lib/dbus/machine-id. If neither can be read, the
        // host name is used, which yields a different key.
        foreach (var path in paths)
        {
            try
            {
                // Trim drops the trailing newline, so the derived key does not depend on it.
                if (File.Exists(path))
                    return File.ReadAllText(path).Trim();
            }
            catch
            {
                // Cannot read machine-ID, try the next path
            }
        }

        // Fallback to machine name
        return Environment.MachineName;
    }
    
    /// <summary>
    /// Encrypt key using AES-GCM
    /// </summary>
    private byte[] EncryptKey(byte[] key)
    {
        // Output layout is nonce | ciphertext | tag, that is 12 + key length + 16 bytes. A 32-byte
        // key becomes a 60-byte file. A fresh random nonce means each write produces different
        // bytes.
        var derivedKey = GetDerivedEncryptionKey();
        
        // Generate random nonce
        var nonce = new byte[AesGcm.NonceByteSizes.MaxSize];
        RandomNumberGenerator.Fill(nonce);
        
        var ciphertext = new byte[key.Length];
        var tag = new byte[AesGcm.TagByteSizes.MaxSize];
        
        using var aesGcm = new AesGcm(derivedKey, AesGcm.TagByteSizes.MaxSize);
        aesGcm.Encrypt(nonce, key, ciphertext, tag);
        
        // Combine: nonce + ciphertext + tag
        var result = new byte[nonce.Length + ciphertext.Length + tag.Length];
        Buffer.BlockCopy(nonce, 0, result, 0, nonce.Length);
        Buffer.BlockCopy(ciphertext, 0, result, nonce.Length, ciphertext.Length);
        Buffer.BlockCopy(tag, 0, result, nonce.Length + ciphertext.Length, tag.Length);
        
        // The derived key is wiped once the cipher has used it.
        CryptographicOperations.ZeroMemory(derivedKey);
        return result;
    }
    
    /// <summary>
    /// Decrypt key using AES-GCM
    /// </summary>
    private byte[] DecryptKey(byte[] encryptedData)
    {
        var nonceSize = AesGcm.NonceByteSizes.MaxSize;
        var tagSize = AesGcm.TagByteSizes.MaxSize;
        
        // The minimum is 28 bytes (12 nonce + 16 tag). Exactly 28 bytes decrypts to an empty key.
        if (encryptedData.Length < nonceSize + tagSize)
            throw new ArgumentException("Encrypted data too short", nameof(encryptedData));
        
        var nonce = new byte[nonceSize];
        var ciphertextLength = encryptedData.Length - nonceSize - tagSize;
        var ciphertext = new byte[ciphertextLength];
        var tag = new byte[tagSize];
        
        Buffer.BlockCopy(encryptedData, 0, nonce, 0, nonceSize);
        Buffer.BlockCopy(encryptedData, nonceSize, ciphertext, 0, ciphertextLength);
        Buffer.BlockCopy(encryptedData, nonceSize + ciphertextLength, tag, 0, tagSize);
        
        var derivedKey = GetDerivedEncryptionKey();
        var plaintext = new byte[ciphertextLength];
        
        using var aesGcm = new AesGcm(derivedKey, AesGcm.TagByteSizes.MaxSize);
        // Decrypt verifies the tag and throws AuthenticationTagMismatchException on a wrong key or
        // altered data.
        aesGcm.Decrypt(nonce, ciphertext, tag, plaintext);
        
        CryptographicOperations.ZeroMemory(derivedKey);
        return plaintext;
    }
}
