namespace WireGuard.NET.Protocol;

public static class WireGuardConstants
{
    // WG Cookie system constants
    public const int WG_KEY_LEN = 32;
    public const int WG_AEAD_NONCE_LEN = 12;
    public const int WG_AEAD_TAG_LEN = 16;
    public const int WG_COOKIE_MAC_LEN = 16;
    public const int WG_COOKIE_NONCE_LEN = 24;      // XChaCha20 nonce
    public const int WG_COOKIE_KEY_LEN = 32;
    public const int WG_COOKIE_LEN = 16;            // Cookie size

    // Noise protocol constants
    public const int NOISE_PUBLIC_KEY_LEN = 32;
    public const int NOISE_AUTHTAG_LEN = 16;
    public const int NOISE_TAI64N_LEN = 12;
    public const int NOISE_HASH_LEN = 32;

    // Message header field lengths
    public const int MESSAGE_HEADER_LEN = 4;
    public const int MESSAGE_TYPE_LEN = 4;
    public const int MESSAGE_INDEX_LEN = 4;
    public const int MESSAGE_COUNTER_LEN = 8;

    // Packet lengths
    public const int HANDSHAKE_INITIATION_LEN = 148;
    /// <summary>
    /// 92 = 4 type + 4 sender + 4 receiver + 32 ephemeral + 16 empty-payload tag + 16 mac1 + 16
    /// mac2. Likewise 148 = 4 + 4 + 32 + 48 + 28 + 16 + 16.
    /// </summary>
    public const int HANDSHAKE_RESPONSE_LEN = 92;
    // CookieReply = 64: 4 type + 4 index + 24 nonce + 32 encrypted
    public const int COOKIE_REPLY_LEN = 64;
    /// <summary>
    /// This is the header alone. Any payload also carries a 16-byte AEAD tag.
    /// </summary>
    public const int DATA_PACKET_MIN_LEN = 16; // 4 type + 4 index + 8 counter

    // Message types
    public const uint TYPE_INITIATION = 1;
    public const uint TYPE_RESPONSE   = 2;
    public const uint TYPE_COOKIE     = 3;
    public const uint TYPE_DATA       = 4;

    // Protocol timing constants
    public const int REKEY_AFTER_TIME = 180;             // 3 minutes
    /// <summary>
    /// 1152921504606846976 equals 2^60.
    /// </summary>
    public const ulong REKEY_AFTER_MESSAGES = 1152921504606846976UL;
    public const int REJECT_AFTER_TIME = 600;             // 10 minutes
    /// <summary>
    /// 18446744073709551600 equals 2^64 − 16.
    /// </summary>
    public const ulong REJECT_AFTER_MESSAGES = 18446744073709551600UL;
    public const int REKEY_ATTEMPT_TIME = 90;            // 1.5 minutes
    public const int KEEPALIVE_TIMEOUT = 10;             // seconds
    public const int COOKIE_SECRET_TIME = 120;           // seconds
    public const int MAX_HANDSHAKE_ATTEMPTS = 5;

    public const int HANDSHAKE_TIMEOUT_SECONDS = 5;

    // Noise handshake payload sizes
    public const int INITIATION_NOISE_PAYLOAD_LEN = 108;
    /// <summary>
    /// 48 = 32 ephemeral + 16 tag. The initiation's 108 = 32 ephemeral + 48 sealed static key + 28
    /// sealed timestamp.
    /// </summary>
    public const int RESPONSE_NOISE_PAYLOAD_LEN = 48;

    // Transport header lengths
    public const int INITIATION_HEADER_LEN = 8;   // 4 type + 4 index
    public const int RESPONSE_HEADER_LEN = 12;   // 4 type + 4 index + 4 index_receiver
}
