using System.Diagnostics;
using System.Security.Cryptography;

namespace LorroNex.Client.Services;

/// <summary>
/// macOS implementation of secure key storage using Keychain Services
/// with encrypted file fallback
/// </summary>
public class MacOSSecureKeyStorage : ISecureKeyStorage
{
    /// <summary>
    /// Keychain items are keyed by this service name plus the "lorronex-&lt;sanitized id&gt;"
    /// account. Changing either orphans stored items.
    /// </summary>
    private readonly string _serviceName = "com.lorronex.client";
    private readonly string _basePath;
    
    public string StorageType => "macOS_Keychain";
    
    public MacOSSecureKeyStorage()
    {
        // Use custom data directory from environment variable, or fall back to Library/Application Support/LorroNex
        var customDataDir = Environment.GetEnvironmentVariable("LORRONEX_DATA_DIR");
        // LORRONEX_DATA_DIR, when set and non-empty, replaces the default root. Keys go to its
        // "Keys" subfolder.
        if (!string.IsNullOrEmpty(customDataDir))
        {
            _basePath = Path.Combine(customDataDir, "Keys");
        }
        else
        {
            var userBase = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Library", "Application Support", "LorroNex");
            _basePath = Path.Combine(userBase, "Keys");
        }
        
        // Creating the directory here means later file writes need no existence check. Octal 700
        // keeps it owner-only; a chmod failure is only logged.
        Directory.CreateDirectory(_basePath);
        SetFilePermissions(_basePath, Convert.ToInt32("700", 8));
    }
    
    public async Task StorePrivateKeyAsync(string nodeId, byte[] key, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrEmpty(nodeId))
            throw new ArgumentException("Node ID cannot be null or empty", nameof(nodeId));
        if (key == null || key.Length == 0)
            throw new ArgumentException("Key cannot be null or empty", nameof(key));

        // The file is written even when the keychain write succeeds, so both copies exist. A
        // keychain failure is only logged at debug level. A file failure is rethrown.
        try
        {
            // Try storing in macOS Keychain first
            bool keychainSuccess = await TryStoreInKeychainAsync(nodeId, key, cancellationToken);
            if (keychainSuccess)
            {
                Serilog.Log.Debug("Private key stored in Keychain for node {NodeId}", nodeId);
            }

            // Always store in encrypted file as well for redundancy
            await StoreInFileAsync(nodeId, key, cancellationToken);
        }
        catch (Exception ex)
        {
            Serilog.Log.Error(ex, "Failed to store private key for node {NodeId}", nodeId);
            throw;
        }
    }
    
    public async Task<byte[]?> RetrievePrivateKeyAsync(string nodeId, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrEmpty(nodeId))
            return null;
        
        // When both copies exist, the keychain wins. All failures are logged and returned as null.
        try
        {
            // Try Keychain first
            var keychainKey = await TryRetrieveFromKeychainAsync(nodeId, cancellationToken);
            if (keychainKey != null)
            {
                Serilog.Log.Debug("Private key retrieved from Keychain for node {NodeId}", nodeId);
                return keychainKey;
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
    
    public async Task<bool> DeletePrivateKeyAsync(string nodeId, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrEmpty(nodeId))
            return false;
        
        try
        {
            // Both stores are cleared. The result is true if either one held the key.
            bool deletedFromKeychain = await TryDeleteFromKeychainAsync(nodeId, cancellationToken);
            bool deletedFromFile = await DeleteFromFileAsync(nodeId, cancellationToken);
            
            return deletedFromKeychain || deletedFromFile;
        }
        catch (Exception ex)
        {
            Serilog.Log.Error(ex, "Failed to delete private key for node {NodeId}", nodeId);
            return false;
        }
    }
    
    public async Task<bool> HasPrivateKeyAsync(string nodeId)
    {
        if (string.IsNullOrEmpty(nodeId))
            return false;
        
        // Check file first (faster)
        var filePath = GetKeyFilePath(nodeId);
        // A file hit skips starting the security tool. The keychain check runs a full lookup.
        if (File.Exists(filePath))
            return true;
        
        return await CheckKeychainAsync(nodeId);
    }
    
    /// <summary>
    /// Store key in macOS Keychain using security command.
    /// Security: Key is passed via stdin to avoid exposure in process list,
    /// nodeId is sanitized for shell safety.
    /// </summary>
    private async Task<bool> TryStoreInKeychainAsync(string nodeId, byte[] key, CancellationToken cancellationToken)
    {
        try
        {
            var base64Key = Convert.ToBase64String(key);
            // An ID that sanitizes to empty gives the account "lorronex-". Here it is not rejected
            // the way the Linux store rejects it.
            var account = $"lorronex-{SanitizeForKeychain(nodeId)}";

            // First delete existing item if any
            await TryDeleteFromKeychainAsync(nodeId, cancellationToken);

            // Store new item - pass password via stdin with -w flag (interactive mode)
            // This prevents the base64 key from appearing in process list
            var processStart = new ProcessStartInfo
            {
                FileName = "security",
                Arguments = $"add-generic-password -s \"{_serviceName}\" -a \"{account}\" -U -w",
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                RedirectStandardInput = true,
                UseShellExecute = false
            };

            using var process = Process.Start(processStart);
            if (process == null)
                return false;

            // Write password to stdin
            var stderrTask = process.StandardError.ReadToEndAsync(cancellationToken);
            // No trailing newline is written. Retrieval trims output anyway before decoding.
            await process.StandardInput.WriteAsync(base64Key);
            process.StandardInput.Close();

            await process.WaitForExitAsync(cancellationToken);

            // Check stderr for errors
            var stderr = await stderrTask;
            // A non-zero exit is logged with stderr at debug level and reported as false. The
            // caller still writes the file.
            if (process.ExitCode != 0)
            {
                Serilog.Log.Debug("Keychain store failed for node {NodeId}: {Error}", nodeId, stderr);
                return false;
            }

            return true;
        }
        catch (Exception ex)
        {
            Serilog.Log.Debug(ex, "Keychain store failed for node {NodeId}", nodeId);
            return false;
        }
    }
    
    /// <summary>
    /// Retrieve key from macOS Keychain using security command
    /// </summary>
    private async Task<byte[]?> TryRetrieveFromKeychainAsync(string nodeId, CancellationToken cancellationToken)
    {
        try
        {
            var account = $"lorronex-{SanitizeForKeychain(nodeId)}";
            
            var processStart = new ProcessStartInfo
            {
                FileName = "security",
                Arguments = $"find-generic-password -s \"{_serviceName}\" -a \"{account}\" -w",
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            
            using var process = Process.Start(processStart);
            if (process == null)
                return null;
            
            // Both pipes are drained while waiting so neither can fill and stall the child. The
            // stderr text is discarded.
            var stdoutTask = process.StandardOutput.ReadToEndAsync(cancellationToken);
            var _ = process.StandardError.ReadToEndAsync(cancellationToken);

            await process.WaitForExitAsync(cancellationToken);

            var output = await stdoutTask;
            
            if (process.ExitCode == 0 && !string.IsNullOrEmpty(output))
            {
                // Malformed Base64 throws FormatException, which the catch below turns into null.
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
    /// Delete key from macOS Keychain
    /// </summary>
    private async Task<bool> TryDeleteFromKeychainAsync(string nodeId, CancellationToken cancellationToken)
    {
        try
        {
            var account = $"lorronex-{SanitizeForKeychain(nodeId)}";
            
            var processStart = new ProcessStartInfo
            {
                FileName = "security",
                Arguments = $"delete-generic-password -s \"{_serviceName}\" -a \"{account}\"",
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            
            using var process = Process.Start(processStart);
            if (process == null)
                return false;
            
            // Both pipes are drained before the exit code is read so the wait cannot stall.
            var stdoutTask = process.StandardOutput.ReadToEndAsync(cancellationToken);
            var stderrTask = process.StandardError.ReadToEndAsync(cancellationToken);

            await process.WaitForExitAsync(cancellationToken);

            var _ = await stdoutTask;
            var __ = await stderrTask;

            // Only exit code 0 counts as deleted.
            return process.ExitCode == 0;
        }
        catch
        {
            return false;
        }
    }
    
    /// <summary>
    /// Sanitize nodeId for Keychain service/account naming
    /// </summary>
    private static string SanitizeForKeychain(string input)
    {
        if (string.IsNullOrEmpty(input))
            return string.Empty;

        // Only allow alphanumeric, dash and underscore - Keychain has naming restrictions
        var sb = new System.Text.StringBuilder();
        foreach (var c in input)
        {
            // Same rule as the Linux store: any Unicode letter or digit, plus '-' and '_'. When
            // any character is removed, a hash of the raw ID is appended, so IDs differing only in
            // removed characters keep separate accounts.
            if (char.IsLetterOrDigit(c) || c == '-' || c == '_')
                sb.Append(c);
        }
        if (sb.Length == input.Length || sb.Length == 0)
            return sb.ToString();
        return sb.Append('-').Append(Convert.ToHexString(SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(input)))).ToString();
    }
    
    /// <summary>
    /// Check if key exists in Keychain
    /// </summary>
    private async Task<bool> CheckKeychainAsync(string nodeId)
    {
        // No cancellation is possible here because HasPrivateKeyAsync takes no token.
        var key = await TryRetrieveFromKeychainAsync(nodeId, CancellationToken.None);
        return key != null;
    }
    
    // ==================== File Storage Fallback ====================
    
    /// <summary>
    /// Store key in encrypted file
    /// </summary>
    private async Task StoreInFileAsync(string nodeId, byte[] key, CancellationToken cancellationToken)
    {
        var encryptedData = EncryptKey(key);
        var filePath = GetKeyFilePath(nodeId);
        
        await File.WriteAllBytesAsync(filePath, encryptedData, cancellationToken);
        // Octal 600 is 384 decimal, owner read and write only. A chmod failure is only logged.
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
        // DecryptKey throws when the derived key differs, for example when the UUID lookup falls
        // back to a host name that later changes.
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
        // The overwrite covers the current length. OpenWrite does not truncate, so the existing
        // bytes are replaced before deletion.
        var length = fileInfo.Length;

        using (var stream = File.OpenWrite(filePath))
        {
            var randomData = new byte[length];
            RandomNumberGenerator.Fill(randomData);
            await stream.WriteAsync(randomData, cancellationToken);
            await stream.FlushAsync(cancellationToken);
        }
        
        File.Delete(filePath);
        return true;
    }
    
    /// <summary>
    /// Get file path for node's encrypted key
    /// </summary>
    private string GetKeyFilePath(string nodeId)
    {
        // Hash nodeId to avoid filesystem issues
        var hash = SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(nodeId));
        // 32 hash bytes give 43 Base64 characters once the single '=' is trimmed. '/' is swapped
        // because it would act as a path separator.
        var safeFileName = Convert.ToBase64String(hash)
            .Replace("/", "_")
            .Replace("+", "-")
            .TrimEnd('=');
        return Path.Combine(_basePath, $"{safeFileName}.key");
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
    /// Encrypt key using AES-GCM
    /// </summary>
    private byte[] EncryptKey(byte[] key)
    {
        // Layout is nonce | ciphertext | tag: 12 + key length + 16 bytes. It must match DecryptKey
        // and the Linux format.
        var derivedKey = GetDerivedEncryptionKey();
        
        var nonce = new byte[AesGcm.NonceByteSizes.MaxSize];
        RandomNumberGenerator.Fill(nonce);
        
        var ciphertext = new byte[key.Length];
        var tag = new byte[AesGcm.TagByteSizes.MaxSize];
        
        using var aesGcm = new AesGcm(derivedKey, AesGcm.TagByteSizes.MaxSize);
        aesGcm.Encrypt(nonce, key, ciphertext, tag);
        
        var result = new byte[nonce.Length + ciphertext.Length + tag.Length];
        Buffer.BlockCopy(nonce, 0, result, 0, nonce.Length);
        Buffer.BlockCopy(ciphertext, 0, result, nonce.Length, ciphertext.Length);
        Buffer.BlockCopy(tag, 0, result, nonce.Length + ciphertext.Length, tag.Length);
        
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
        
        // At least 28 bytes (12 nonce + 16 tag) are required. Exactly 28 yields an empty key.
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
        aesGcm.Decrypt(nonce, ciphertext, tag, plaintext);
        
        CryptographicOperations.ZeroMemory(derivedKey);
        return plaintext;
    }
    
    /// <summary>
    /// Get derived encryption key from machine ID using PBKDF2.
    /// Security: Uses 100k iterations.
    /// </summary>
    private byte[] GetDerivedEncryptionKey()
    {
        var machineId = GetMachineId();
        var passwordBytes = System.Text.Encoding.UTF8.GetBytes(machineId);

        // The salt differs from the Linux store, so files from one class cannot be decrypted by
        // the other even with the same machine ID.
        var saltBytes = System.Text.Encoding.UTF8.GetBytes("LorroNex-MacOS-KeyStorage-Salt-v1");

        // Use PBKDF2 with 100,000 iterations for strong key derivation
        return Rfc2898DeriveBytes.Pbkdf2(
            passwordBytes,
            saltBytes,
            iterations: 100000,
            HashAlgorithmName.SHA256,
            outputLength: 32);
    }
    
    /// <summary>
    /// Get macOS machine identifier.
    /// Uses the IOPlatformUUID reported by ioreg instead of the hostname.
    /// </summary>
    private static string GetMachineId()
    {
        try
        {
            // macOS: Use ioreg to get IOPlatformUUID
            var (_, stdout, _) = RunCommandSync("/usr/bin/ioreg", "-rd1 -c IOPlatformExpertDevice");
            if (!string.IsNullOrEmpty(stdout))
            {
                foreach (var line in stdout.Split('\n'))
                {
                    if (line.Contains("\"IOPlatformUUID\""))
                    {
                        // A line like  "IOPlatformUUID" = "ABC"  splits on '"' into ["  ",
                        // "IOPlatformUUID", " = ", "ABC", ""]. The value sits two places after the
                        // name, so i=1 returns parts[3].
                        var parts = line.Split('"');
                        for (int i = 0; i < parts.Length - 1; i++)
                        {
                            if (parts[i] == "IOPlatformUUID" && i + 2 < parts.Length)
                            {
                                return parts[i + 2];
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Reaching the host name fallback changes the derived key, so files written with the
            // UUID no longer decrypt.
            Serilog.Log.Debug(ex, "[MacKeyStore] Failed to get IOPlatformUUID, falling back to MachineName");
        }

        // Fallback: use MachineName
        return Environment.MachineName;
    }

    /// <summary>
    /// Run a command synchronously (for GetMachineId which is called in sync context)
    /// </summary>
    private static (int exitCode, string stdout, string stderr) RunCommandSync(string fileName, string arguments)
    {
        try
        {
            var process = new System.Diagnostics.Process();
            process.StartInfo = new ProcessStartInfo
            {
                FileName = fileName,
                Arguments = arguments,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using (process)
            {
                process.Start();
                var stdout = process.StandardOutput.ReadToEnd();
                var stderr = process.StandardError.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, stdout, stderr);
            }
        }
        catch
        {
            // Any failure to start or read yields exit code 1 and empty output, which GetMachineId
            // treats as "no UUID".
            return (1, string.Empty, string.Empty);
        }
    }
}
