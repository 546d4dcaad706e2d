/*
 * Generates X25519 keys and computes the shared secret using BouncyCastle. GeneratePrivateKey
 * draws a fresh key from SecureRandom. GeneratePublicKey derives the matching 32-byte public key.
 * ScalarMult combines a private key with a peer's public key to produce the shared secret, and
 * rejects null or wrongly sized keys.
 */
using Org.BouncyCastle.Crypto.Agreement;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace WireGuard.NET.Crypto;

/// <summary>
/// X25519 密钥协商
/// </summary>
public static class X25519Crypto
{
    /// <summary>
    /// 生成X25519私钥（32字节）
    /// </summary>
    public static byte[] GeneratePrivateKey()
    {
        var secureRandom = new SecureRandom();
        var gen = new X25519KeyPairGenerator();
        gen.Init(new X25519KeyGenerationParameters(secureRandom));
        var keyPair = gen.GenerateKeyPair();

        var privateKey = (X25519PrivateKeyParameters)keyPair.Private;
        // KeySize sets the buffer length, which the 32-byte checks in the other methods assume.
        byte[] bytes = new byte[X25519PrivateKeyParameters.KeySize];
        privateKey.Encode(bytes, 0);
        return bytes;
    }

    /// <summary>
    /// 从私钥生成X25519公钥（32字节）
    /// </summary>
    public static byte[] GeneratePublicKey(byte[] privateKey)
    {
        if (privateKey == null)
            throw new ArgumentNullException(nameof(privateKey));
        if (privateKey.Length != 32)
            throw new ArgumentException("Private key must be 32 bytes", nameof(privateKey));

        var privParam = new X25519PrivateKeyParameters(privateKey, 0);
        var pubParam = privParam.GeneratePublicKey();

        byte[] bytes = new byte[X25519PublicKeyParameters.KeySize];
        pubParam.Encode(bytes, 0);
        return bytes;
    }

    /// <summary>
    /// X25519 标量乘法（密钥协商）
    /// </summary>
    public static byte[] ScalarMult(byte[] privateKey, byte[] publicKey)
    {
        if (privateKey == null)
            throw new ArgumentNullException(nameof(privateKey));
        if (publicKey == null)
            throw new ArgumentNullException(nameof(publicKey));
        if (privateKey.Length != 32)
            throw new ArgumentException("Private key must be 32 bytes", nameof(privateKey));
        if (publicKey.Length != 32)
            throw new ArgumentException("Public key must be 32 bytes", nameof(publicKey));

        // Apply clamping per RFC 7748
        var clampedKey = (byte[])privateKey.Clone();
        clampedKey[0] &= 248;
        clampedKey[31] &= 127;
        clampedKey[31] |= 64;

        var privParam = new X25519PrivateKeyParameters(clampedKey, 0);
        var pubParam = new X25519PublicKeyParameters(publicKey, 0);

        var agreement = new X25519Agreement();
        agreement.Init(privParam);

        // AgreementSize sets the secret length, so the caller receives the whole computed value.
        byte[] secret = new byte[agreement.AgreementSize];
        agreement.CalculateAgreement(pubParam, secret, 0);
        return secret;
    }
}
