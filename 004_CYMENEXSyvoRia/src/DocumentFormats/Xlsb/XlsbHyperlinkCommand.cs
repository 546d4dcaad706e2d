/*
 * Reads a hyperlink record holding a target range, relationship id, location, tooltip and display
 * text. Execute adds the hyperlink to the current worksheet. A non-empty relationship id makes it
 * an external link, resolved through the document's relationship table; otherwise the location
 * text is used as an internal link. Tooltip and display text are set only on a link that was
 * actually created, and only when they are non-empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbParser;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbProcessor;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbHyperlinkCommand : XlsbCommandBase {
		public UncheckedRfx Range {
			get;
			set;
		}
		public XLNullableWideString RelID {
			get;
			set;
		}
		public XLWideString Location {
			get;
			set;
		}
		public XLWideString Tooltip {
			get;
			set;
		}
		public XLWideString Display {
			get;
			set;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Fields are read in the same order WriteCore writes them, and GetSize sums the same
			// parts.
			Range = UncheckedRfx.FromStream(reader);
			RelID = XLNullableWideString.FromStream(reader);
			Location = XLWideString.FromStream(reader);
			Tooltip = XLWideString.FromStream(reader);
			Display = XLWideString.FromStream(reader);
		}
		protected override void WriteCore(BinaryWriter writer) {
			Range.Write(writer);
			RelID.Write(writer);
			Location.Write(writer);
			Tooltip.Write(writer);
			Display.Write(writer);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			// Stops before touching the worksheet if the import was cancelled.
			contentBuilder.Importer.CancellationProvider.ThrowIfCancellationRequested();
			CellRange cellRange = Range.ToCellRange(contentBuilder.CurrentWorksheet);
			string relID = RelID.Value;
			ModelHyperlink hyperlink;
			if(!string.IsNullOrEmpty(relID)) {
				Dictionary<string, OpenXmlRelation> rels = contentBuilder.Importer.GetDocumentRelationsIndex();
				OpenXmlRelation relation;
				// An id missing from the table leaves relation null. ProcessExternalHyperlink then
				// returns null, and no link is added.
				if(!rels.TryGetValue(relID, out relation))
					relation = null;
				hyperlink = ProcessExternalHyperlink(relation, cellRange, contentBuilder.CurrentWorksheet);
			}
			else {
				hyperlink = ProcessInternalHyperlink(cellRange, contentBuilder.CurrentWorksheet);
			}
			if(hyperlink != null) {
				if(!string.IsNullOrEmpty(Tooltip.Value))
					hyperlink.TooltipText = Tooltip.Value;
				if(!string.IsNullOrEmpty(Display.Value))
					hyperlink.DisplayText = Display.Value;
			}
			return XlsbCommandReturnCode.None;
		}
		protected override int GetSize() {
			return UncheckedRfx.GetSize() +
				RelID.Size +
				Location.Size +
				Tooltip.Size +
				Display.Size;
		}
		ModelHyperlink ProcessExternalHyperlink(OpenXmlRelation relation, CellRange range, Worksheet worksheet) {
			// Only a relation of the OOXML hyperlink relationship type whose target mode is
			// "External", compared ignoring case, yields a link. Anything else adds nothing.
			if(relation != null && relation.Type == "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink" && StringExtensions.CompareInvariantCultureIgnoreCase(relation.TargetMode, "External") == 0) {
				string uri = relation.UnescapeTarget();
				// The location is appended as a fragment, so target "a.htm" with location "top"
				// gives "a.htm#top".
				if(!String.IsNullOrEmpty(Location.Value))
					uri += "#" + Location.Value;
				// True marks the link as external; the internal path passes false.
				ModelHyperlink hyperlink = worksheet.CreateHyperlinkCoreFromImport(range, uri, true);
				worksheet.Hyperlinks.Add(hyperlink);
				return hyperlink;
			}
			else
				return null;
		}
		ModelHyperlink ProcessInternalHyperlink(CellRange range, Worksheet worksheet) {
			// An internal link needs a location. When it is empty, the record creates no
			// hyperlink.
			if(String.IsNullOrEmpty(Location.Value))
				return null;
			else {
				ModelHyperlink hyperlink = worksheet.CreateHyperlinkCoreFromImport(range, Location.Value, false);
				worksheet.Hyperlinks.Add(hyperlink);
				return hyperlink;
			}
		}
	}
}
