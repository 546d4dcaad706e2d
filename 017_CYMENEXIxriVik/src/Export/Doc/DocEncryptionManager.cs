/*
 * Writes one of two RC4-based password encryption headers, each with a fresh random salt and
 * verifier, and keeps the resulting key generator and cipher for DocRC4Encryptor.
 * WriteEncryptionHeader must run before CreateRC4Encryptor or RC4HeaderSize are used, because
 * keygen and cipher stay null and the size stays zero until a header is written. ShouldEncrypt
 * only reports whether a non-empty password is set.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using CYMENEX.Office.Crypto;
using CYMENEX.Utils.Crypt;
using CYMENEX.IxriVik.Import.Doc;
namespace CYMENEX.IxriVik.Export.Doc {
	public class DocEncryptionManager {
		readonly EncryptionOptions encryptionOptions;
		/// <summary>
		/// Set only by the header writers: 52 for the plain RC4 header, or the combined size of the
		/// header and verifier for CryptoAPI.
		/// </summary>
		int rc4HeaderSize;
		IKeyGen keygen = null;
		ARC4Cipher cipher = null;
		public DocEncryptionManager(EncryptionOptions encryptionOptions) {
			this.encryptionOptions = encryptionOptions;
		}
		public int RC4HeaderSize { get { return rc4HeaderSize; } }
		public bool ShouldEncrypt { get { return !String.IsNullOrEmpty(encryptionOptions.Password); } }
		public DocRC4Encryptor CreateRC4Encryptor(Stream stream, int offset) {
			return new DocRC4Encryptor(this.keygen, this.cipher, stream, offset);
		}
		public void WriteEncryptionHeader(BinaryWriter writer) {
			// Only the Compatible type selects the plain RC4 header; every other type falls
			// through to the CryptoAPI variant.
			if (encryptionOptions.Type == ModelEncryptionType.Compatible)
				WriteRC4EncryptionHeader(writer);
			else
				WriteRC4CryptoAPIEncryptionHeader(writer);
		}
		void WriteRC4EncryptionHeader(BinaryWriter writer) {
			RC4EncryptionHeader header = new RC4EncryptionHeader();
			byte[] salt = new byte[16];
			byte[] verifier = new byte[16];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) {
				rng.GetBytes(salt);
				rng.GetBytes(verifier);
			}
			// The verifier is hashed before encryption. The verifier and then its hash are both
			// encrypted with the same cipher, which is keyed for block 0.
			byte[] verifierHash = MD5Hash.ComputeHash(verifier);
			keygen = new ARC4KeyGen(encryptionOptions.Password, salt);
			cipher = new ARC4Cipher(keygen.DeriveKey(0));
			header.Salt = salt;
			header.EncryptedVerifier = this.cipher.Encrypt(verifier);
			header.EncryptedVerifierHash = this.cipher.Encrypt(verifierHash);
			header.Write(writer);
			// This is a fixed count, unlike the CryptoAPI path, which asks both header parts for
			// their sizes.
			rc4HeaderSize = 52;
		}
		void WriteRC4CryptoAPIEncryptionHeader(BinaryWriter writer) {
			RC4CryptoAPIEncryptionHeader header = RC4CryptoAPIEncryptionHeader.CreateDefaultHeader();
			string password = encryptionOptions.Password;
			byte[] salt = new byte[16];
			byte[] verifier = new byte[16];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) {
				rng.GetBytes(salt);
				rng.GetBytes(verifier);
			}
			RC4CryptoAPIEncryptionVerifier verifierHeader = new RC4CryptoAPIEncryptionVerifier();
			using (SHA1 sha1 = SHA1.Create()) {
				byte[] verifierHash = sha1.ComputeHash(verifier);
				// The key length comes from the default header, so the key generator and the
				// written header agree on key size.
				keygen = new RC4CryptoApiKeyGen(password, salt, header.KeySize);
				cipher = new ARC4Cipher(keygen.DeriveKey(0));
				verifierHeader.Salt = salt;
				verifierHeader.EncryptedVerifier = this.cipher.Encrypt(verifier);
				verifierHeader.EncryptedVerifierHash = this.cipher.Encrypt(verifierHash);
				// 20 is the length of a SHA-1 digest, which is the hash computed above.
				verifierHeader.VerifierHashSize = 20;
			}
			header.Write(writer);
			verifierHeader.Write(writer);
			rc4HeaderSize = header.GetSize() + verifierHeader.GetSize();
		}
	}
}
