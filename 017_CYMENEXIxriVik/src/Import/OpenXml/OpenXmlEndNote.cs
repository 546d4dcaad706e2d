/*
 * Imports endnotes. EndnotesDestination creates an EndnoteDestination for every endnote child, and
 * EndnoteReferenceDestination resolves a reference id against the importer's Endnotes lookup and
 * inserts an endnote run at the current position. SectionLevelEndNotePropertiesDestination reuses
 * the footnote properties machinery for section endnote settings, supplying endnote defaults:
 * placement at the end of the document and lower Roman numbering.
 */
#region Using Directives

using CYMENEX.IxriVik.Model;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.NumberConverters;

#endregion
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region SectionLevelEndNotePropertiesDestination
	public class SectionLevelEndNotePropertiesDestination : FootNotePropertiesDestinationBase {
		public SectionLevelEndNotePropertiesDestination(WordProcessingMLBaseImporter importer, SectionNoteSettings EndNote)
			: base(importer, EndNote) {
		}
		protected internal override Destination CreatePlacementDestination(WordProcessingMLBaseImporter importer) {
			return new FootNotePlacementDestination(importer, FootNote, NotePosition.EndOfDocument, false);
		}
		protected internal override Destination CreateNumberingFormatDestination(WordProcessingMLBaseImporter importer) {
			return new FootNoteNumberingFormatDestination(importer, FootNote, NumberingFormat.LowerRoman);
		}
	}
	#endregion
	#region EndnotesDestination
	public class EndnotesDestination : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		#region ElementHandlers
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("endnote", new ElementHandler(OnFootNote));
			return result;
		}
		#endregion
		public EndnotesDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected static Destination OnFootNote(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new EndnoteDestination(importer);
		}
	}
	#endregion
	#region EndnoteReferenceDestination
	public class EndnoteReferenceDestination : NoteReferenceDestinationBase<CYMENEX.IxriVik.Model.Endnote> {
		public EndnoteReferenceDestination(WordProcessingMLBaseImporter importer, RunDestination runDestination)
			: base(importer, runDestination) {
		}
		protected override void ProcessCustomNoteRun(CYMENEX.IxriVik.Model.Endnote note) {
			// Once the run destination has an associated note, later custom note runs are ignored
			// instead of reaching the base handling.
			if (RunDestination.AssociatedNote != null)
				return;
			base.ProcessCustomNoteRun(note);
		}
		protected override void ProcessNoteRun(CYMENEX.IxriVik.Model.Endnote note) {
			PieceTable.InsertEndnoteRun(Importer.Position, note);
		}
		protected override bool TryGetNote(string id, out CYMENEX.IxriVik.Model.Endnote note) {
			// The cast requires the importer to be an OpenXmlImporter; any other
			// WordProcessingMLBaseImporter would throw InvalidCastException here.
			OpenXmlImporter openXmlImporter = (OpenXmlImporter)Importer;
			return openXmlImporter.Endnotes.TryGetValue(id, out note);
		}
	}
	#endregion
}
