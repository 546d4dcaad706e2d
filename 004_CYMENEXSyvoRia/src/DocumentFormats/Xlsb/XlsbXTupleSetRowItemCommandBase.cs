// ReSharper disable once CheckNamespace

#region using directives
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Import.Xlsb.Commands;
#endregion

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	/// <summary>
	/// Shared layout for tuple set header and row items: a skipped int, a flag byte, then an
	/// optional unique string and an optional name string.
	/// </summary>
	public abstract class XlsbXTupleSetRowItemCommandBase : XlsbCommandBase {
		readonly XLWideString unique = new XLWideString();
		readonly XLWideString name = new XLWideString();

		public string Unique { get { return unique.Value; } set { unique.Value = value; } }
		public string Name { get { return name.Value; } set { name.Value = value; } }

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// A record of four bytes or fewer carries no strings. It is skipped whole, and both
			// strings keep their current values.
			if (Size <= sizeof(int)) {
				reader.Seek(Size, SeekOrigin.Current);
				return;
			}
			
			reader.Seek(sizeof(int), SeekOrigin.Current); // unused;
			var flags = reader.ReadByte();
			var isPresentUnique = (flags & 0x01) > 0;
			var isPresentName = (flags & 0x02) > 0;
			
			if (isPresentUnique)
				unique.Read(reader);
			if (isPresentName)
				name.Read(reader);
		}
		protected override void WriteCore(BinaryWriter writer) {
			bool isPresentUnique = !string.IsNullOrEmpty(Unique);
			bool isPresentName = !string.IsNullOrEmpty(Name);
			// With both strings empty, only a single zero byte is written. GetSize returns 1 for
			// this case, and reading such a record takes the short-record branch.
			if (!isPresentName && !isPresentUnique) {
				writer.Write((byte)0x00);
				return;
			}
			
			writer.Write(0); // unused;
			byte flags = 0;
			if (isPresentUnique)
				flags |= 0x01;
			if (isPresentName)
				flags |= 0x02;
			writer.Write(flags);

			if (isPresentUnique)
				unique.Write(writer);
			if (isPresentName)
				name.Write(writer);
		}
		protected override int GetSize() {
			bool isPresentUnique = !string.IsNullOrEmpty(Unique);
			bool isPresentName = !string.IsNullOrEmpty(Name);
			if (!isPresentName && !isPresentUnique)
				return 1;
			// The fixed 5 bytes are the skipped int plus the flag byte. For example, with only the
			// unique string present, the size is 5 + unique.Size.
			int result = sizeof(int) + 1;

			if (isPresentUnique)
				result += unique.Size;
			if (isPresentName)
				result += name.Size;

			return result;
		}
	}
}
