namespace CYMENEX.Compression.Internal
{
    using System.IO;
    using CYMENEX.Utils.Zip;
    using CYMENEX.Utils.Zip.Internal;

    /// <summary>
    /// Strategy for decompressing AES as specified in the AE-1 and AE-2 formats.
    /// </summary>
    public class AesDecompressionStrategy : IDecompressionStrategy
    {
        private readonly int keyBitCount;
        private readonly AesAlgorithmSettings aesSettings;
        private readonly AesVendorVersion vendorVersion;
        private readonly int crc32;

        /// <summary>
        /// Initializes a new instance of the <see cref="AesDecompressionStrategy"/> class.
        /// </summary>
        /// <param name="password">The password to use for decompression.</param>
        /// <param name="encryptionStrength">The key size to use in AES encryption.</param>
        /// <param name="compressionMethod">The underlying compression method.</param>
        /// <param name="vendorVersion">The AES vendor version.</param>
        /// <param name="crc32">The optional CRC32 checksum of the stream being encrypted/decrypted.</param>
        public AesDecompressionStrategy(
            string password, AesEncryptionStrength encryptionStrength, CompressionMethod compressionMethod, AesVendorVersion vendorVersion, int crc32)
        {
            this.keyBitCount = (int)encryptionStrength;
            // Only the AES key sizes of 128, 192 and 256 bits are expected, so the enum value is
            // taken directly as the key bit count.
            System.Diagnostics.Debug.Assert(this.keyBitCount == 128 || this.keyBitCount == 192 || this.keyBitCount == 256);
            this.aesSettings = new AesAlgorithmSettings(password, encryptionStrength, compressionMethod);
            this.vendorVersion = vendorVersion;
            // The checksum is passed along as given to the read-only stream, which receives it
            // together with the vendor version.
            this.crc32 = crc32;
        }

        /// <summary>
        /// Decompressions the specified stream.
        /// </summary>
        /// <param name="stream">The compressed stream.</param>
        /// <returns>The decompressed stream.</returns>
        public Stream Decompress(Stream stream)
        {
            // The returned stream wraps the caller's stream and does its decryption while reading,
            // so nothing is read here and the caller's stream has to stay open until the result is
            // consumed.
            var decompression = new AesDecompressionReadOnlyStream(stream, this.aesSettings, this.vendorVersion, this.crc32);
            return decompression;
        }
    }
}
