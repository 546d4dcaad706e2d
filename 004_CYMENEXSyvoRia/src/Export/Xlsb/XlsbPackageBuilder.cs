/*
 * Declares, on top of OfficePackageBuilder, the content-type strings and the worksheet
 * relationship namespace for an XLSB package, with constructors that pass straight to the base. It
 * also holds two containers for offsets kept while sheet data is written.
 */
using System.IO;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Export.Xlsb {
	public class XlsbPackageBuilder : CYMENEX.XtraExport.Xlsx.OfficePackageBuilder {
		#region Content types

		public const string BinContentType = "application/vnd.ms-excel.sheet.binary.macroEnabled.main";
		public const string WorksheetContentType = "application/vnd.ms-excel.worksheet";
		public const string ChartsheetContentType = "application/vnd.ms-excel.chartsheet";
		public const string SharedStringsContentType = "application/vnd.ms-excel.sharedStrings";
		public const string StylesContentType = "application/vnd.ms-excel.styles";
		public const string CalcChainContentType = "application/vnd.ms-excel.calcChain";
		public const string ConnectionsContentType = "application/vnd.ms-excel.connections";
		public const string MetadataContentType = "application/vnd.ms-excel.sheetMetadata";
		#endregion

		public const string RelsWorksheetNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet";
		#region common

		public XlsbPackageBuilder(System.IO.Stream outputStream) : base(outputStream) { }
		protected XlsbPackageBuilder() : base() { }
		#endregion
	}
	public class BinaryIndexesBuilder {
		// need to store the position of the sheetdata, and the position of each row
		// use a dictionary of row key and column keys

		public int SheetDataOffset { get; set; }
		/// <summary>
		/// Created once and get-only, so callers fill this dictionary rather than replace it.
		/// </summary>
		public Dictionary<int, ColumnOffsets> Rows { get; } = new Dictionary<int, ColumnOffsets>();
	}
	/// <summary>
	/// A named Dictionary&lt;int, int&gt; with no members of its own, used as the value type of
	/// Rows.
	/// </summary>
	public class ColumnOffsets : Dictionary<int, int> { }
}
