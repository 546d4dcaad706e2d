/*
 * Reads and writes the binary records that describe pivot rules, building pivot areas and their
 * references on the content builder. A rules container holds rule records; each rule holds a
 * filters container, whose filter records hold item-index records, and every factory lists exactly
 * these children plus the closing record. A rule sets up the builder's current pivot area, each
 * filter creates a current reference that its item-index children add shared-item indexes to, and
 * the filter then adds that reference to the area. The classes ending in 14 reuse the base logic
 * but read past a leading 4-byte field, write a zero int32 there, and add 4 to the size.
 */
using System.IO;

using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Import;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Services;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginPivotRuleCommand
	/// <summary>
	/// One pivot rule; its header data carries the area settings and is read, written and sized by
	/// PivotRuleHeaderData.
	/// </summary>
	public class XlsbBeginPivotRuleCommand : XlsbBeginCommand {
		public PivotRuleHeaderData Header { get; set; } = new PivotRuleHeaderData();
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.BeginPivotRuleFilters, typeof(XlsbBeginPivotRuleFiltersCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.EndPivotRule, typeof(XlsbEndCommand)));
			return factory;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Header.Read(reader);
		}
		/// <summary>
		/// Prepares the builder's current pivot area, which filter records later add references to
		/// and Execute fills from the header.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.InitializeCurrentPivotArea();
		}
		/// <summary>
		/// Copies the header into the current area, passing null as the second argument.
		/// </summary>
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			Header.ExportToPivotArea(contentBuilder.CurrentPivotArea, null);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			Header.Write(writer);
		}
		/// <summary>
		/// Export path: fills the header from an existing area before the record is written.
		/// </summary>
		public void SetPivotArea(PivotArea area) {
			Header.ImportFromPivotArea(area);
		}
		protected override int GetSize() {
			return Header.GetSize();
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbBeginPivotRuleFiltersCommand
	/// <summary>
	/// Container for filter records; it only stores and rewrites the int32 count.
	/// </summary>
	public class XlsbBeginPivotRuleFiltersCommand : XlsbBeginCommand {
		public int Count { get; set; }
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.BeginPivotRuleFilter, typeof(XlsbBeginPivotRuleFilterCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.EndPivotRuleFilters, typeof(XlsbEndCommand)));
			return factory;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Count = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(Count);
		}
		protected override int GetSize() {
			return 4;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbBeginPivotRuleFilterCommand
	/// <summary>
	/// One filter in a rule; its data is handled by PivotRuleFilter.
	/// </summary>
	public class XlsbBeginPivotRuleFilterCommand : XlsbBeginCommand {
		public PivotRuleFilter Filter { get; set; } = new PivotRuleFilter();
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.BeginPivotRuleFilterItemIndex, typeof(XlsbBeginPivotRuleFilterItemIndexCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.EndPivotRuleFilter, typeof(XlsbEndCommand)));
			return factory;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Filter.Read(reader);
			// A new reference is created per filter so the item-index records under this filter
			// add to it and not to the previous filter's reference.
			contentBuilder.CurrentPivotAreaReference = new PivotAreaReference(contentBuilder.DocumentModel);
		}
		protected override void WriteCore(BinaryWriter writer) {
			Filter.Write(writer);
		}
		public void ImportFromPivotAreaReference(PivotAreaReference reference) {
			Filter.ImportFromPivotAreaReference(reference);
		}
		/// <summary>
		/// Exports the filter data into the reference built while reading, then attaches it to the
		/// current area set up by the enclosing rule.
		/// </summary>
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			PivotAreaReference reference = contentBuilder.CurrentPivotAreaReference;
			Filter.ExportToPivotAreaReference(reference);
			contentBuilder.CurrentPivotArea.References.Add(reference);
			return XlsbCommandReturnCode.None;
		}
		protected override int GetSize() {
			return Filter.GetSize();
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbBeginPivotRuleFilterItemIndexCommand
	/// <summary>
	/// One shared-item index inside a filter, stored as an int32.
	/// </summary>
	public class XlsbBeginPivotRuleFilterItemIndexCommand : XlsbBeginCommand {
		public int ItemIndex { get; set; }
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.EndPivotRuleFilterItemIndex, typeof(XlsbEndCommand)));
			return factory;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			ItemIndex = reader.ReadInt32();
		}
		/// <summary>
		/// Adds the index to the reference created by the enclosing filter's ReadCore, so that
		/// filter must have been read first.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentPivotAreaReference.SharedItemsIndex.AddCore(ItemIndex); 
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(ItemIndex);
		}
		protected override int GetSize() {
			return 4;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbBeginPivotRulesCommand
	/// <summary>
	/// Top-level container for rule records; it stores the rule count as an int32.
	/// </summary>
	public class XlsbBeginPivotRulesCommand : XlsbBeginCommand {
		public int RulesCount { get; set; }
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.BeginPivotRule, typeof(XlsbBeginPivotRuleCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.EndPivotRules, typeof(XlsbEndCommand)));
			return factory;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			RulesCount = reader.ReadInt32();
		}
		/// <summary>
		/// Clears the builder's pivot-area list.
		/// </summary>
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentPivotAreas = null;
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(RulesCount);
		}
		protected override int GetSize() {
			return 4;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbBeginPivotRules14Command
	/// <summary>
	/// Variant container for the 14 rule records; it keeps the base count and Execute but adds a
	/// leading 4-byte field.
	/// </summary>
	public class XlsbBeginPivotRules14Command : XlsbBeginPivotRulesCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.BeginPivotRule14, typeof(XlsbBeginPivotRule14Command)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.EndPivotRules14, typeof(XlsbEndCommand)));
			return factory;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Skips the leading 4 bytes before the base count; the order matters, since reading
			// the count first would take the wrong bytes.
			reader.Seek(4, SeekOrigin.Current);
			base.ReadCore(reader, contentBuilder);
		}
		protected override void WriteCore(BinaryWriter writer) {
			// Writes an int32 zero for the leading field so the layout matches ReadCore.
			writer.Write(0);
			base.WriteCore(writer);
		}
		/// <summary>
		/// Base size plus the 4-byte leading field; e.g. 4 + 4 = 8 for this container.
		/// </summary>
		protected override int GetSize() {
			return 4 + base.GetSize();
		}
	}
	#endregion
	#region XlsbBeginPivotRule14Command
	/// <summary>
	/// Variant rule that nests the 14 filters container; like the base rule it uses the header,
	/// with a leading 4-byte field that is skipped on read and written as zero.
	/// </summary>
	public class XlsbBeginPivotRule14Command : XlsbBeginPivotRuleCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.BeginPivotRuleFilters14, typeof(XlsbBeginPivotRuleFilters14Command)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.EndPivotRule14, typeof(XlsbEndCommand)));
			return factory;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);
			base.ReadCore(reader, contentBuilder);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);
			base.WriteCore(writer);
		}
		protected override int GetSize() {
			return 4 + base.GetSize();
		}
	}
	#endregion
	#region XlsbBeginPivotRuleFilters14Command
	/// <summary>
	/// Variant filters container that nests the 14 filter records; the base count follows the
	/// skipped 4-byte field.
	/// </summary>
	public class XlsbBeginPivotRuleFilters14Command : XlsbBeginPivotRuleFiltersCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.BeginPivotRuleFilter14, typeof(XlsbBeginPivotRuleFilter14Command)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.EndPivotRuleFilters14, typeof(XlsbEndCommand)));
			return factory;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);
			base.ReadCore(reader, contentBuilder);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);
			base.WriteCore(writer);
		}
		protected override int GetSize() {
			return 4 + base.GetSize();
		}
	}
	#endregion
	#region XlsbBeginPivotRuleFilter14Command
	/// <summary>
	/// Variant filter: the inherited ReadCore still creates the current reference after the 4-byte
	/// skip, and its children are the 14 item-index records.
	/// </summary>
	public class XlsbBeginPivotRuleFilter14Command : XlsbBeginPivotRuleFilterCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.BeginPivotRuleFilterItemIndex14, typeof(XlsbBeginPivotRuleFilterItemIndex14Command)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.EndPivotRuleFilter14, typeof(XlsbEndCommand)));
			return factory;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);
			base.ReadCore(reader, contentBuilder);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);
			base.WriteCore(writer);
		}
		protected override int GetSize() {
			return 4 + base.GetSize();
		}
	}
	#endregion
	#region XlsbBeginPivotRuleFilterItemIndex14Command
	/// <summary>
	/// Variant item index: a skipped 4-byte field, then the base int32 index, 8 bytes in total.
	/// </summary>
	public class XlsbBeginPivotRuleFilterItemIndex14Command : XlsbBeginPivotRuleFilterItemIndexCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.EndPivotRuleFilterItemIndex14, typeof(XlsbEndCommand)));
			return factory;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);
			base.ReadCore(reader, contentBuilder);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);
			base.WriteCore(writer);
		}
		protected override int GetSize() {
			return 4 + base.GetSize();
		}
	}
	#endregion
}
