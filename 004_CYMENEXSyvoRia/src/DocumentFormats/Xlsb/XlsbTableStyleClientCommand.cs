/*
 * Reads and writes the record that holds the display options and style name of a table or pivot
 * table. It is laid out as a flag byte, a reserved byte and a nullable wide-string name. The flag
 * byte uses bit values 1, 2, 4, 8, 16 and 32 for first column, last column, row stripes, column
 * stripes, row headers and column headers. Initialize copies the options into the builder's active
 * style info. A TableInfo also gets the first-column flag, has its style name registered and is
 * assigned to the active table; other style info receives the two header flags.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbTableStyleClientCommand
	public class XlsbTableStyleClientCommand : XlsbCommandBase {
		/// <summary>
		/// StyleName reads an empty string while this is null, and its setter creates the wrapper
		/// when needed.
		/// </summary>
		XLNullableWideString styleName = new XLNullableWideString();
		public bool ShowFirstColumn {
			get;
			set;
		}
		public bool ShowLastColumn {
			get;
			set;
		}
		public bool ShowRowStripes {
			get;
			set;
		}
		public bool ShowColumnStripes {
			get;
			set;
		}
		public bool ShowRowHeaders {
			get;
			set;
		}
		public bool ShowColumnHeaders {
			get;
			set;
		}
		public string StyleName {
			get { return styleName == null ? string.Empty : styleName.Value; }
			set {
				if (styleName == null)
				  styleName = new XLNullableWideString(value);
				else
				  styleName.Value = value;
			}
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			byte flags = reader.ReadByte();
			ShowFirstColumn = (flags & 1) > 0;
			ShowLastColumn = (flags & 2) > 0;
			ShowRowStripes = (flags & 4) > 0;
			ShowColumnStripes = (flags & 8) > 0;
			ShowRowHeaders = (flags & 16) > 0;
			ShowColumnHeaders = (flags & 32) > 0;
			// Skips the reserved byte between the flags and the name.
			reader.Seek(1, System.IO.SeekOrigin.Current);
			this.styleName = XLNullableWideString.FromStream(reader);
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			Model.IStyleInfo styleInfo = contentBuilder.GetActiveStyleInfo();
			styleInfo.StyleName = StyleName;
			styleInfo.ShowLastColumn = ShowLastColumn;
			styleInfo.ShowRowStripes = ShowRowStripes;
			styleInfo.ShowColumnStripes = ShowColumnStripes;
			TableInfo tableInfo = styleInfo as TableInfo;
			if (tableInfo != null) {
				tableInfo.ShowFirstColumn = ShowFirstColumn;
				contentBuilder.StyleSheet.SetTableStyleName(tableInfo, StyleName);
				contentBuilder.ActiveTable.AssignTableInfo(tableInfo);
			}
			else {
				// Style info that is not a TableInfo is taken as pivot table style info, which
				// alone receives the row and column header flags.
				Model.PivotTableStyleInfo pivotTableInfo = styleInfo as Model.PivotTableStyleInfo;
				pivotTableInfo.ShowColumnHeaders = ShowColumnHeaders;
				pivotTableInfo.ShowRowHeaders = ShowRowHeaders;
			}
		}
		protected override void WriteCore(System.IO.BinaryWriter writer) {
			byte flags = 0;
			if (ShowFirstColumn)
				flags |= 1;
			if (ShowLastColumn)
				flags |= 2;
			if (ShowRowStripes)
				flags |= 4;
			if (ShowColumnStripes)
				flags |= 8;
			if (ShowRowHeaders)
				flags |= 16;
			if (ShowColumnHeaders)
				flags |= 32;
			writer.Write(flags);
			// Zero reserved byte, matching the byte ReadCore skips.
			writer.Write((byte)0);
			styleName.Write(writer);
		}
		/// <summary>
		/// Two bytes cover the flag byte and the reserved byte, plus the size of the name.
		/// </summary>
		protected override int GetSize() {
			return 2 + styleName.Size;
		}
	}
	#endregion
}
