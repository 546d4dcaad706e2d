/*
 * Reads and writes the version, header and verifier records that describe RC4 encryption. The
 * plain header carries three 16-byte arrays, and a second header variant names an algorithm, hash,
 * key size and provider. RC4EncryptionHeaderBase fixes the shared order, major version then minor
 * version, and hands the rest to ReadCore or WriteCore in the subclass. The second variant can
 * also report whether its settings form a supported combination, and
 * RC4CryptoAPIEncryptionVerifier handles a fixed-layout salt, verifier and hash record.
 */
using System;
using System.IO;
using System.Text;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Import.Doc {
	#region RC4EncryptionHeaderBase
	public abstract class RC4EncryptionHeaderBase {
		public abstract int GetSize();
		protected abstract void ReadCore(BinaryReader reader);
		protected abstract void WriteCore(BinaryWriter writer);
		public short VersionMinor { get; protected set; }
		public short VersionMajor { get; protected set; }
		/// <summary>
		/// Reads the two version shorts first, then lets the subclass consume its own fields from
		/// the same reader, so the reader must be positioned at the start of the record.
		/// </summary>
		public void Read(BinaryReader reader) {
			VersionMajor = reader.ReadInt16();
			VersionMinor = reader.ReadInt16();
			ReadCore(reader);
		}
		public void Write(BinaryWriter writer) {
			writer.Write(VersionMajor);
			writer.Write(VersionMinor);
			WriteCore(writer);
		}
	}
	#endregion
	#region RC4EncryptionHeader
	/// <summary>
	/// Plain variant: versions default to 1.1, and the body is salt, encrypted verifier and
	/// verifier hash, 16 bytes each.
	/// </summary>
	public class RC4EncryptionHeader : RC4EncryptionHeaderBase {
		byte[] salt;
		byte[] encryptedVerifier;
		byte[] encryptedVerifierHash;
		public RC4EncryptionHeader() {
			VersionMinor = 1;
			VersionMajor = 1;
		}
		/// <summary>
		/// The setters reject null and any length other than 16, keeping WriteCore's output at the
		/// size GetSize reports.
		/// </summary>
		public byte[] Salt { 
			get { 
				return salt; 
			} 
			set { 
				Guard.ArgumentNotNull(value, "Salt value");
				if (value.Length != 16)
					throw new ArgumentException("Invalid Salt value length");
				salt = value; 
			} 
		}
		public byte[] EncryptedVerifier { 
			get { 
				return encryptedVerifier; 
			} 
			set { 
				Guard.ArgumentNotNull(value, "EncryptedVerifier value");
				if (value.Length != 16)
					throw new ArgumentException("Invalid EncryptedVerifier value length");
				encryptedVerifier = value; 
			} 
		}
		public byte[] EncryptedVerifierHash { 
			get { 
				return encryptedVerifierHash; 
			} 
			set {
				Guard.ArgumentNotNull(value, "EncryptedVerifierHash value");
				if (value.Length != 16)
					throw new ArgumentException("Invalid EncryptedVerifierHash value length");
				encryptedVerifierHash = value; 
			} 
		}
		/// <summary>
		/// Reads without the setters' length checks; near the end of the stream ReadBytes can
		/// return fewer than 16 bytes.
		/// </summary>
		protected override void ReadCore(BinaryReader reader) {
			salt = reader.ReadBytes(16);
			encryptedVerifier = reader.ReadBytes(16);
			encryptedVerifierHash = reader.ReadBytes(16);
		}
		/// <summary>
		/// Writes the arrays as stored, with no length prefix, so they must be set by ReadCore or
		/// the setters before Write.
		/// </summary>
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(salt);
			writer.Write(encryptedVerifier);
			writer.Write(encryptedVerifierHash);
		}
		/// <summary>
		/// Two version shorts (4 bytes) plus three 16-byte arrays: 4 + 48 = 52.
		/// </summary>
		public override int GetSize() {
			return 52;
		}
	}
	#endregion
	#region RC4CryptoAPIEncryptionHeader
	/// <summary>
	/// Header variant with an algorithm description; the constructor sets version 4.2.
	/// </summary>
	public class RC4CryptoAPIEncryptionHeader : RC4EncryptionHeaderBase {
		const int IdRC4 = 0x6801;
		const int IdSHA1 = 0x8004;
		const int AnyProviderType = 0;
		const int RC4ProviderType = 1;
		public const int DefaultKeySize = 128;
		const string DefaultCSPName = "Microsoft Enhanced Cryptographic Provider v1.0";
		/// <summary>
		/// The default settings give flags 0x0C (CryptoAPI 0x4 plus DocumentPropertiesEncrypted
		/// 0x8) and satisfy IsSupported.
		/// </summary>
		public static RC4CryptoAPIEncryptionHeader CreateDefaultHeader() {
			RC4CryptoAPIEncryptionHeader header = new RC4CryptoAPIEncryptionHeader();
			header.AES = false;
			header.CryptoAPI = true;
			header.DocumentPropertiesEncrypted = true;
			header.ExternalEncryption = false;
			header.AlgorithmId = IdRC4;
			header.AlgorithmIdHash = IdSHA1;
			header.KeySize = DefaultKeySize;
			header.ProviderType = RC4ProviderType;
			header.CSPName = DefaultCSPName;
			return header;
		}
		public RC4CryptoAPIEncryptionHeader() {
			VersionMajor = 4;
			VersionMinor = 2;
		}
		public bool CryptoAPI { get; set; }
		public bool DocumentPropertiesEncrypted { get; set; }
		public bool ExternalEncryption { get; set; }
		public bool AES { get; set; }
		public int AlgorithmId { get; set; }
		public int AlgorithmIdHash { get; set; }
		public int KeySize { get; set; }
		public int ProviderType { get; set; }
		public string CSPName { get; set; }
		/// <summary>
		/// After the versions come a discarded Int32 and the header size. Then come eight Int32
		/// fields (flags, extra size, algorithm, hash, key size, provider and two skipped values),
		/// followed by the provider name as null-terminated UTF-16.
		/// </summary>
		protected override void ReadCore(BinaryReader reader) {
			reader.ReadInt32(); 
			int sizeHeader = reader.ReadInt32();
			var flags = reader.ReadInt32();
			CryptoAPI = Convert.ToBoolean(flags & 0x4);
			DocumentPropertiesEncrypted = Convert.ToBoolean(flags & 0x8);
			ExternalEncryption = Convert.ToBoolean(flags & 0x10);
			AES = Convert.ToBoolean(flags & 0x20);
			int sizeExtra = reader.ReadInt32();
			// Any nonzero extra-data size aborts reading with an exception.
			if (sizeExtra != 0)
				throw new Exception("Invalid Doc file : RC4CryptoAPIEncryptionHeader.ReadCore: sizeExtra != 0");
			AlgorithmId = reader.ReadInt32();
			AlgorithmIdHash = reader.ReadInt32();
			KeySize = reader.ReadInt32();
			ProviderType = reader.ReadInt32();
			reader.ReadInt32(); 
			reader.ReadInt32(); 
			// The header size counts the eight Int32 fields (32 bytes) plus the name, so the
			// remainder is the name: a header size of 42 leaves 10 bytes, four characters and a
			// two-byte terminator, which is cut off when decoding.
			int nameSize = sizeHeader - 8 * 4; 
			if (nameSize > 0) {
				byte[] bytesName = reader.ReadBytes(nameSize);
				var name = Encoding.Unicode.GetString(bytesName, 0, bytesName.Length - 2);
				CSPName = name;
			}
		}
		protected override void WriteCore(BinaryWriter writer) {
			int flags = 0;
			if (CryptoAPI)
				flags |= 0x4;
			if (DocumentPropertiesEncrypted)
				flags |= 0x8;
			if (ExternalEncryption)
				flags |= 0x10;
			if (AES)
				flags |= 0x20;
			// The first Int32 also carries the flags value; ReadCore discards that slot and takes
			// the flags from the copy inside the header.
			writer.Write(flags);
			writer.Write(GetHeaderSize());
			writer.Write(flags);
			writer.Write(0);
			writer.Write(AlgorithmId);
			writer.Write(AlgorithmIdHash);
			writer.Write(KeySize);
			writer.Write(ProviderType);
			writer.Write(0);
			writer.Write(0);
			// An empty or null name writes no bytes, which agrees with GetHeaderSize returning 32
			// in that case.
			if (!string.IsNullOrEmpty(CSPName)) {
				byte[] bufferName = Encoding.Unicode.GetBytes(CSPName + '\0');
				writer.Write(bufferName);
			}
		}
		/// <summary>
		/// 4 bytes of versions, plus the header body from GetHeaderSize, plus 8 bytes for the two
		/// Int32 values before it; a 4-character name gives 4 + 42 + 8 = 54.
		/// </summary>
		public override int GetSize() {
			return 4 + GetHeaderSize() + 8;
		}
		int GetHeaderSize() {
			if (string.IsNullOrEmpty(CSPName))
				return 8 * 4;
			// Each character and the terminator take 2 bytes in UTF-16, so a 4-character name
			// gives 32 + 5 * 2 = 42.
			return 8 * 4 + (CSPName.Length + 1) * 2; 
		}
		/// <summary>
		/// A stored key size of 0 is treated as 40 bits; any other value, such as 128, is returned
		/// unchanged.
		/// </summary>
		public int GetActualKeySize() {
			return KeySize == 0 ? 40 : KeySize;
		}
		public bool IsSupported() {
			return CryptoAPI && !ExternalEncryption && !AES && AlgorithmId == IdRC4 && AlgorithmIdHash == IdSHA1 && (ProviderType == RC4ProviderType || ProviderType == AnyProviderType);
		}
	}
	#endregion
	#region RC4CryptoAPIEncryptionVerifier
	/// <summary>
	/// Fixed-layout record: salt size, 16-byte salt, 16-byte encrypted verifier, hash size, then a
	/// 20-byte encrypted hash.
	/// </summary>
	public class RC4CryptoAPIEncryptionVerifier {
		const int bytesLength = 16;
		const int hashLength = 20;
		byte[] salt;
		byte[] encryptedVerifier;
		byte[] encryptedVerifierHash;
		public byte[] Salt { 
			get { 
				return salt; 
			} 
			set { 
				Guard.ArgumentNotNull(value, "Salt value");
				if (value.Length != bytesLength)
					throw new ArgumentException("Invalid Salt value length");
				salt = value; 
			} 
		}
		public byte[] EncryptedVerifier { 
			get { 
				return encryptedVerifier; 
			} 
			set { 
				Guard.ArgumentNotNull(value, "EncryptedVerifier value");
				if (value.Length != bytesLength)
					throw new ArgumentException("Invalid EncryptedVerifier value length");
				encryptedVerifier = value; 
			} 
		}
		public byte[] EncryptedVerifierHash { 
			get { 
				return encryptedVerifierHash; 
			} 
			set {
				Guard.ArgumentNotNull(value, "EncryptedVerifierHash value");
				if (value.Length != hashLength)
					throw new ArgumentException("Invalid EncryptedVerifierHash value length");
				encryptedVerifierHash = value; 
			} 
		}
		public int VerifierHashSize { get; set; }
		/// <summary>
		/// The salt size is checked only by a debug assertion, and 16 bytes are read whatever it
		/// says; likewise VerifierHashSize is stored, but the hash read is always 20 bytes.
		/// </summary>
		public void Read(BinaryReader reader) {
			int saltSize = reader.ReadInt32();
			System.Diagnostics.Debug.Assert(saltSize == bytesLength);
			salt = reader.ReadBytes(bytesLength);
			encryptedVerifier = reader.ReadBytes(bytesLength);
			VerifierHashSize = reader.ReadInt32();
			encryptedVerifierHash = reader.ReadBytes(hashLength);
		}
		/// <summary>
		/// Writes 16 as the salt size regardless of the salt array, and VerifierHashSize as stored.
		/// </summary>
		public void Write(BinaryWriter writer) {
			writer.Write(bytesLength);
			writer.Write(salt);
			writer.Write(encryptedVerifier);
			writer.Write(VerifierHashSize);
			writer.Write(encryptedVerifierHash);
		}
		/// <summary>
		/// 4 + 16 + 16 + 4 + 20 = 60 bytes.
		/// </summary>
		public int GetSize() {
			return 4 + bytesLength + bytesLength + 4 + hashLength;
		}
	}
	#endregion
}
