/*
 * Workbook sharing settings made of a user name, a read-only recommendation flag and the inherited
 * credentials. The binary form is the user name as a length-prefixed UTF-16 string, then the flag,
 * then the base credential blocks, and Read follows the same order.
 */
using System;
using System.Text;
using System.IO;
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Model
{
	public class WorkbookSharingOptions : WorkbookCredentialsOptions, ICloneable<WorkbookSharingOptions>, ISupportsCopyFrom<WorkbookSharingOptions>
	{
		string userName = string.Empty;
		public string UserName { get { return userName; } set { userName = value; } }

		public WorkbookSharingOptions()
		{
		}
		public bool ReadonlyRecommended { get; set; }
		/// <summary>
		/// Empty only when the flag is off, the user name is null or empty, and the credentials
		/// report empty.
		/// </summary>
		public bool IsEmpty { get { return !ReadonlyRecommended && String.IsNullOrEmpty(UserName) && Credentials.IsEmpty; } }

		public WorkbookSharingOptions Clone()
		{
			WorkbookSharingOptions result = new WorkbookSharingOptions();
			result.CopyFrom(this);
			return result;
		}
		public void CopyFrom(WorkbookSharingOptions value)
		{
			this.UserName = value.UserName;
			this.ReadonlyRecommended = value.ReadonlyRecommended;
			this.Credentials = value.Credentials.Clone();
		}
		public override void Reset()
		{
			base.Reset();
			this.UserName = String.Empty;
			this.ReadonlyRecommended = false;
		}
		public override void Read(BinaryReader reader)
		{
			this.UserName = ReadUnicodeString(reader);
			this.ReadonlyRecommended = reader.ReadBoolean();
			base.Read(reader);
		}
		/// <summary>
		/// A negative length yields null, zero yields an empty string, and a positive length is a
		/// byte count decoded as UTF-16.
		/// </summary>
		string ReadUnicodeString(BinaryReader reader)
		{
			int length = reader.ReadInt32();
			if (length > 0)
			{
				byte[] bytes = reader.ReadBytes(length);
				return Encoding.Unicode.GetString(bytes);
			}
			else
				if (length < 0)
					return null;
				else
					return String.Empty;
		}
		void WriteUnicodeString(BinaryWriter writer, string text)
		{
			// Writes -1 for null, 0 for empty, and otherwise the UTF-16 byte count; for example,
			// "ab" writes 4 followed by four bytes.
			int length = text == null ? -1 : (String.IsNullOrEmpty(text) ? 0 : Encoding.Unicode.GetByteCount(text));
			writer.Write(length);
			if (length > 0)
				writer.Write(Encoding.Unicode.GetBytes(text));
		}
		public override void Write(BinaryWriter writer)
		{
			WriteUnicodeString(writer, this.UserName);
			writer.Write(this.ReadonlyRecommended);
			base.Write(writer);
		}
	}
}
