/*
 * Stores per-node private keys on disk, each encrypted with AES-GCM under one 32-byte master key.
 * The constructor prepares an owner-only directory and then loads or creates that master key,
 * keeping it in memory until Dispose zeroes it. The master key file is wrapped with Windows DPAPI
 * for the current user where available. Otherwise it is encrypted with a key derived by PBKDF2
 * from a hash of machine and user details. Each node's key lives in a file named by a hash of the
 * node id. Writes reapply file protection, and deletes overwrite the file before removing it.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Serilog;

namespace LorroNex.Client.Services;

public class FileSecureKeyStorage : ISecureKeyStorage, IDisposable
{
    private readonly string _basePath;
    /// <summary>
    /// Holds the one master key used for every node's key file. It stays in memory for the object's
    /// lifetime and is zeroed in Dispose.
    /// </summary>
    private byte[]? _masterKey;
    private bool _disposed;

    public string StorageType => "File_Encrypted";

    public FileSecureKeyStorage()
    {
        _basePath = ClientPaths.ResolveKeyDirectory();
        Directory.CreateDirectory(_basePath);
        // Owner-only (0700) on Unix, so no other user reaches a key file, not even between its
        // write and its own 0600 mode. A failure here is only logged, as in ProtectFile.
        if (!OperatingSystem.IsWindows())
        {
            try
            {
                File.SetUnixFileMode(_basePath, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Failed to set directory protection for {Path}", _basePath);
            }
        }

        // If an existing .master file cannot be unprotected, for example after the machine details
        // change, the exception escapes this constructor.
        _masterKey = GetOrCreateMasterKey();
    }

    public async Task StorePrivateKeyAsync(string nodeId, byte[] key, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrEmpty(nodeId))
            throw new ArgumentException("Node ID cannot be null or empty", nameof(nodeId));
        if (key == null || key.Length == 0)
            throw new ArgumentException("Key cannot be null or empty", nameof(key));

        try
        {
            // Every store encrypts with a fresh random nonce, so writing the same key twice gives
            // different file contents.
            var encryptedKey = EncryptWithAesGcm(key, _masterKey!);
            var filePath = GetKeyFilePath(nodeId);
            // ProtectFile marks key files Hidden, and Windows refuses to overwrite a hidden file
            // in create mode. The attributes are therefore reset to Normal before writing.
            if (File.Exists(filePath))
                File.SetAttributes(filePath, FileAttributes.Normal);
            
            await File.WriteAllBytesAsync(filePath, encryptedKey, cancellationToken);
            // Protection is reapplied after every write, because the write and the reset above
            // leave default attributes in place.
            ProtectFile(filePath);
            
            Log.Debug("Private key stored securely for node {NodeId}", nodeId);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to store private key for node {NodeId}", nodeId);
            throw;
        }
    }

    /// <summary>
    /// Returns null in three cases: no file exists, authentication fails, or any other error
    /// occurs. Callers cannot tell these cases apart from the return value.
    /// </summary>
    public async Task<byte[]?> RetrievePrivateKeyAsync(string nodeId, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrEmpty(nodeId))
            return null;

        try
        {
            var filePath = GetKeyFilePath(nodeId);
            if (!File.Exists(filePath))
            {
                Log.Debug("No private key found for node {NodeId}", nodeId);
                return null;
            }

            var encryptedKey = await File.ReadAllBytesAsync(filePath, cancellationToken);
            var decryptedKey = DecryptWithAesGcm(encryptedKey, _masterKey!);
            
            Log.Debug("Private key retrieved successfully for node {NodeId}", nodeId);
            return decryptedKey;
        }
        catch (CryptographicException ex)
        {
            Log.Error(ex, "Failed to decrypt private key for node {NodeId}. Key file may be corrupted.", nodeId);
            return null;
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to retrieve private key for node {NodeId}", nodeId);
            return null;
        }
    }

    public async Task<bool> DeletePrivateKeyAsync(string nodeId, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrEmpty(nodeId))
            return false;

        try
        {
            var filePath = GetKeyFilePath(nodeId);
            if (!File.Exists(filePath))
                return false;

            // Returns true only if the file existed and the overwrite and delete both finished. An
            // I/O error partway through returns false.
            await SecureDeleteAsync(filePath, cancellationToken);
            
            Log.Information("Private key deleted for node {NodeId}", nodeId);
            return true;
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to delete private key for node {NodeId}", nodeId);
            return false;
        }
    }

    /// <summary>
    /// Only checks that the file exists. It does not decrypt it, so a corrupt file still reports
    /// true.
    /// </summary>
    public Task<bool> HasPrivateKeyAsync(string nodeId)
    {
        if (string.IsNullOrEmpty(nodeId))
            return Task.FromResult(false);
        
        return Task.FromResult(File.Exists(GetKeyFilePath(nodeId)));
    }

    private string GetKeyFilePath(string nodeId)
    {
        // SHA-256 gives 32 bytes, which become 44 Base64 characters. Replacing '/' and '+' and
        // trimming the single '=' leaves a 43-character name. Any node id therefore maps to a
        // fixed-length file name inside _basePath with no path separators.
        var safeFileName = Convert.ToBase64String(SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(nodeId)))
            .Replace("/", "_")
            .Replace("+", "-")
            .TrimEnd('=');
        return Path.Combine(_basePath, $"{safeFileName}.key");
    }

    private byte[] GetOrCreateMasterKey()
    {
        var masterKeyPath = Path.Combine(_basePath, ".master");
        
        if (File.Exists(masterKeyPath))
        {
            var protectedMasterKey = File.ReadAllBytes(masterKeyPath);
            return UnprotectMasterKey(protectedMasterKey);
        }

        // A fresh random 32-byte AES-256 key is created. It is stored in protected form on disk
        // before it is returned for use.
        var masterKey = new byte[32];
        RandomNumberGenerator.Fill(masterKey);

        var protectedData = ProtectMasterKey(masterKey);
        File.WriteAllBytes(masterKeyPath, protectedData);
        ProtectFile(masterKeyPath);

        return masterKey;
    }

    private byte[] ProtectMasterKey(byte[] masterKey)
    {
        // On Windows, DPAPI binds the key to the current user. Only the two not-supported
        // exceptions fall back to PBKDF2; any other DPAPI failure propagates.
        if (OperatingSystem.IsWindows())
        {
            try
            {
                return ProtectedData.Protect(masterKey, null, DataProtectionScope.CurrentUser);
            }
            catch (PlatformNotSupportedException)
            {
                return ProtectMasterKeyWithPbkdf2(masterKey);
            }
            catch (NotSupportedException)
            {
                return ProtectMasterKeyWithPbkdf2(masterKey);
            }
        }
        
        return ProtectMasterKeyWithPbkdf2(masterKey);
    }

    /// <summary>
    /// This must take the same path that ProtectMasterKey took when the .master file was written.
    /// </summary>
    private byte[] UnprotectMasterKey(byte[] encryptedMasterKey)
    {
        if (OperatingSystem.IsWindows())
        {
            try
            {
                return ProtectedData.Unprotect(encryptedMasterKey, null, DataProtectionScope.CurrentUser);
            }
            catch (PlatformNotSupportedException)
            {
                return UnprotectMasterKeyWithPbkdf2(encryptedMasterKey);
            }
            catch (NotSupportedException)
            {
                return UnprotectMasterKeyWithPbkdf2(encryptedMasterKey);
            }
        }
        
        return UnprotectMasterKeyWithPbkdf2(encryptedMasterKey);
    }

    private byte[] ProtectMasterKeyWithPbkdf2(byte[] masterKey)
    {
        var salt = new byte[32];
        RandomNumberGenerator.Fill(salt);

        var passwordBytes = GetMachineEntropy();
        // Uses PBKDF2-SHA256 with 600,000 iterations over the machine entropy and a per-file
        // random salt, producing a 32-byte AES key. This is the slow step when the constructor
        // first runs.
        var derivedKey = Rfc2898DeriveBytes.Pbkdf2(
            passwordBytes,
            salt,
            iterations: 600000,
            hashAlgorithm: HashAlgorithmName.SHA256,
            outputLength: 32);

        using var aesGcm = new AesGcm(derivedKey, 16);
        var nonce = new byte[12];
        RandomNumberGenerator.Fill(nonce);

        var ciphertext = new byte[masterKey.Length];
        var tag = new byte[16];
        
        aesGcm.Encrypt(nonce, masterKey, ciphertext, tag);

        // The layout is marker byte, then 32-byte salt, 12-byte nonce, 16-byte tag and ciphertext.
        // So the offsets are 1, 33, 45 and 61, and a 32-byte master key gives 93 bytes.
        var result = new byte[1 + 32 + 12 + 16 + ciphertext.Length];
        result[0] = 0x01;
        Buffer.BlockCopy(salt, 0, result, 1, 32);
        Buffer.BlockCopy(nonce, 0, result, 33, 12);
        Buffer.BlockCopy(tag, 0, result, 45, 16);
        Buffer.BlockCopy(ciphertext, 0, result, 61, ciphertext.Length);

        // The derived key is wiped once the master key is encrypted.
        CryptographicOperations.ZeroMemory(derivedKey);
        
        return result;
    }

    private byte[] UnprotectMasterKeyWithPbkdf2(byte[] encryptedData)
    {
        // 61 bytes is the header alone with an empty ciphertext. The first byte must equal the
        // marker that the protect path writes.
        if (encryptedData.Length < 61 || encryptedData[0] != 0x01)
            throw new CryptographicException("Invalid encrypted master key format");

        var salt = new byte[32];
        var nonce = new byte[12];
        var tag = new byte[16];
        var ciphertext = new byte[encryptedData.Length - 61];

        Buffer.BlockCopy(encryptedData, 1, salt, 0, 32);
        Buffer.BlockCopy(encryptedData, 33, nonce, 0, 12);
        Buffer.BlockCopy(encryptedData, 45, tag, 0, 16);
        Buffer.BlockCopy(encryptedData, 61, ciphertext, 0, ciphertext.Length);

        var passwordBytes = GetMachineEntropy();
        var derivedKey = Rfc2898DeriveBytes.Pbkdf2(
            passwordBytes,
            salt,
            iterations: 600000,
            hashAlgorithm: HashAlgorithmName.SHA256,
            outputLength: 32);

        try
        {
            using var aesGcm = new AesGcm(derivedKey, 16);
            var plaintext = new byte[ciphertext.Length];

            // Decrypt checks the tag. If the salt, data or machine entropy differ, it throws a
            // CryptographicException-derived error instead of returning wrong bytes.
            aesGcm.Decrypt(nonce, ciphertext, tag, plaintext);
            return plaintext;
        }
        finally
        {
            CryptographicOperations.ZeroMemory(derivedKey);
        }
    }
    
    /// <summary>
    /// Hashes the machine name, user name, OS version string and profile path with SHA-256. If any
    /// of these changes, the derived key changes, the master key can no longer be unwrapped, and so
    /// every stored node key becomes unreadable.
    /// </summary>
    private byte[] GetMachineEntropy()
    {
        using var sha256 = SHA256.Create();
        var machineIdBytes = new System.Collections.Generic.List<byte>();
        
        var machineName = Environment.MachineName;
        machineIdBytes.AddRange(System.Text.Encoding.UTF8.GetBytes(machineName ?? "unknown"));
        machineIdBytes.AddRange(System.Text.Encoding.UTF8.GetBytes(Environment.UserName ?? "unknown"));
        var osVersion = Environment.OSVersion?.ToString() ?? "unknown";
        machineIdBytes.AddRange(System.Text.Encoding.UTF8.GetBytes(osVersion));
        
        var userProfile = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
        if (!string.IsNullOrEmpty(userProfile))
        {
            machineIdBytes.AddRange(System.Text.Encoding.UTF8.GetBytes(userProfile));
        }
        
        return sha256.ComputeHash(machineIdBytes.ToArray());
    }

    private byte[] EncryptWithAesGcm(byte[] plaintext, byte[] key)
    {
        using var aesGcm = new AesGcm(key, 16);
        
        var nonce = new byte[12];
        RandomNumberGenerator.Fill(nonce);
        
        var ciphertext = new byte[plaintext.Length];
        var tag = new byte[16];
        
        aesGcm.Encrypt(nonce, plaintext, ciphertext, tag);
        
        // The node key file layout is 12-byte nonce, 16-byte tag and ciphertext. So a 32-byte
        // private key is stored as 60 bytes.
        var result = new byte[12 + 16 + ciphertext.Length];
        Buffer.BlockCopy(nonce, 0, result, 0, 12);
        Buffer.BlockCopy(tag, 0, result, 12, 16);
        Buffer.BlockCopy(ciphertext, 0, result, 28, ciphertext.Length);
        
        return result;
    }

    private byte[] DecryptWithAesGcm(byte[] encryptedData, byte[] key)
    {
        using var aesGcm = new AesGcm(key, 16);
        
        var nonce = new byte[12];
        var tag = new byte[16];
        // Expects at least 28 bytes. A shorter file throws while sizing the buffer, and
        // RetrievePrivateKeyAsync turns that into null.
        var ciphertext = new byte[encryptedData.Length - 28];
        
        Buffer.BlockCopy(encryptedData, 0, nonce, 0, 12);
        Buffer.BlockCopy(encryptedData, 12, tag, 0, 16);
        Buffer.BlockCopy(encryptedData, 28, ciphertext, 0, ciphertext.Length);
        
        var plaintext = new byte[ciphertext.Length];
        
        aesGcm.Decrypt(nonce, ciphertext, tag, plaintext);
        
        return plaintext;
    }
    
    private async Task SecureDeleteAsync(string filePath, CancellationToken cancellationToken)
    {
        var fileInfo = new FileInfo(filePath);
        var fileLength = fileInfo.Length;

        const int passes = 3;
        // Makes three passes of fresh random bytes, each the file's original length. Each pass
        // reopens the file at offset 0, so it overwrites the same bytes in place.
        for (int pass = 0; pass < passes; pass++)
        {
            using var stream = File.OpenWrite(filePath);
            var randomData = new byte[fileLength];
            RandomNumberGenerator.Fill(randomData);
            await stream.WriteAsync(randomData, cancellationToken);
            await stream.FlushAsync(cancellationToken);
        }

        File.Delete(filePath);
    }

    private void ProtectFile(string filePath)
    {
        try
        {
            // On Windows, inheritance is switched off and inherited rules are dropped, leaving
            // only full control for the current user. On Linux and macOS, the mode becomes 0600.
            File.SetAttributes(filePath, FileAttributes.Hidden);
            
            if (OperatingSystem.IsWindows())
            {
                var fileInfo = new FileInfo(filePath);
                var accessControl = fileInfo.GetAccessControl();
                
                accessControl.SetAccessRuleProtection(isProtected: true, preserveInheritance: false);

                var currentUser = System.Security.Principal.WindowsIdentity.GetCurrent();
                var rule = new System.Security.AccessControl.FileSystemAccessRule(
                    currentUser.Name,
                    System.Security.AccessControl.FileSystemRights.FullControl,
                    System.Security.AccessControl.AccessControlType.Allow);

                accessControl.AddAccessRule(rule);
                fileInfo.SetAccessControl(accessControl);
            }
            else if (OperatingSystem.IsMacOS() || OperatingSystem.IsLinux())
            {
                File.SetUnixFileMode(filePath, UnixFileMode.UserRead | UnixFileMode.UserWrite);
            }
        }
        catch (Exception ex)
        {
            // A failure here is only logged. The file stays on disk with whatever permissions it
            // already had.
            Log.Warning(ex, "Failed to set file protection for {FilePath}", filePath);
        }
    }

    public void Dispose()
    {
        // Repeated calls do nothing. The first call zeroes the master key bytes held in memory.
        if (_disposed) return;

        if (_masterKey != null)
        {
            CryptographicOperations.ZeroMemory(_masterKey);
        }

        _disposed = true;
    }
}
