using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace WireGuard.NET.Crypto;

/// <summary>
/// XChaCha20-Poly1305 AEAD 实现
/// 使用 24 字节扩展 Nonce（HChaCha20 + ChaCha20-Poly1305）
///
/// - HChaCha20: 使用 uint[16] 表示状态并原地修改
/// - subNonce: 复用线程静态缓冲区，避免每次 Encrypt/Decrypt 都分配新 byte[12]
/// - 线程静态缓冲区初始化，与 ChaCha20Poly1305 一致（[ThreadStatic] 生命周期同线程）
/// </summary>
public static class XChaCha20Poly1305
{
    /// <summary>
    /// Reused per thread. HChaCha20 rewrites all 16 words before each use, so state from an earlier
    /// call never reaches the result.
    /// </summary>
    [ThreadStatic] private static uint[]? _tsInput;          // 16-word ChaCha state (HChaCha20)
    [ThreadStatic] private static byte[]? _tsSubNonce;        // 12-byte HChaCha20 output nonce

    /// <summary>
    /// 使用 XChaCha20-Poly1305 加密
    /// </summary>
    [SuppressMessage("Security", "CA5358:Review cipher mode usage with cryptography experts",
        Justification = "XChaCha20-Poly1305 uses ChaCha20 which doesn't use modes (it's a stream cipher). CA5358 targets AES modes like CBC, ECB.")]
    public static byte[] Encrypt(
        byte[] key,              // 32 字节
        byte[] nonce,            // 24 字节（扩展格式）
        byte[] plaintext,        // 明文
        byte[] associatedData)   // 关联数据（AAD）
    {
        // Only the caller's key needs checking. The derived subkey is always 32 bytes and the
        // derived nonce always 12 bytes.
        if (key.Length != 32)
            throw new ArgumentException("Key must be 32 bytes", nameof(key));

        if (nonce.Length != 24)
            throw new ArgumentException("Nonce must be 24 bytes for XChaCha20", nameof(nonce));

        // 步骤1: 使用 HChaCha20 派生子密钥和子Nonce
        var (derivedKey, derivedNonce) = HChaCha20DeriveSubKeyAndNonce(key, nonce);

        // 步骤2: 使用派生的子密钥和子Nonce进行 ChaCha20-Poly1305 加密
        return ChaCha20Poly1305.Encrypt(derivedKey, derivedNonce, plaintext, associatedData);
    }

    /// <summary>
    /// 使用 XChaCha20-Poly1305 解密
    /// </summary>
    [SuppressMessage("Security", "CA5358:Review cipher mode usage with cryptography experts",
        Justification = "XChaCha20-Poly1305 uses ChaCha20 which doesn't use modes (it's a stream cipher). CA5358 targets AES modes like CBC, ECB.")]
    public static byte[] Decrypt(
        byte[] key,              // 32 字节
        byte[] nonce,            // 24 字节（扩展格式）
        byte[] ciphertextWithTag, // 密文 + 16字节 Poly1305 认证标签
        byte[] associatedData)   // 关联数据（AAD）
    {
        if (key.Length != 32)
            throw new ArgumentException("Key must be 32 bytes", nameof(key));

        if (nonce.Length != 24)
            throw new ArgumentException("Nonce must be 24 bytes for XChaCha20", nameof(nonce));

        // 步骤1: 使用 HChaCha20 派生子密钥和子Nonce
        var (derivedKey, derivedNonce) = HChaCha20DeriveSubKeyAndNonce(key, nonce);

        // 步骤2: 使用派生的子密钥和子Nonce进行 ChaCha20-Poly1305 解密
        return ChaCha20Poly1305.Decrypt(derivedKey, derivedNonce, ciphertextWithTag, associatedData);
    }

    /// <summary>
    /// HChaCha20 派生子密钥和子Nonce（子Nonce 复用缓冲区）
    /// </summary>
    private static (byte[] subKey, byte[] subNonce) HChaCha20DeriveSubKeyAndNonce(
        byte[] key, byte[] nonce)
    {
        // 调用 HChaCha20 获取 32 字节输出
        byte[] hchachaOutput = HChaCha20(key, nonce);

        // 派生子密钥 = HChaCha20 输出（直接使用，无需复制）
        var subKey = hchachaOutput;

        // 派生子Nonce = 4 个零字节 + nonce 后 8 字节（复用线程静态缓冲区）
        var subNonce = _tsSubNonce ?? (_tsSubNonce = new byte[12]);
        // This array is shared per thread, and the next derivation on the thread overwrites it.
        // Encrypt and Decrypt pass it straight on before that can happen. Bytes 0–3 must be zero,
        // and the copy below fills bytes 4–11.
        subNonce.AsSpan().Clear();
        // Nonce bytes 16–23 become subNonce bytes 4–11. Bytes 0–15 were already consumed by
        // HChaCha20, so all 24 nonce bytes are used.
        Buffer.BlockCopy(nonce, 16, subNonce, 4, 8);

        return (subKey, subNonce);
    }

    /// <summary>
    /// HChaCha20 核心函数：将 32 字节密钥和 nonce 前 16 字节压缩为 32 字节输出
    ///
    /// 使用 uint[16] 直接表示状态，复用线程静态 input 数组并原地修改
    /// </summary>
    private static byte[] HChaCha20(byte[] key, byte[] nonce)
    {
        // 初始化 ChaCha state（复用线程静态数组，原地构建）
        var input = _tsInput ?? (_tsInput = new uint[16]);

        // 常量 (0x61707865, 0x3320646e, 0x79622d32, 0x6b206574)
        input[0] = 0x61707865;
        input[1] = 0x3320646e;
        input[2] = 0x79622d32;
        input[3] = 0x6b206574;

        // 密钥
        input[4]  = BitConverter.ToUInt32(key, 0);
        // Key and nonce words are read with BitConverter, in host byte order.
        input[5]  = BitConverter.ToUInt32(key, 4);
        input[6]  = BitConverter.ToUInt32(key, 8);
        input[7]  = BitConverter.ToUInt32(key, 12);
        input[8]  = BitConverter.ToUInt32(key, 16);
        input[9]  = BitConverter.ToUInt32(key, 20);
        input[10] = BitConverter.ToUInt32(key, 24);
        input[11] = BitConverter.ToUInt32(key, 28);

        // Nonce
        input[12] = BitConverter.ToUInt32(nonce, 0);
        // Only the first 16 nonce bytes enter the state. The last 8 go into the sub-nonce.
        input[13] = BitConverter.ToUInt32(nonce, 4);
        input[14] = BitConverter.ToUInt32(nonce, 8);
        input[15] = BitConverter.ToUInt32(nonce, 12);

        // 运行 20 轮（10 次双轮）
        for (int i = 0; i < 10; i++)
        {
            // 列轮
            QuarterRound(ref input[0], ref input[4], ref input[8], ref input[12]);
            // Each pass is a column round plus a diagonal round, so 10 passes give the 20 rounds.
            QuarterRound(ref input[1], ref input[5], ref input[9], ref input[13]);
            QuarterRound(ref input[2], ref input[6], ref input[10], ref input[14]);
            QuarterRound(ref input[3], ref input[7], ref input[11], ref input[15]);

            // 对角轮
            QuarterRound(ref input[0], ref input[5], ref input[10], ref input[15]);
            QuarterRound(ref input[1], ref input[6], ref input[11], ref input[12]);
            QuarterRound(ref input[2], ref input[7], ref input[8], ref input[13]);
            QuarterRound(ref input[3], ref input[4], ref input[9], ref input[14]);
        }

        // 输出 state 的第 0-3 和第 12-15 个字
        var output = new byte[32];
        // Unlike the ChaCha20 block function, the initial state is not added back. Words 0–3 and
        // 12–15 are emitted directly as the 32-byte subkey.
        Buffer.BlockCopy(BitConverter.GetBytes(input[0]), 0, output, 0, 4);
        Buffer.BlockCopy(BitConverter.GetBytes(input[1]), 0, output, 4, 4);
        Buffer.BlockCopy(BitConverter.GetBytes(input[2]), 0, output, 8, 4);
        Buffer.BlockCopy(BitConverter.GetBytes(input[3]), 0, output, 12, 4);
        Buffer.BlockCopy(BitConverter.GetBytes(input[12]), 0, output, 16, 4);
        Buffer.BlockCopy(BitConverter.GetBytes(input[13]), 0, output, 20, 4);
        Buffer.BlockCopy(BitConverter.GetBytes(input[14]), 0, output, 24, 4);
        Buffer.BlockCopy(BitConverter.GetBytes(input[15]), 0, output, 28, 4);

        return output;
    }

    /// <summary>
    /// ChaCha 四分之一轮
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void QuarterRound(ref uint a, ref uint b, ref uint c, ref uint d)
    {
        // Additions wrap modulo 2^32, since uint arithmetic is unchecked by default.
        a = a + b; d = d ^ a; d = RotateLeft(d, 16);
        c = c + d; b = b ^ c; b = RotateLeft(b, 12);
        a = a + b; d = d ^ a; d = RotateLeft(d, 8);
        c = c + d; b = b ^ c; b = RotateLeft(b, 7);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static uint RotateLeft(uint value, int count)
    {
        // Counts are only 7, 8, 12 or 16, so the right shift is between 16 and 25 bits and never a
        // full-width shift.
        return (value << count) | (value >> (32 - count));
    }
}
