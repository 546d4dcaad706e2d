namespace CYMENEX.Compression.Internal
{
    using System.IO;
    using System.IO.Compression;
    using CYMENEX.Office.Crypto;
    using CYMENEX.Utils.Zip;
    using CYMENEX.Utils.Zip.Internal;

    /// <summary>
    /// Strategy for decompressing streams encrypted with PKZIP.
    /// Can't be used for decompressing regular zip streams.
    /// <seealso href="https://support.pkware.com/display/PKZIP/APPNOTE"/>
    /// </summary>
    public class PkZipEncryptionDecompressionStrategy : IDecompressionStrategy
    {
        private readonly byte checkByte;
        private readonly CompressionMethod compressionMethod;
        private readonly EncryptionPassword password =
            new EncryptionPassword();

        /// <summary>
        /// Initializes a new instance of the <see cref="PkZipEncryptionDecompressionStrategy"/> class.
        /// </summary>
        /// <param name="password">The password to use for decompression.</param>
        /// <param name="checkByte">The check byte.</param>
        /// <param name="compressionMethod">The decompression method.</param>
        public PkZipEncryptionDecompressionStrategy(string password, byte checkByte, CompressionMethod compressionMethod)
        {
            this.password.Password = password;
            this.checkByte = checkByte;
            this.compressionMethod = compressionMethod;
        }

        /// <summary>
        /// Decompress using the specified stream.
        /// </summary>
        /// <param name="stream">The compressed stream.</param>
        /// <returns>Decompressed stream.</returns>
        public Stream Decompress(Stream stream)
        {
            // An empty password is rejected before any decryption is tried.
            if (this.password.IsEmpty)
                ZipExceptions.ThrowWrongPasswordException(string.Empty);
            // decrypt the stream
            Stream result = new PkZipCryptoReadOnlyStream(StreamProxy.Create(stream), this.password.Password, this.checkByte);
            // The crypto stream reports that it cannot be read when the password does not match
            // the check byte, and this is turned into a wrong-password exception that carries the
            // password.
            if (!result.CanRead)
                ZipExceptions.ThrowWrongPasswordException(this.password.Password);
            // the rest of this method is all about decompressing the stream
            if (this.compressionMethod == CompressionMethod.Deflate)
            {
                // The third argument leaves the decrypting stream open when the deflate stream is
                // disposed.
                var deflateStream = new DeflateStream(result, CompressionMode.Decompress, true);
                return deflateStream;
            }
            // Only Deflate gets an inflate step; any other method returns the decrypted bytes as
            // they are, with no further decompression.
            return result;
        }
    }
}
