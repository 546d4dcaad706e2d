/*
 * Carries one pivot page-field record: field, item and hierarchy indexes, a flag byte, and
 * optional unique and display hierarchy names. ReadCore fills it from the stream, and Execute adds
 * a matching PivotPageField to the builder's current pivot table. InitializeFromPivotPageField and
 * WriteCore go the other way, from model to bytes. The flag bits decide both which strings are
 * read and which are written, so flags and strings must agree. Record 290 ends the block.
 */
using System.IO;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginPivotPageFieldCommand : XlsbBeginCommand {
		public int FieldId { get; set; }
		public int ItemId { get; set; }
		public int HierarhyId { get; set; }
		public bool UniqueFieldExist { get; set; }
		public bool DisplayFieldExist { get; set; }
		XLWideString UniqueInternal { get; set; }
		public string Unique {
			get { return UniqueInternal != null ? UniqueInternal.Value : null; }
			set {
				if (UniqueInternal == null)
					UniqueInternal = new XLWideString(value);
				else
					UniqueInternal.Value = value;
			}
		}
		XLWideString DisplayInternal { get; set; }
		public string Display {
			get { return DisplayInternal != null ? DisplayInternal.Value : null; }
			set {
				if (DisplayInternal == null)
					DisplayInternal = new XLWideString(value);
				else
					DisplayInternal.Value = value;
			}
		}
		public override IXlsbCommand GetInstance() {
			// Because GetInstance returns this same object, clearing the strings stops one
			// record's names from leaking into the next record when its flag bit is off.
			UniqueInternal = null;
			DisplayInternal = null;
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			FieldId = reader.ReadInt32();
			ItemId = reader.ReadInt32();
			HierarhyId = reader.ReadInt32();
			ParseFlags(reader.ReadByte());
			if (UniqueFieldExist) {
				if (UniqueInternal == null)
					UniqueInternal = XLWideString.FromStream(reader);
				else
					UniqueInternal.Read(reader);
			}
			if (DisplayFieldExist) {
				if (DisplayInternal == null)
					DisplayInternal = XLWideString.FromStream(reader);
				else
					DisplayInternal.Read(reader);
			}
		}
		/// <summary>
		/// A name that is null or empty clears its flag, so WriteCore then writes no string for it.
		/// </summary>
		public void InitializeFromPivotPageField(PivotPageField field) {
			FieldId = field.FieldIndex;
			ItemId = field.ItemIndex;
			HierarhyId = field.HierarchyIndex;
			if (!string.IsNullOrEmpty(field.HierarchyUniqueName)) {
				Unique = field.HierarchyUniqueName;
				UniqueFieldExist = true;
			}
			else
				UniqueFieldExist = false;
			if (!string.IsNullOrEmpty(field.HierarchyDisplayName)) {
				Display = field.HierarchyDisplayName;
				DisplayFieldExist = true;
			}
			else
				DisplayFieldExist = false;
		}
		void ParseFlags(byte flags) {
			// Bit 0x01 marks the unique name and bit 0x02 the display name, and other bits are
			// ignored; for example, flags 0x03 reads both strings in that order.
			UniqueFieldExist = (flags & 0x01) != 0;
			DisplayFieldExist = (flags & 0x02) != 0;
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			PivotPageField pageField = new PivotPageField(contentBuilder.CurrentPivotTable, FieldId);
			contentBuilder.CurrentPivotTable.PageFields.AddCore(pageField);
			// The file value 0x1000FE becomes -1 in the model, and WriteCore turns -1 (0xFFFFFFFF)
			// back into 0x1000FE, so the value survives a round trip.
			pageField.SetItemIndexCore(ItemId == 0x1000FE ? -1 : ItemId);
			pageField.SetHierarchyIndexCore(HierarhyId);
			if(UniqueFieldExist)
				pageField.SetHierarchyUniqueNameCore(Unique);
			if(DisplayFieldExist)
				pageField.SetHierarchyDisplayNameCore(Display);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(FieldId);
			writer.Write(ItemId == unchecked((int)0xFFFFFFFF) ? 0x1000FE : ItemId);
			writer.Write(HierarhyId);
			writer.Write(CombineFlags());
			// When a flag is set, its backing string must be non-null; setting Unique or Display,
			// or ReadCore with the flag on, ensures this.
			if (UniqueFieldExist)
				UniqueInternal.Write(writer);
			if (DisplayFieldExist)
				DisplayInternal.Write(writer);
		}
		byte CombineFlags() {
			byte result = 0;
			if (UniqueFieldExist)
				result |= 0x01;
			if (DisplayFieldExist)
				result |= 0x02;
			return result;
		}
		protected override int GetSize() {
			// The 13 bytes are three 4-byte ints plus the flag byte, and each string that is
			// present adds its own Size.
			int size = 13;
			if (UniqueFieldExist)
				size += UniqueInternal.Size;
			if (DisplayFieldExist)
				size += DisplayInternal.Size;
			return size;
		}
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(290, typeof(XlsbEndCommand)));
			return factory;
		}
	}
}
