/*
 * Manages a document's paragraph styles. It creates the default "Normal" style and, on request,
 * adds a footnote or endnote text style when no style with that name exists yet; each note style
 * is semihidden, with no spacing after, single line spacing at 240 and a double font size of 20.
 * When a style is deleted, other styles' next-style links to it are cleared, and paragraphs that
 * use it are moved to the default style index.
 */
using CYMENEX.IxriVik.Internal;
namespace CYMENEX.IxriVik.Model {
    #region ParagraphStyleCollection
    public class ParagraphStyleCollection : StyleCollectionBase<ParagraphStyle> {
		#region Fields
		public const int EmptyParagraphStyleIndex = 0;
		#endregion
		public ParagraphStyleCollection(DocumentModel documentModel)
			: base(documentModel) {
		}
		protected internal override ParagraphStyle CreateDefaultItem() {
			return new ParagraphStyle(DocumentModel, null, DefaultParagraphStyleName, true);
		}
		private ParagraphStyle CreateNoteTextStyle(string name) {
			ParagraphStyle style = new ParagraphStyle(DocumentModel, null, name, true);
			// The paragraph and character init blocks are nested inside the style's own
			// BeginInit/EndInit, so the style block closes last, after both property blocks.
			style.BeginInit();
			style.SemihiddenCore = true;
			style.ParagraphProperties.BeginInit();
			style.ParagraphProperties.SpacingAfter = 0;
			style.ParagraphProperties.LineSpacing = 240;
			style.ParagraphProperties.LineSpacingType = ParagraphLineSpacing.Single;
			style.ParagraphProperties.EndInit();
			style.CharacterProperties.BeginInit();
			style.CharacterProperties.DoubleFontSize = 20;
			style.CharacterProperties.DoubleFontSizeComplexScript = 20;
			style.CharacterProperties.EndInit();
			style.EndInit();
			return style;
		}
		protected override void NotifyDocumentStyleDeleting(ParagraphStyle style) {
			base.NotifyDocumentStyleDeleting(style);
			// Links are compared by reference and set to null, so no remaining style points at the
			// deleted one as its next style.
			int count = Count;
			for (int i = 0; i < count; i++)
				if ((object)this[i].NextParagraphStyle == (object)style)
					this[i].NextParagraphStyle = null;
		}
		protected override void NotifyPieceTableStyleDeleting(PieceTable pieceTable, ParagraphStyle style) {
			ParagraphCollection paragraphs = pieceTable.Paragraphs;
			ParagraphIndex paragraphCount = new ParagraphIndex(paragraphs.Count);
			// Paragraphs are reassigned to DefaultItemIndex, not removed, so the text keeps its
			// place and only loses the deleted formatting.
			for (ParagraphIndex i = ParagraphIndex.Zero; i < paragraphCount; i++)
				if ((object)paragraphs[i].ParagraphStyle == (object)style)
					paragraphs[i].ParagraphStyleIndex = DefaultItemIndex;
		}
		public bool ContainsModifiedStyles() {
			foreach (ParagraphStyle style in this) {
				// InnerRevisions may be null, which counts as unmodified; the loop stops at the
				// first style with a properties-change revision, and an empty collection returns
				// false.
				if (style.InnerRevisions?.PropertiesChangeRevision != null)
					return true;
			}
			return false;
		}
		public void EnsureFootnotesStyle() {
			EnsureNoteStyle(FootnoteTextStyleName);
		}
		public void EnsureEndnotesStyle() {
			EnsureNoteStyle(EndnoteTextStyleName);
		}
		void EnsureNoteStyle(string name) {
			// Lookup by name makes repeated calls add nothing, so each note style exists at most
			// once.
			ParagraphStyle footnoteTextStyle = GetStyleByName(name);
			if (footnoteTextStyle == null)
				Items.Add(CreateNoteTextStyle(name));
		}
		public static readonly string DefaultParagraphStyleName = "Normal";
		public static readonly string EndnoteTextStyleName = "Endnote Text";
		public static readonly string FootnoteTextStyleName = "Footnote Text";
	}
    #endregion
}
