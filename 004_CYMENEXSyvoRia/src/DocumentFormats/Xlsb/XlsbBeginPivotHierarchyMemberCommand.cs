/*
 * Extends the member-order record with the member-property fields: name length, property position
 * and length, level index, a show-cell flag and a name. ReadCore and WriteCore use this order:
 * three 16-bit values, the level, the inherited field index, the flag byte, one padding byte and
 * then the name. PropPos comes before PropLen in the stream. SetMemberProperties runs the base
 * step first, so the field index is set before the other fields.
 */
using System.IO;
using CYMENEX.Office;
using CYMENEX.Office.Native;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginPivotHierarchyMemberCommand
	public class XlsbBeginPivotHierarchyMemberCommand : XlsbBeginPivotHierarchyMemberOrderCommand {
		XLWideString name;
		public short NameLength { get; set; }
		public short PropLen { get; set; }
		public short PropPos { get; set; }
		public int LevelIndex { get; set; }
		public string? Name { get { return name?.Value; } set { if (string.IsNullOrEmpty(value)) return; if (name == null) name = new XLWideString(value); else name.Value = value; } }
		public bool ShowCell { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			NameLength = reader.ReadInt16();
			PropPos = reader.ReadInt16();
			PropLen = reader.ReadInt16();
			LevelIndex = reader.ReadInt32();
			ReadFieldIndex(reader);
			ShowCell = reader.ReadByte() > 0;
			reader.Seek(1, System.IO.SeekOrigin.Current);
			name = XLWideString.FromStream(reader);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(NameLength);
			writer.Write(PropPos);
			writer.Write(PropLen);
			writer.Write(LevelIndex);
			WriteFieldIndex(writer);
			writer.Write((byte)(ShowCell ? 1 : 0));
			writer.Write((byte)0);
			name.Write(writer);
		}
		protected override void SetMemberProperties(MemberProperty mp) {
			base.SetMemberProperties(mp);
			// short.MinValue marks an absent value, so that setter is skipped.
			if(NameLength != short.MinValue)
				mp.SetNameLenCore(NameLength);
			if(PropPos != short.MinValue)
				mp.SetPropertyNameCharacterIndexCore(PropPos);
			if(PropLen != short.MinValue)
				mp.SetPropertyNameLengthCore(PropLen);
			mp.SetLevelIndexCore(LevelIndex);
			if(!string.IsNullOrEmpty(Name))
				mp.SetNameCore(Name);
			mp.SetShowCellCore(ShowCell);
		}
		protected override int GetSize() {
			// The base contributes 4 bytes for the field index, plus 12 here: three shorts (6),
			// the level (4), and the flag and padding bytes (2). A name of Size 8 makes 24.
			int size = base.GetSize() + 12;
			if(name != null)
				size += name.Size;
			return size;
		}
	}
	#endregion
}
