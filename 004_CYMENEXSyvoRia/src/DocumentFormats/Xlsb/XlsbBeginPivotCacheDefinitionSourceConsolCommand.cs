/*
 * Reads, writes and applies the XLSB records that describe a pivot cache built from consolidated
 * ranges: the consolidation header, its page list with pages and page item names, and its range
 * sets. Initialize on the header creates SourceInfo.Consolidation, and pages and range sets are
 * added to it in Execute, so the header must have run first. The page command creates
 * CurrentPCSCPage in Initialize, nested item records add names to it, and its Execute appends it
 * to the consolidation's pages.
 */
using System;
using System.IO;

using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginPivotCacheDefinitionSourceConsolCommand

	/// <summary>
	/// Consolidation header whose body is a single UInt16 auto-page value.
	/// </summary>
	public class XlsbBeginPivotCacheDefinitionSourceConsolCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordTypes.BeginPivotCacheDefinitionSourceConsolidationSets, typeof(XlsbBeginPivotCacheDefinitionSourceConsolidationSetsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordTypes.BeginPivotCacheDefinitionSourceConsolidationPages, typeof(XlsbBeginPivotCacheDefinitionSourceConsolidationPagesCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordTypes.EndPivotCacheDefinitionSourceConsolidation, typeof(XlsbEndCommand)));
			return factory;
		}
		public bool AutoPage { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Only the value 1 means true, and any other value reads as false; WriteCore writes 1
			// or 0.
			AutoPage = reader.ReadUInt16() == 1;
		}
		/// <summary>
		/// Replaces any earlier consolidation on the current cache's source, so nested pages and
		/// range sets start from an empty one. It reads AutoPage, so ReadCore must have run first.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentPivotCacheInfo.SourceInfo.Consolidation = new Model.PivotCacheSourceConsolidation();
			contentBuilder.CurrentPivotCacheInfo.SourceInfo.Consolidation.AutoPage = AutoPage;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(AutoPage ? (ushort)1 : (ushort)0);
		}
		protected override int GetSize() {
			return sizeof(ushort);
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbBeginPivotCacheDefinitionSourceConsolidationPagesCommand (0xD1) = 209
	public class XlsbBeginPivotCacheDefinitionSourceConsolidationPagesCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.BeginPivotCacheDefinitionSourceConsolidationPage,
					typeof(XlsbBeginPivotCacheDefinitionSourceConsolidationPageCommand)
				)
			);
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.EndPivotCacheDefinitionSourceConsolidationPages,
					typeof(XlsbEndCommand)
				)
			);
			return factory;
		}
		public int PagesCount { get; set; }
		/// <summary>
		/// A count above 4 makes the file invalid; the pages themselves arrive as nested records
		/// rather than being read here.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			PagesCount = reader.ReadInt32();
			if (PagesCount > 4)
				contentBuilder.ThrowInvalidFile("Invalid page count");
			return;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(PagesCount);
		}
		protected override int GetSize() {
			return sizeof(int);
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}


	#endregion
	#region XlsbBeginPivotCacheDefinitionSourceConsolidationPageCommand (0xD3) = 211
	public class XlsbBeginPivotCacheDefinitionSourceConsolidationPageCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.BeginPivotCacheDefinitionSourceConsolidationPageItem,
					typeof(XlsbBeginPivotCacheDefinitionSourceConsolidationPageItemCommand)
				)
			);
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.EndPivotCacheDefinitionSourceConsolidationPage,
					typeof(XlsbEndCommand)
				)
			);
			return factory;
		}
		public int ItemsCount { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			ItemsCount = reader.ReadInt32();
		}
		/// <summary>
		/// Starts a fresh page that nested page item records add their names to.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentPCSCPage = new Model.PivotCacheSourceConsolidationPage();
		}
		/// <summary>
		/// Appends the page filled by the nested items to the consolidation created by the header
		/// command.
		/// </summary>
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentPivotCacheInfo.SourceInfo.Consolidation.Pages.Add(contentBuilder.CurrentPCSCPage);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(ItemsCount);
		}
		protected override int GetSize() {
			return sizeof(int);
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}


	#endregion
	#region XlsbBeginPivotCacheDefinitionSourceConsolidationPageItemCommand (0xD5) = 213
	public class XlsbBeginPivotCacheDefinitionSourceConsolidationPageItemCommand : XlsbBeginCommand {
		/// <summary>
		/// Starts as an empty wide string so that the getter, WriteCore and GetSize have a value
		/// before any read.
		/// </summary>
		XLWideString itemName = new XLWideString();

		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.EndPivotCacheDefinitionSourceConsolidationPageItem,
					typeof(XlsbEndCommand)
				)
			);
			return factory;
		}
		public string ItemsName {
			get { return itemName.Value; }
			// Replaces the wide string only when the text differs; an equal value keeps the
			// existing one.
			set {
				if (itemName.Value != value)
					itemName = new XLWideString(value);
			}
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			itemName = XLWideString.FromStream(reader);
		}
		/// <summary>
		/// Adds the name to the page created by the enclosing page command's Initialize.
		/// </summary>
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentPCSCPage.ItemNames.Add(ItemsName);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			itemName.Write(writer);
		}
		protected override int GetSize() {
			return itemName.Size;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbBeginPivotCacheDefinitionSourceConsolidationSetsCommand (0xD7) = 215
	public class XlsbBeginPivotCacheDefinitionSourceConsolidationSetsCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.BeginPivotCacheDefinitionSourceConsolidationSet,
					typeof(XlsbBeginPivotCacheDefinitionSourceConsolidationSetCommand)
				)
			);
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.EndPivotCacheDefinitionSourceConsolidationSets,
					typeof(XlsbEndCommand)
				)
			);
			return factory;
		}
		public int SetsCount { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			SetsCount = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(SetsCount);
		}
		protected override int GetSize() {
			return sizeof(int);
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbBeginPivotCacheDefinitionSourceConsolidationSetCommand (0xD9) = 217
	/// <summary>
	/// One consolidation range set: four Int32 index values followed by the source-range body
	/// handled by the base class.
	/// </summary>
	public class XlsbBeginPivotCacheDefinitionSourceConsolidationSetCommand : XlsbBeginPivotCacheDefinitionSourceRangeCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordTypes.EndPivotCacheDefinitionSourceConsolidationSet, typeof(XlsbEndCommand)));
			return factory;
		}
		public int Index1 { get; set; }
		public int Index2 { get; set; }
		public int Index3 { get; set; }
		public int Index4 { get; set; }

		/// <summary>
		/// The indexes come first, so the base class reads the source range only after them;
		/// WriteCore keeps the same order.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Index1 = reader.ReadInt32();
			Index2 = reader.ReadInt32();
			Index3 = reader.ReadInt32();
			Index4 = reader.ReadInt32();
			base.ReadCore(reader, contentBuilder);
		}
		/// <summary>
		/// Resolves the source worksheet from the inherited sheet name, named range, range
		/// reference and relationship id, then adds a range set holding that source and the four
		/// indexes.
		/// </summary>
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			Model.PivotCacheSourceWorksheet sourceWorksheet;
			sourceWorksheet = Model.PivotCacheSourceWorksheetHelper.GetSource(SheetName, NamedRange, Range.GetStringReference(), RelId, contentBuilder.DocumentModel.DataContext);
			Model.PivotCacheSourceConsolidationRangeSet rangeSet = new Model.PivotCacheSourceConsolidationRangeSet(sourceWorksheet, Index1, Index2, Index3, Index4);
			contentBuilder.CurrentPivotCacheInfo.SourceInfo.Consolidation.RangeSets.Add(rangeSet);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(Index1);
			writer.Write(Index2);
			writer.Write(Index3);
			writer.Write(Index4);
			base.WriteCore(writer);
		}
		protected override int GetSize() {
			// Base body size plus 16 bytes for the four indexes.
			return base.GetSize() + +sizeof(int) * 4;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
}
