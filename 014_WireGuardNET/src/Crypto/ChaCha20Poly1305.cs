/*
 * Builds the ChaCha20-Poly1305 AEAD on BouncyCastle primitives. One engine is keyed per call: its
 * first 64 keystream bytes supply the Poly1305 key, and the keystream that follows encrypts or
 * decrypts the payload. The MAC covers the associated data, then the ciphertext, each zero-padded
 * to 16 bytes, then both lengths. Engines and scratch buffers are thread-static, so concurrent
 * callers on different threads do not share state.
 */
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Macs;
using Org.BouncyCastle.Crypto.Parameters;

namespace WireGuard.NET.Crypto;

/// <summary>
/// ChaCha20-Poly1305 AEAD 实现
///
/// 每次加解密只初始化一次 ChaCha20 引擎：block 0 的 keystream 前 32 字节作为
/// Poly1305 one-time key，之后从 block 1 起的连续 keystream 用于加密/解密数据。
/// </summary>
public static class ChaCha20Poly1305
{
    // 线程静态缓存：BouncyCastle 对象 + 缓冲区
    [ThreadStatic] private static byte[]? _tsFirstBlock;
    /// <summary>
    /// Each thread lazily creates its own copy of these objects, which are then overwritten on
    /// every call on that thread.
    /// </summary>
    [ThreadStatic] private static byte[]? _tsLenBytes;
    [ThreadStatic] private static byte[]? _tsPolyKey;
    [ThreadStatic] private static byte[]? _tsTag;
    [ThreadStatic] private static ChaCha7539Engine? _tsCipher;
    [ThreadStatic] private static Poly1305? _tsMac;

    private static byte[] GetFirstBlock() => _tsFirstBlock ??= new byte[64];
    private static byte[] GetLenBytes() => _tsLenBytes ??= new byte[16];
    private static byte[] GetPolyKey() => _tsPolyKey ??= new byte[32];
    private static byte[] GetTag() => _tsTag ??= new byte[16];
    private static ChaCha7539Engine GetCipher() => _tsCipher ??= new ChaCha7539Engine();
    private static Poly1305 GetMac() => _tsMac ??= new Poly1305();

    /// <summary>
    /// 加密：返回 ciphertext + 16-byte Poly1305 tag
    /// </summary>
    public static byte[] Encrypt(byte[] key, byte[] nonce, byte[] plaintext, byte[] associatedData)
    {
        if (key.Length != 32) throw new ArgumentException("Key must be 32 bytes", nameof(key));
        if (nonce.Length != 12) throw new ArgumentException("Nonce must be 12 bytes", nameof(nonce));

        var cipher = GetCipher();
        var keyParam = new KeyParameter(key);
        var paramsWithIv = new ParametersWithIV(keyParam, nonce);
        // ChaCha7539Engine takes the 12-byte nonce with a block counter starting at 0, so the next
        // 64 bytes processed are block 0.
        cipher.Init(true, paramsWithIv);

        // 生成 block 0 的 keystream（64 bytes）
        byte[] allKeystream = GetFirstBlock();
        // Encrypting zeros yields the raw keystream. Clearing matters because the buffer still
        // holds the previous call's keystream.
        Array.Clear(allKeystream, 0, 64);  // 确保缓冲区干净
        // Consuming exactly 64 bytes advances the engine to block 1, so the payload is never
        // encrypted with the bytes used for the MAC key.
        cipher.ProcessBytes(allKeystream, 0, allKeystream.Length, allKeystream, 0);

        // 取 block 0 的前 32 字节作 Poly1305 one-time key
        byte[] polyKey = GetPolyKey();
        Buffer.BlockCopy(allKeystream, 0, polyKey, 0, 32);

        // 加密明文（继续使用 block 1 起的 keystream）
        byte[] ciphertext = new byte[plaintext.Length];
        cipher.ProcessBytes(plaintext, 0, plaintext.Length, ciphertext, 0);

        // Poly1305 认证
        var mac = GetMac();
        mac.Init(new KeyParameter(polyKey, 0, 32));
        mac.Reset();

        long aadLen = associatedData.Length;
        long ciphertextLen = ciphertext.Length;

        mac.BlockUpdate(associatedData, 0, associatedData.Length);
        // Example: 20 bytes of associated data leave remainder 4, so 12 zero bytes are fed before
        // the ciphertext.
        WritePad(mac, aadLen);
        mac.BlockUpdate(ciphertext, 0, ciphertext.Length);
        WritePad(mac, ciphertextLen);

        var lenBytes = GetLenBytes();
        // The two lengths fill the 16-byte trailer as 64-bit values in host byte order: associated
        // data first, then ciphertext.
        BitConverter.TryWriteBytes(lenBytes.AsSpan(0, 8), aadLen);
        BitConverter.TryWriteBytes(lenBytes.AsSpan(8, 8), ciphertextLen);
        mac.BlockUpdate(lenBytes, 0, 16);

        byte[] tag = GetTag();
        mac.DoFinal(tag, 0);

        // 组合 ciphertext + tag
        var result = new byte[ciphertext.Length + 16];
        Buffer.BlockCopy(ciphertext, 0, result, 0, ciphertext.Length);
        // The tag buffer is reused per thread, so it is copied into the returned array before the
        // next call can overwrite it.
        Buffer.BlockCopy(tag, 0, result, ciphertext.Length, 16);
        return result;
    }

    /// <summary>
    /// 解密：输入 ciphertext + 16-byte tag，返回明文
    /// </summary>
    public static byte[] Decrypt(byte[] key, byte[] nonce, byte[] ciphertextWithTag, byte[] associatedData)
    {
        if (key.Length != 32) throw new ArgumentException("Key must be 32 bytes", nameof(key));
        if (nonce.Length != 12) throw new ArgumentException("Nonce must be 12 bytes", nameof(nonce));
        if (ciphertextWithTag.Length < 16)
            throw new ArgumentException("Ciphertext with tag must be at least 16 bytes", nameof(ciphertextWithTag));

        // The last 16 bytes are the tag; a 16-byte input decrypts to an empty plaintext.
        int ciphertextLen = ciphertextWithTag.Length - 16;

        var cipher = GetCipher();
        var keyParam = new KeyParameter(key);
        var paramsWithIv = new ParametersWithIV(keyParam, nonce);
        cipher.Init(true, paramsWithIv);

        // 生成 block 0 的 keystream（64 bytes）
        byte[] allKeystream = GetFirstBlock();
        Array.Clear(allKeystream, 0, 64);
        cipher.ProcessBytes(allKeystream, 0, allKeystream.Length, allKeystream, 0);

        // block 0 → Poly1305 one-time key（32 字节）
        byte[] polyKey = GetPolyKey();
        Buffer.BlockCopy(allKeystream, 0, polyKey, 0, 32);

        // 验证 tag
        var mac = GetMac();
        mac.Init(new KeyParameter(polyKey, 0, 32));
        mac.Reset();

        long aadLen = associatedData.Length;

        mac.BlockUpdate(associatedData, 0, associatedData.Length);
        WritePad(mac, aadLen);
        // The tag is checked over the ciphertext before any decryption, so forged input never
        // produces plaintext.
        mac.BlockUpdate(ciphertextWithTag, 0, ciphertextLen);
        WritePad(mac, ciphertextLen);

        var lenBytes = GetLenBytes();
        BitConverter.TryWriteBytes(lenBytes.AsSpan(0, 8), aadLen);
        BitConverter.TryWriteBytes(lenBytes.AsSpan(8, 8), (long)ciphertextLen);
        mac.BlockUpdate(lenBytes, 0, 16);

        byte[] calculatedTag = GetTag();
        mac.DoFinal(calculatedTag, 0);

        // 常时间比较 tag
        int tagOffset = ciphertextLen;
        bool tagValid = true;
        // All 16 bytes are compared without an early exit.
        for (int i = 0; i < 16; i++)
            if (calculatedTag[i] != ciphertextWithTag[tagOffset + i]) tagValid = false;

        if (!tagValid)
        {
            System.Security.Cryptography.CryptographicOperations.ZeroMemory(calculatedTag);
            throw new System.Security.Cryptography.CryptographicException("Authentication tag verification failed");
        }

        // 解密（继续使用 block 1 起的 keystream，加密/解密操作相同）
        var plaintext = new byte[ciphertextLen];
        cipher.ProcessBytes(ciphertextWithTag, 0, ciphertextLen, plaintext, 0);
        return plaintext;
    }

    private static readonly byte[] EmptyPad = Array.Empty<byte>();
    private static readonly byte[] Pad16 = new byte[16];

    private static void WritePad(Poly1305 mac, long len)
    {
        // Example: length 37 leaves remainder 5, so 11 padding bytes are fed; a multiple of 16
        // adds none.
        int remainder = (int)(len % 16);
        if (remainder > 0)
            mac.BlockUpdate(Pad16, 0, 16 - remainder);
    }
}
