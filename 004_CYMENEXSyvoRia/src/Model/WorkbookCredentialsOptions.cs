/*
 * Base for workbook options that carry protection credentials: password checks go to the
 * credentials, and Read and Write move them through a binary stream. Subclasses write their own
 * fields first and then call the base. A record therefore holds those fields followed by three
 * optional blocks (document password verifier, cryptographic hash info, revisions verifier), each
 * led by a boolean presence flag.
 */
using System.IO;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model
{


	public abstract class WorkbookCredentialsOptions : ISupportsBinaryReadWrite
	{
		ProtectionCredentials credentials = new ProtectionCredentials();

		public ProtectionCredentials Credentials { get { return credentials; } set { credentials = value; } }

		public virtual void Reset()
		{
			this.Credentials = new ProtectionCredentials();
		}
		public bool CheckPassword(string password)
		{
			return credentials.CheckPassword(password);
		}
		public virtual void Read(BinaryReader reader)
		{
			// Starts from fresh credentials, so any block whose flag is false leaves that
			// protection unregistered instead of keeping an earlier value.
			this.Credentials = new ProtectionCredentials();
			bool haveDocumentProtectionPasswordVerifier = reader.ReadBoolean();
			if (haveDocumentProtectionPasswordVerifier)
			{
				ushort passwordVerifier = reader.ReadUInt16();
				ProtectionByPasswordVerifier verifier = new ProtectionByPasswordVerifier(passwordVerifier);
				this.Credentials.RegisterPasswordVerifier(verifier);
			}
			bool cryptographicProtection = reader.ReadBoolean();
			if (cryptographicProtection)
			{
				// Lengths are read as Int32 before the bytes because Write emits the arrays
				// without a length prefix. The algorithm is stored as its Int32 value.
				int hashValueLength = reader.ReadInt32();
				byte[] hashValue = reader.ReadBytes(hashValueLength);
				int saltValueLength = reader.ReadInt32();
				byte[] saltValue = reader.ReadBytes(saltValueLength);
				int spinCount = reader.ReadInt32();
				HashAlgorithmType algorithmType = (HashAlgorithmType)reader.ReadInt32();
				CryptographicProtectionInfo info = new CryptographicProtectionInfo(hashValue, saltValue, spinCount, algorithmType);
				this.Credentials.RegisterCryptographicProtection(info);
			}
			bool haveWorkbookRevisionsPasswordVerifier = reader.ReadBoolean();
			if (haveWorkbookRevisionsPasswordVerifier)
			{
				ushort revisionsPasswordVerifier = reader.ReadUInt16();
				ProtectionByWorkbookRevisions verifier = new ProtectionByWorkbookRevisions(revisionsPasswordVerifier);
				this.Credentials.RegisterWorkbookRevisionsProtection(verifier);
			}
		}
		/// <summary>
		/// Must write fields in the order Read expects. For example, credentials holding only
		/// verifier 0x1234 write true, two verifier bytes, false and false: five bytes in total.
		/// </summary>
		public virtual void Write(BinaryWriter writer)
		{
			ProtectionByPasswordVerifier verifier = this.Credentials.PasswordVerifier;
			writer.Write(verifier != null);
			if (verifier != null)
				writer.Write(verifier.Value);
			CryptographicProtectionInfo info = this.Credentials.CryptographicProtection;
			writer.Write(info != null);
			if (info != null)
			{
				writer.Write(info.HashValue.Length);
				writer.Write(info.HashValue);
				writer.Write(info.SaltValue.Length);
				writer.Write(info.SaltValue);
				writer.Write(info.SpinCount);
				writer.Write((int)info.AlgorithmType);
			}
			ProtectionByWorkbookRevisions revisionVerifier = this.Credentials.RevisionProtection;
			writer.Write(revisionVerifier != null);
			if (revisionVerifier != null)
				writer.Write(revisionVerifier.Value);
		}
	}
}
