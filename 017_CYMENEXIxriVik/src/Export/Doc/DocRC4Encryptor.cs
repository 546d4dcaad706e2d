/*
 * Encrypts a stream in place, byte by byte, from a given offset to its end, with an RC4 cipher
 * that is rekeyed every 512 bytes. The keystream is counted from the start of the stream. For that
 * reason the bytes before the offset are first run through Encrypt(0), so the cipher state and
 * block counter line up with the offset before real data is changed.
 */
using System.IO;
using CYMENEX.Utils.Crypt;
namespace CYMENEX.IxriVik.Export.Doc {
	public class DocRC4Encryptor {
		const int blockSize = 512;
		readonly IKeyGen keygen;
		readonly ARC4Cipher cipher;
		readonly Stream stream;
		readonly int offset;
		public DocRC4Encryptor(IKeyGen keygen, ARC4Cipher cipher, Stream stream, int offset) {
			this.keygen = keygen;
			this.cipher = cipher;
			this.stream = stream;
			this.offset = offset;
			this.cipher.UpdateKey(this.keygen.DeriveKey(0));
			this.cipher.Reset(0);
		}
		int blockCount;
		int bytesCount;
		public void Execute() {
			stream.Position = offset;
			SeekKeyStream(offset);
			long length = stream.Length;
			while (stream.Position < length) {
				byte input = (byte)stream.ReadByte();
				// Steps back one byte so the encrypted value overwrites the byte that was just
				// read.
				stream.Seek(-1, SeekOrigin.Current);
				stream.WriteByte(Encrypt(input));
			}
		}
		byte Encrypt(byte input) {
			byte result = cipher.Encrypt(input);
			bytesCount++;
			// Example: with offset 1000, SeekKeyStream uses 1000 bytes, rekeys once at 512 to
			// block 1, and leaves bytesCount at 488.
			if (bytesCount == blockSize) {
				bytesCount = 0;
				blockCount++;
				cipher.UpdateKey(keygen.DeriveKey(blockCount));
			}
			return result;
		}
		void SeekKeyStream(int offset) {
			for (int i = 0; i < offset; i++)
				Encrypt(0);
		}
	}
}
