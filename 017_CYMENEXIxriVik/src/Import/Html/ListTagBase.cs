/*
 * Maps HTML list tags onto document numbering lists. An opening tag starts a new list when none is
 * open and moves to the next level. Deleting the tag ends the list once the level index is
 * negative again.
 */
#region Using Directives

using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Internal;

#endregion

namespace CYMENEX.IxriVik.Import.Html {
	#region ListTagBase
	public abstract class ListTagBase : NumberingTagBase {
		protected ListTagBase(HtmlImporter importer)
			: base(importer) {
		}
		#region Paragraph Formatting
		protected internal override ParagraphFormattingOptions ApplyCssProperties() {
			int leftIndent = 0;
			ParagraphFormattingOptions options = new ParagraphFormattingOptions();
			if (DocumentFormatsHelper.ShouldInsertNumbering(DocumentModel)) {
				int initialLeftIndent = Importer.Position.ParagraphFormatting.LeftIndent;
				// The base CSS options are merged in first, so UseLeftIndent below reflects them.
				options.Value |= base.ApplyCssProperties().Value;
				// For example, a tab width of 720 and an inherited indent of 360 with
				// UseLeftIndent set give 1080.
				leftIndent = DocumentModel.DocumentSettings.DefaultTabWidth; 
				if(options.UseLeftIndent)
					leftIndent += initialLeftIndent;
			}
			if(DocumentFormatsHelper.ShouldInsertMultiLevelNumbering(DocumentModel) || Importer.Position.LevelIndex != 0)
				options.Value |= ApplyLeftIndent(leftIndent).Value;
			return options;
		}
		#endregion
		#region Process Tag
		protected internal override void OpenTagProcessCore() {
			if (!DocumentFormatsHelper.ShouldInsertNumbering(DocumentModel))
				return;
			// A negative level index means no list is open yet.
			if (Importer.Position.LevelIndex < 0) {
				CreateNewAbstractNumberingList();
				Importer.NumberingListImportHelper.BeginImportList();
			}
			// Without multi-level numbering, every nested list stays on level 0.
			Importer.Position.LevelIndex = DocumentFormatsHelper.ShouldInsertMultiLevelNumbering(DocumentModel) ? Importer.Position.LevelIndex + 1 : 0;
			Importer.NumberingListImportHelper.StartNewListLevel();
		}
		protected internal override void DeleteOldOpenTag() {
			base.DeleteOldOpenTag();
			if (Importer.Position.LevelIndex < 0)
				Importer.NumberingListImportHelper.EndImportList();
		}
		#endregion
	}
	#endregion
}
