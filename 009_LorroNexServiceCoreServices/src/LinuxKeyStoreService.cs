using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Serilog;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// Linux/macOS implementation of keystore that stores the private key in
/// ~/.lorronex/keys/ with AES-256-GCM encryption.
///
/// Security improvements:
/// - Keys encrypted at rest using AES-256-GCM (authenticated encryption)
/// - Encryption key derived from machine-id + salt via PBKDF2
/// - Cryptographically secure random nonce per encryption operation
/// - Migrates legacy plaintext keys to encrypted storage automatically
/// - File permissions set to 600 (owner read/write only)
/// - Secure deletion by overwriting file contents before removing
/// </summary>
public class LinuxKeyStoreService : IKeyStoreService
{
    /// <summary>
    /// A per-user location, resolved once when the type is first used.
    /// </summary>
    private static readonly string KeyDirectory = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
        ".lorronex", "keys");
    private const string KeyFileName = "private.key";
    private const string EncryptedKeyFileName = "private.enc";
    
    /// <summary>Unix file permissions: 0600 (owner read/write only)</summary>
    private const int FilePermissions = 0x180; // 0600 in octal = 384 in decimal

    /// <summary>
    /// The encrypted file wins; the plaintext file is only read when no encrypted file exists. Any
    /// exception, and any decryption failure, returns null, so a broken store looks the same as an
    /// empty one.
    /// </summary>
    public Task<string?> GetPrivateKeyAsync()
    {
        try
        {
            var encryptedPath = GetEncryptedKeyFilePath();
            if (File.Exists(encryptedPath))
            {
                var encrypted = File.ReadAllBytes(encryptedPath);
                var decrypted = DecryptKey(encrypted);
                return Task.FromResult(decrypted);
            }

            // Check for legacy plaintext key (migration path)
            var legacyPath = GetKeyFilePath();
            if (File.Exists(legacyPath))
            {
                // A legacy file that is empty or only whitespace counts as no key and is left
                // where it is.
                var content = File.ReadAllText(legacyPath, Encoding.UTF8).Trim();
                if (!string.IsNullOrEmpty(content))
                {
                    // Migrate: encrypt and save, then delete plaintext
                    MigrateToEncryptedStorage(content);
                    return Task.FromResult(string.IsNullOrEmpty(content) ? null : content);
                }
            }

            return Task.FromResult<string?>(null);
        }
        catch
        {
            return Task.FromResult<string?>(null);
        }
    }

    /// <summary>
    /// The encrypted copy is written before the plaintext copy is removed, so a failure part-way
    /// through still leaves a readable key. Unlike the read path, exceptions from this method
    /// propagate.
    /// </summary>
    public Task SavePrivateKeyAsync(string privateKey)
    {
        var encryptedPath = GetEncryptedKeyFilePath();
        Directory.CreateDirectory(Path.GetDirectoryName(encryptedPath)!);

        var encrypted = EncryptKey(privateKey);
        // A new file is created 0600, so the key is not readable by others before the chmod.
        var options = new FileStreamOptions { Mode = FileMode.Create, Access = FileAccess.Write };
        if (!OperatingSystem.IsWindows())
            options.UnixCreateMode = UnixFileMode.UserRead | UnixFileMode.UserWrite;
        using (var stream = new FileStream(encryptedPath, options))
            stream.Write(encrypted);
        SetFilePermissions(encryptedPath);

        // Delete legacy plaintext file if it exists
        var legacyPath = GetKeyFilePath();
        if (File.Exists(legacyPath))
        {
            SecureDeleteFile(legacyPath);
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Deletion failures are swallowed inside SecureDeleteFile, so this returns normally even if a
    /// file remains.
    /// </summary>
    public Task DeletePrivateKeyAsync()
    {
        // Delete legacy plaintext file
        var legacyPath = GetKeyFilePath();
        if (File.Exists(legacyPath))
        {
            SecureDeleteFile(legacyPath);
        }

        // Delete encrypted file
        var encryptedPath = GetEncryptedKeyFilePath();
        if (File.Exists(encryptedPath))
        {
            SecureDeleteFile(encryptedPath);
        }

        return Task.CompletedTask;
    }

    public bool HasPrivateKey()
    {
        try
        {
            // An encrypted file that cannot be decrypted still counts here, so this can return
            // true while GetPrivateKeyAsync returns null.
            if (File.Exists(GetEncryptedKeyFilePath()))
                return true;

            var legacyPath = GetKeyFilePath();
            return File.Exists(legacyPath) && !string.IsNullOrEmpty(File.ReadAllText(legacyPath).Trim());
        }
        catch
        {
            return false;
        }
    }

    private static string GetKeyFilePath()
    {
        return Path.Combine(KeyDirectory, KeyFileName);
    }

    private static string GetEncryptedKeyFilePath()
    {
        return Path.Combine(KeyDirectory, EncryptedKeyFileName);
    }

    /// <summary>
    /// Migrates a legacy plaintext private key to encrypted storage.
    /// </summary>
    private void MigrateToEncryptedStorage(string privateKey)
    {
        try
        {
            // SavePrivateKeyAsync returns an already completed task, so blocking on it does not
            // wait.
            SavePrivateKeyAsync(privateKey).GetAwaiter().GetResult();
            Log.Information("Migrated private key to encrypted storage");
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to migrate private key to encrypted storage");
        }
    }

    /// <summary>
    /// Encrypts a private key using AES-256-GCM.
    /// The encryption key is derived from the machine ID + a fixed salt using PBKDF2.
    /// Format: nonce (12 bytes) + ciphertext + tag (16 bytes)
    /// </summary>
    private byte[] EncryptKey(string plaintext)
    {
        // Layout: a 12-byte nonce, then ciphertext as long as the UTF-8 plaintext, then a 16-byte
        // tag. For example, a 44-byte key string gives 12 + 44 + 16 = 72 bytes.
        var derivedKey = GetDerivedEncryptionKey();

        // Generate cryptographically secure random nonce
        var nonce = new byte[AesGcm.NonceByteSizes.MaxSize];
        // A fresh random nonce is used on every save, because reusing a nonce with the same GCM
        // key breaks its guarantees.
        RandomNumberGenerator.Fill(nonce);

        var plaintextBytes = Encoding.UTF8.GetBytes(plaintext);
        var ciphertext = new byte[plaintextBytes.Length];
        var tag = new byte[AesGcm.TagByteSizes.MaxSize];

        using var aesGcm = new AesGcm(derivedKey, AesGcm.TagByteSizes.MaxSize);
        aesGcm.Encrypt(nonce, plaintextBytes, ciphertext, tag);

        // Combine nonce + ciphertext + tag
        var result = new byte[nonce.Length + ciphertext.Length + tag.Length];
        Buffer.BlockCopy(nonce, 0, result, 0, nonce.Length);
        Buffer.BlockCopy(ciphertext, 0, result, nonce.Length, ciphertext.Length);
        Buffer.BlockCopy(tag, 0, result, nonce.Length + ciphertext.Length, tag.Length);

        // Clear sensitive arrays
        CryptographicOperations.ZeroMemory(plaintextBytes);
        CryptographicOperations.ZeroMemory(derivedKey);

        return result;
    }

    /// <summary>
    /// Decrypts a private key encrypted by EncryptKey.
    /// </summary>
    private string? DecryptKey(byte[] encryptedData)
    {
        try
        {
            // Extract nonce, ciphertext, and tag
            int nonceSize = AesGcm.NonceByteSizes.MaxSize;
            int tagSize = AesGcm.TagByteSizes.MaxSize;

            // Input shorter than 28 bytes cannot hold a nonce and a tag. Exactly 28 bytes decrypts
            // to an empty string.
            if (encryptedData.Length < nonceSize + tagSize)
                return null;

            var nonce = new byte[nonceSize];
            var ciphertextLength = encryptedData.Length - nonceSize - tagSize;
            var ciphertext = new byte[ciphertextLength];
            var tag = new byte[tagSize];

            Buffer.BlockCopy(encryptedData, 0, nonce, 0, nonceSize);
            Buffer.BlockCopy(encryptedData, nonceSize, ciphertext, 0, ciphertextLength);
            Buffer.BlockCopy(encryptedData, nonceSize + ciphertextLength, tag, 0, tagSize);

            var derivedKey = GetDerivedEncryptionKey();
            var plaintextBytes = new byte[ciphertextLength];

            using var aesGcm = new AesGcm(derivedKey, AesGcm.TagByteSizes.MaxSize);
            // This throws if the data was altered or the key was derived from a different machine
            // id. The catch below turns that into null.
            aesGcm.Decrypt(nonce, ciphertext, tag, plaintextBytes);

            var result = Encoding.UTF8.GetString(plaintextBytes);
            CryptographicOperations.ZeroMemory(plaintextBytes);
            CryptographicOperations.ZeroMemory(derivedKey);

            return result;
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to decrypt stored private key, treating as missing");
            return null;
        }
    }

    /// <summary>
    /// Derives a 256-bit encryption key using PBKDF2-SHA256.
    /// The password is the machine ID; the salt is a fixed application salt.
    /// Iterations: 100,000 for reasonable security vs performance trade-off.
    /// </summary>
    private byte[] GetDerivedEncryptionKey()
    {
        // The key depends only on the machine id. A changed id, or a file copied to another host,
        // no longer decrypts. Each encrypt or decrypt pays the 100,000 PBKDF2 iterations.
        var machineId = GetMachineId();
        var appSalt = Encoding.UTF8.GetBytes("LorroNex-Service-KeyStore-Salt-v1");
        return Rfc2898DeriveBytes.Pbkdf2(
            Encoding.UTF8.GetBytes(machineId),
            appSalt,
            100000,
            HashAlgorithmName.SHA256,
            32); // 32 bytes = 256 bits for AES-256
    }

    /// <summary>
    /// Gets the machine ID from /etc/machine-id (systemd).
    /// Falls back to hostname if not available.
    /// </summary>
    protected virtual string GetMachineId()
    {
        var machineIdPaths = new[]
        {
            "/etc/machine-id",
            "/var/lib/dbus/machine-id"
        };

        // The first readable file wins. When neither exists or both reads fail, the host name is
        // used instead.
        foreach (var path in machineIdPaths)
        {
            try
            {
                if (File.Exists(path))
                {
                    return File.ReadAllText(path).Trim();
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Failed to read machine-id from {Path}", path);
            }
        }

        return Environment.MachineName;
    }

    /// <summary>
    /// Securely deletes a file by overwriting its contents with random bytes before deletion.
    /// </summary>
    private static void SecureDeleteFile(string filePath)
    {
        try
        {
            if (!File.Exists(filePath))
                return;

            // File.OpenWrite does not truncate, so writing the original length of random bytes
            // covers all of the old content. Any error falls back to a plain delete, and nothing
            // is thrown.
            var fileInfo = new FileInfo(filePath);
            var length = fileInfo.Length;

            // Overwrite with random bytes
            using (var fs = File.OpenWrite(filePath))
            {
                var randomData = new byte[length];
                RandomNumberGenerator.Fill(randomData);
                fs.Write(randomData, 0, randomData.Length);
                fs.Flush();
            }

            // Now delete the file normally
            File.Delete(filePath);
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Secure delete failed for {Path}, attempting plain delete", filePath);
            // If secure delete fails, try plain delete as fallback
            try
            {
                File.Delete(filePath);
            }
            catch (Exception deleteEx)
            {
                Log.Debug(deleteEx, "Plain delete also failed for {Path}", filePath);
            }
        }
    }

    /// <summary>
    /// Sets file permissions to 0600 (owner read/write only) on Unix systems.
    /// Does nothing on non-Unix systems.
    /// </summary>
    private static void SetFilePermissions(string filePath)
    {
        try
        {
            // On other platforms this does nothing and the file keeps its default permissions.
            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Linux) && !RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                return;

            var chmodPath = RuntimeInformation.IsOSPlatform(OSPlatform.OSX)
                ? "/bin/chmod"
                : "/usr/bin/chmod";

            // ArgumentList passes the path as a single argument without a shell, so spaces in the
            // path survive.
            var psi = new ProcessStartInfo
            {
                FileName = chmodPath,
                ArgumentList = { "600", filePath },
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using var process = Process.Start(psi);
            // Waits at most 5 seconds. Failures are only logged at Debug level.
            process?.WaitForExit(5000);
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Failed to chmod 600 private key file {Path}", filePath);
        }
    }
}
