using System;
using System.Security.Cryptography;
using System.Text;
using WireGuard.NET.Crypto;

namespace LorroNex.Client.Services.Derp;

/// <summary>
/// JSON payload carried by a DERP session AuthChallenge frame: the relay's
/// DERP server public key and a nonce.
/// </summary>
internal class DerpAuthChallengePayload
{
    /// <summary>
    /// Hashed as ASCII ahead of every proof; changing it changes every proof the client produces.
    /// </summary>
    public const string AuthDomainSeparator = "lorronex-derp-auth-v1";

    [System.Text.Json.Serialization.JsonPropertyName("serverKey")]
    public string ServerKey { get; set; } = string.Empty;

    [System.Text.Json.Serialization.JsonPropertyName("nonce")]
    public string Nonce { get; set; } = string.Empty;
}

/// <summary>
/// JSON payload carried by the client's AuthResponse frame. Contains the
/// base64-encoded HMAC proof derived from <see cref="DerpAuthCrypto.ComputeProof"/>.
/// </summary>
internal class DerpAuthResponsePayload
{
    [System.Text.Json.Serialization.JsonPropertyName("proof")]
    public string Proof { get; set; } = string.Empty;
}

/// <summary>
/// Computes the DERP session proof used to authenticate a client against a
/// DERP relay server.
///
/// The proof is <c>HMAC-SHA256(sharedSecret, domainSeparator + clientPublicKey +
/// nonceBytes)</c>, base64-encoded, where the shared secret is the X25519 result
/// of our node private key and the relay's DERP server public key.
/// </summary>
internal static class DerpAuthCrypto
{
    /// <summary>
    /// Returns <c>true</c> if the given 32-byte shared secret is all zeros,
    /// which indicates a small-subgroup public key (RFC 7748 receiver check).
    /// </summary>
    public static bool IsAllZero(ReadOnlySpan<byte> sharedSecret)
    {
        // ORs every byte with no early exit, so the run time does not depend on where a nonzero
        // byte sits. An empty span counts as all zero.
        byte acc = 0;
        foreach (var b in sharedSecret)
        {
            acc |= b;
        }
        return acc == 0;
    }

    /// <summary>
    /// Computes the base64-encoded HMAC-SHA256 proof for a DERP session AuthChallenge.
    /// </summary>
    /// <param name="nodePrivateKeyBase64">Our long-lived Curve25519 node private key.</param>
    /// <param name="nodePublicKeyBase64">Our long-lived Curve25519 node public key.</param>
    /// <param name="serverKeyBase64">The relay's DERP server public key.</param>
    /// <param name="nonceBase64">The relay-provided nonce (base64).</param>
    /// <returns>Base64-encoded proof, or <c>null</c> if key material is invalid or DH is degenerate.</returns>
    public static string? ComputeProof(
        string nodePrivateKeyBase64,
        string nodePublicKeyBase64,
        string serverKeyBase64,
        string nonceBase64)
    {
        byte[]? privateKeyBytes = null;
        try
        {
            privateKeyBytes = Convert.FromBase64String(nodePrivateKeyBase64);
            var serverPublicKeyBytes = Convert.FromBase64String(serverKeyBase64);
            var clientPublicKeyBytes = Convert.FromBase64String(nodePublicKeyBase64);
            var nonceBytes = Convert.FromBase64String(nonceBase64);

            // Each value must decode to exactly 32 bytes; any other length gives null rather than
            // an exception.
            if (privateKeyBytes.Length != 32 ||
                serverPublicKeyBytes.Length != 32 ||
                clientPublicKeyBytes.Length != 32 ||
                nonceBytes.Length != 32)
            {
                return null;
            }

            var sharedSecretFrom = X25519Crypto.ScalarMult(privateKeyBytes, serverPublicKeyBytes);
            if (IsAllZero(sharedSecretFrom))
            {
                return null;
            }

            using var hmac = new HMACSHA256(sharedSecretFrom);
            var info = Encoding.ASCII.GetBytes(DerpAuthChallengePayload.AuthDomainSeparator);
            // Fed in this order: separator, our public key, nonce; the same as one HMAC over their
            // concatenation. Reordering changes the proof.
            hmac.TransformBlock(info, 0, info.Length, null, 0);
            hmac.TransformBlock(clientPublicKeyBytes, 0, clientPublicKeyBytes.Length, null, 0);
            hmac.TransformFinalBlock(nonceBytes, 0, nonceBytes.Length);

            var proof = hmac.Hash!;
            // HMAC-SHA256 yields 32 bytes, so the proof is always 44 base64 characters.
            return Convert.ToBase64String(proof);
        }
        catch (FormatException)
        {
            // Invalid base64 in any argument gives null.
            return null;
        }
        catch (ArgumentException)
        {
            // A null input throws ArgumentNullException, an ArgumentException, and also gives
            // null.
            return null;
        }
        catch (CryptographicException)
        {
            return null;
        }
        finally
        {
            // The decoded private key copy is wiped on every exit, including the early null
            // returns.
            if (privateKeyBytes != null)
            {
                CryptographicOperations.ZeroMemory(privateKeyBytes);
            }
        }
    }
}
