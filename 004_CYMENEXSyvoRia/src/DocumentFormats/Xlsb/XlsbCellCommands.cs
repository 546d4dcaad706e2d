/*
 * Turns binary cell records into worksheet cells, and writes them back. Each record has an 8-byte
 * header (column, 3-byte style index, phonetic flag) followed by a type-specific payload. The
 * abstract base reads and writes the header and hands the payload to ReadContent and WriteContent.
 * Its Execute finds the cell in the builder's current row, assigns the value through
 * ApplyCellContentCore, and then applies the style and any pending metadata. The formula variants
 * extend the matching value commands: they read the cached value first and then the formula bytes
 * that fill the rest of the record.
 */
using System;
using System.IO;
using System.Text;
using CYMENEX.SyvoRia.Import;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.Office.Compatibility;
using CYMENEX.Office.Utils;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public abstract class XlsbCommandCellBase : XlsbCommandBase {
		/// <summary>
		/// The style index is kept as three raw bytes. The getter pads them to four and reads them
		/// with BitConverter; for example, bytes 10 02 00 give 0x000210 = 528 on a little-endian
		/// platform. The setter copies the low three bytes back out.
		/// </summary>
		byte[] format = new byte[3];
		int column;
		#region Properties
		public int ColumnIndex {
			get { return column; }
			set {
				// Column indexes are zero-based and limited to 0..16383; a value outside that
				// range goes to CheckParameterBounds with the named error string.
				CheckParameterBounds(value, 0, 16383, "UncheckedCol", XlErrorStrings.XlsbErrorUncheckedColRange);
				column = value;
			}
		}
		public int FormatIndex {
			get {
				byte[] formatBytes = new byte[4];
				Array.Copy(format, formatBytes, format.Length);
				return BitConverter.ToInt32(formatBytes, 0);
			}
			set {
				// The upper bound 16777215 is 2^24 − 1, the largest value three bytes can hold, so
				// no bits are lost when the setter truncates.
				CheckParameterBounds(value, 0, 16777215, "iStyleRef", XlErrorStrings.XlsbErrorIstyleRefRange);
				Array.Copy(BitConverter.GetBytes(value), format, format.Length);
			}
		}
		public bool ShowPhonetic { get; set; }
		protected XlsbContentBuilder ContentBuilder { get; private set; }
		#endregion
		#region Methods
		public override IXlsbCommand GetInstance() {
			return this;
		}
		/// <summary>
		/// 4 bytes of column + 3 bytes of style + 1 flag byte; each subclass adds the size of its
		/// payload to this.
		/// </summary>
		protected override int GetSize() {
			return 8;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			ColumnIndex = reader.ReadInt32();
			// The three bytes are assigned directly without the range check, which three bytes
			// cannot exceed anyway.
			this.format = reader.ReadBytes(3);
			// Only bit 0 of the flag byte is kept, and WriteCore writes back 1 or 0, so any other
			// bits are dropped on a round trip.
			this.ShowPhonetic = ((reader.ReadByte() & 0x01) > 0);
			// The builder is stored before the payload is read, so formula subclasses can use it
			// later in ApplyCellContentCore.
			ContentBuilder = contentBuilder;
			ReadContent(reader, contentBuilder);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(ColumnIndex);
			writer.Write(format);
			writer.Write(ShowPhonetic ? (byte)1 : (byte)0);
			WriteContent(writer);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			// Cancellation is checked once per cell record, so a long import can stop between
			// cells.
			contentBuilder.Importer.CancellationProvider.ThrowIfCancellationRequested();
			Model.ICell cell = contentBuilder.CurrentWorksheet.Rows[contentBuilder.CurrentRowIndex].Cells[ColumnIndex];
			ApplyCellContent(cell);
			// The record's style index is mapped to the document's cell format index. The format
			// is applied only when that index is greater than the document's default index, so
			// cells that map at or below the default keep their current format.
			int cellFormatIndex = contentBuilder.StyleSheet.GetCellFormatIndex((int)this.FormatIndex);
			if (cellFormatIndex > contentBuilder.DocumentModel.StyleSheet.DefaultCellFormatIndex)
				cell.SetCellFormatIndex(cellFormatIndex);
			// A metadata index left on the builder by an earlier record is attached to this cell
			// and then reset to zero, so it applies to one cell only.
			if (contentBuilder.CellMetadataIndex > 0) {
				cell.CellMetadataIndex = contentBuilder.CellMetadataIndex;
				contentBuilder.CellMetadataIndex = 0;
			}
			return XlsbCommandReturnCode.None;
		}
		protected void ApplyCellContent(Model.ICell cell) {
			Model.DocumentModel workbook = cell.Worksheet.Workbook;
			// Suppression is turned off while the subclass assigns the value. The old setting is
			// restored in finally, so a failed assignment cannot leave the workbook in the wrong
			// mode.
			bool oldValue = workbook.SuppressCellValueAssignment;
			workbook.SuppressCellValueAssignment = false;
			try {
				ApplyCellContentCore(cell);
			}
			finally {
				workbook.SuppressCellValueAssignment = oldValue;
			}
		}
		protected abstract void ApplyCellContentCore(Model.ICell cell);
		protected abstract void ReadContent(XlReader reader, XlsbContentBuilder contentBuilder);
		protected abstract void WriteContent(BinaryWriter writer);
		#endregion
	}
	public class XlsbCellRkCommand : XlsbCommandCellBase {
		public RkNumber Value { get; set; }
		protected override void ApplyCellContentCore(Model.ICell cell) {
			// The RK number is a 4-byte compact numeric encoding; its Value property supplies the
			// number assigned to the cell.
			cell.AssignValueCore(Value.Value);
		}
		protected override void ReadContent(XlReader reader, XlsbContentBuilder contentBuilder) {
			Value = new RkNumber(reader.ReadInt32());
		}
		protected override int GetSize() {
			return base.GetSize() + 4;
		}
		protected override void WriteContent(BinaryWriter writer) {
			writer.Write(Value.GetRawValue());
		}
	}
	public class XlsbCellBlankCommand : XlsbCommandCellBase {
		/// <summary>
		/// A blank cell has no payload, so only the header's style and metadata handling in Execute
		/// affect the cell.
		/// </summary>
		protected override void ApplyCellContentCore(Model.ICell cell) {
		}
		protected override void ReadContent(XlReader reader, XlsbContentBuilder contentBuilder) {
		}
		protected override void WriteContent(BinaryWriter writer) {
		}
	}
	public class XlsbCellBoolCommand : XlsbCommandCellBase {
		public bool Value { get; set; }
		protected override void ApplyCellContentCore(Model.ICell cell) {
			cell.AssignValueCore((Model.VariantValue)Value);
		}
		protected override void ReadContent(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Only a byte equal to 1 means true; 0 and every other value, such as 2, read as
			// false.
			Value = (reader.ReadByte() == 1) ? true : false;
		}
		protected override void WriteContent(BinaryWriter writer) {
			writer.Write(Value ? (byte)1 : (byte)0);
		}
		protected override int GetSize() {
			return base.GetSize() + 1;
		}
	}
	public class XlsbCellErrorCommand : XlsbCommandCellBase {
		public byte Value { get; set; }
		protected override void ApplyCellContentCore(Model.ICell cell) {
			// The raw error byte is converted to the model's error value through ErrorConverter.
			cell.AssignValueCore(Model.ErrorConverter.ErrorCodeToValue(Value));
		}
		protected override void ReadContent(XlReader reader, XlsbContentBuilder contentBuilder) {
			Value = reader.ReadByte();
		}
		protected override void WriteContent(BinaryWriter writer) {
			writer.Write(Value);
		}
		protected override int GetSize() {
			return base.GetSize() + 1;
		}
	}
	public class XlsbCellRealCommand : XlsbCommandCellBase {
		public double Value { get; set; }
		protected override void ApplyCellContentCore(Model.ICell cell) {
			cell.AssignValueCore(Value);
		}
		protected override void ReadContent(XlReader reader, XlsbContentBuilder contentBuilder) {
			Value = reader.ReadDouble();
		}
		protected override void WriteContent(BinaryWriter writer) {
			writer.Write(Value);
		}
		protected override int GetSize() {
			return base.GetSize() + 8;
		}
	}
	public class XlsbCellStCommand : XlsbCommandCellBase {
		public XLWideString Value { get; set; }
		protected override void ApplyCellContentCore(Model.ICell cell) {
			// The string is stored inline in the record; its Size property gives the payload
			// length used by GetSize.
			cell.AssignValueCore(Value.Value);
		}
		protected override void ReadContent(XlReader reader, XlsbContentBuilder contentBuilder) {
			Value = XLWideString.FromStream(reader);
		}
		protected override void WriteContent(BinaryWriter writer) {
			Value.Write(writer);
		}
		protected override int GetSize() {
			return base.GetSize() + Value.Size;
		}
	}
	public class XlsbCellIsstCommand : XlsbCommandCellBase {
		public int Isst { get; set; }
		protected override void ApplyCellContentCore(Model.ICell cell) {
			Model.VariantValue value = new Model.VariantValue();
			// The record holds only an index into the workbook's existing shared string table;
			// nothing new is registered.
			value.SetSharedString(cell.Worksheet.Workbook.SharedStringTable, new Model.SharedStringIndex(this.Isst));
			cell.AssignValueCore(value);
		}
		protected override void ReadContent(XlReader reader, XlsbContentBuilder contentBuilder) {
			Isst = reader.ReadInt32();
		}
		protected override void WriteContent(BinaryWriter writer) {
			writer.Write(Isst);
		}
		protected override int GetSize() {
			return base.GetSize() + 4;
		}
	}
	public class XlsbCellRStringCommand : XlsbCommandCellBase {
		public XlsbRichString RichString { get; set; }
		Model.ISharedStringItem StringItem { get; set; }
		protected override void ApplyCellContentCore(Model.ICell cell) {
			Model.SharedStringTable sharedStringTable = cell.DocumentModel.SharedStringTable;
			// The item built while reading is registered here, and the table returns the index
			// that the cell's value then points to.
			Model.SharedStringIndex index = sharedStringTable.RegisterItem(this.StringItem);
			Model.VariantValue value = new Model.VariantValue();
			value.SetSharedString(sharedStringTable, index);
			cell.AssignValueCore(value);
		}
		protected override void ReadContent(XlReader reader, XlsbContentBuilder contentBuilder) {
			this.StringItem = new Model.FormattedStringItem(contentBuilder.DocumentModel);
			this.RichString = XlsbRichString.FromStream(reader, this.StringItem as Model.FormattedStringItem, contentBuilder);
			// When the rich string has no format runs, the formatted item is replaced by a
			// plain-text item holding the same text.
			if (this.RichString.FormatRuns == null || this.RichString.FormatRuns.Count == 0)
				this.StringItem = new Model.PlainTextStringItem() { Content = this.RichString.Value };
		}
		protected override int GetSize() {
			return base.GetSize() + RichString.GetSize();
		}
		protected override void WriteContent(BinaryWriter writer) {
			RichString.Write(writer);
		}
	}
	/// <summary>
	/// A formula cell whose cached result is a string: the base reads the string, then the formula
	/// content reads the remaining bytes.
	/// </summary>
	public class XlsbFmlaStringCommand : XlsbCellStCommand {
		public XlsbFormulaContent Content { get; set; }
		public bool CalculateAlways {
			get { return Content.CalculateAlways; }
			set { Content.CalculateAlways = value; }
		}
		public byte[] ByteFormula {
			get { return Content.ByteFormula; }
			set { Content.ByteFormula = value; }
		}
		public XlsbFmlaStringCommand() {
			Content = new XlsbFormulaContent();
		}
		protected override void ReadContent(XlReader reader, XlsbContentBuilder contentBuilder) {
			base.ReadContent(reader, contentBuilder);
			// The formula gets whatever Size leaves after the header and the already-read cached
			// value; for a string of Size 12, base.GetSize() is 8 + 12 = 20.
			Content.Read(reader, Size - base.GetSize(), contentBuilder);
		}
		protected override void ApplyCellContentCore(Model.ICell cell) {
			// The cached value is assigned before the formula content is applied, so the cell
			// holds the stored result alongside its formula.
			base.ApplyCellContentCore(cell);
			Content.ApplyFormulaContent(cell, ContentBuilder);
		}
		protected override void WriteContent(BinaryWriter writer) {
			base.WriteContent(writer);
			Content.Write(writer);
		}
		protected override int GetSize() {
			return base.GetSize() + Content.GetSize();
		}
	}
	/// <summary>
	/// Same pattern with a cached double: for example, if Size is 30, the base takes 8 + 8 = 16
	/// bytes and the formula content reads the remaining 14.
	/// </summary>
	public class XlsbFmlaNumCommand : XlsbCellRealCommand {
		public XlsbFormulaContent Content { get; set; }
		public bool CalculateAlways {
			get { return Content.CalculateAlways; }
			set { Content.CalculateAlways = value; }
		}
		public byte[] ByteFormula {
			get { return Content.ByteFormula; }
			set { Content.ByteFormula = value; }
		}
		public XlsbFmlaNumCommand() {
			Content = new XlsbFormulaContent();
		}
		protected override void ReadContent(XlReader reader, XlsbContentBuilder contentBuilder) {
			base.ReadContent(reader, contentBuilder);
			Content.Read(reader, Size - base.GetSize(), contentBuilder);
		}
		protected override void ApplyCellContentCore(Model.ICell cell) {
			base.ApplyCellContentCore(cell);
			Content.ApplyFormulaContent(cell, ContentBuilder);
		}
		protected override void WriteContent(BinaryWriter writer) {
			base.WriteContent(writer);
			Content.Write(writer);
		}
		protected override int GetSize() {
			return base.GetSize() + Content.GetSize();
		}
	}
	/// <summary>
	/// Same pattern with a one-byte cached Boolean, so the formula content is read after 8 + 1 = 9
	/// bytes.
	/// </summary>
	public class XlsbFmlaBoolCommand : XlsbCellBoolCommand {
		public XlsbFormulaContent Content { get; set; }
		public bool CalculateAlways {
			get { return Content.CalculateAlways; }
			set { Content.CalculateAlways = value; }
		}
		public byte[] ByteFormula {
			get { return Content.ByteFormula; }
			set { Content.ByteFormula = value; }
		}
		public XlsbFmlaBoolCommand() {
			Content = new XlsbFormulaContent();
		}
		protected override void ReadContent(XlReader reader, XlsbContentBuilder contentBuilder) {
			base.ReadContent(reader, contentBuilder);
			Content.Read(reader, Size - base.GetSize(), contentBuilder);
		}
		protected override void ApplyCellContentCore(Model.ICell cell) {
			base.ApplyCellContentCore(cell);
			Content.ApplyFormulaContent(cell, ContentBuilder);
		}
		protected override void WriteContent(BinaryWriter writer) {
			base.WriteContent(writer);
			Content.Write(writer);
		}
		protected override int GetSize() {
			return base.GetSize() + Content.GetSize();
		}
	}
	/// <summary>
	/// Same pattern with a one-byte cached error code, converted to an error value before the
	/// formula content is applied.
	/// </summary>
	public class XlsbFmlaErrorCommand : XlsbCellErrorCommand {
		public XlsbFormulaContent Content { get; set; }
		public bool CalculateAlways {
			get { return Content.CalculateAlways; }
			set { Content.CalculateAlways = value; }
		}
		public byte[] ByteFormula {
			get { return Content.ByteFormula; }
			set { Content.ByteFormula = value; }
		}
		public XlsbFmlaErrorCommand() {
			Content = new XlsbFormulaContent();
		}
		protected override void ReadContent(XlReader reader, XlsbContentBuilder contentBuilder) {
			base.ReadContent(reader, contentBuilder);
			Content.Read(reader, Size - base.GetSize(), contentBuilder);
		}
		protected override void ApplyCellContentCore(Model.ICell cell) {
			base.ApplyCellContentCore(cell);
			Content.ApplyFormulaContent(cell, ContentBuilder);
		}
		protected override void WriteContent(BinaryWriter writer) {
			base.WriteContent(writer);
			Content.Write(writer);
		}
		protected override int GetSize() {
			return base.GetSize() + Content.GetSize();
		}
	}
}
