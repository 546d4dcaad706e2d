/*
 * Builds arrays of command bar creators for the toolbar categories chosen in a flag set, and turns
 * each creator into a ribbon group or a classic bar inside a container. CreateBars adds one array
 * per set flag. The Get…BarCreators methods fix which creators each category has and in what
 * order. Virtual hooks let a subclass swap the file creator or add toolbox and table style groups,
 * and the overridable getters can replace whole categories.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Commands;
using CYMENEX.XtraBars.Commands.Design;
using CYMENEX.XtraBars.Commands.Internal;
using CYMENEX.XtraBars.Ribbon;
using CYMENEX.IxriVik.UI;
using CYMENEX.XtraEditors;

namespace CYMENEX.IxriVik.Internal {
	using CYMENEX.IxriVik;
	using CYMENEX.IxriVik.API.Native;
	using CYMENEX.IxriVik.Commands;
	public class RichEditBarGeneratorHelper {
		/// <summary>
		/// Handed to the font, styles, table border drawing, change tracking and floating picture
		/// style creators, which are the only ones that take it.
		/// </summary>
		readonly bool forceUpdateEdit;
		public RichEditBarGeneratorHelper(bool forceUpdateEdit = false) {
			this.forceUpdateEdit = forceUpdateEdit;
		}
		public List<ControlCommandBarCreator[]> CreateBars(RichEditToolbarType bars) {
			List<ControlCommandBarCreator[]> groups = new List<ControlCommandBarCreator[]>();
			// Arrays are appended in this fixed category order whatever the flag value, and a flag
			// counts only when all its bits are set. Home | Table gives two arrays, the five Home
			// creators and then the eight Table creators; a value with none of these flags gives
			// an empty list.
			if ((bars & RichEditToolbarType.File) == RichEditToolbarType.File) {
				groups.Add(GetFileBarCreators());
			}
			if ((bars & RichEditToolbarType.Home) == RichEditToolbarType.Home) {
				groups.Add(GetHomeBarCreators());
			}
			if ((bars & RichEditToolbarType.Insert) == RichEditToolbarType.Insert) {
				groups.Add(GetInsertBarCreators());
			}
			if ((bars & RichEditToolbarType.PageLayout) == RichEditToolbarType.PageLayout) {
				groups.Add(GetPageLayoutBarCreators());
			}
			if ((bars & RichEditToolbarType.References) == RichEditToolbarType.References) {
				groups.Add(GetDocumentReferencesBarCreators());
			}
			if ((bars & RichEditToolbarType.MailMerge) == RichEditToolbarType.MailMerge) {
				groups.Add(GetMailMergeBarCreators());
			}
			if ((bars & RichEditToolbarType.Review) == RichEditToolbarType.Review) {
				groups.Add(GetDocumentReviewBarCreators());
			}
			if ((bars & RichEditToolbarType.View) == RichEditToolbarType.View) {
				groups.Add(GetDocumentViewsBarCreators());
			}
			if ((bars & RichEditToolbarType.HeaderFooter) == RichEditToolbarType.HeaderFooter) {
				groups.Add(GetHeaderFooterBarCreators());
			}
			if ((bars & RichEditToolbarType.Table) == RichEditToolbarType.Table) {
				groups.Add(GetTableBarCreators());
			}
			if ((bars & RichEditToolbarType.FloatingObject) == RichEditToolbarType.FloatingObject) {
				groups.Add(GetFloatingObjectBarCreators());
			}
			return groups;
		}
		public virtual ControlCommandBarCreator[] GetFileBarCreators() {
			// The file group comes from an overridable hook and is always followed by the info
			// group.
			ControlCommandBarCreator filePageCommands = GetFileBarCreatorCore();
			ControlCommandBarCreator infoCommands = new RichEditInfoBarCreator();
			return new ControlCommandBarCreator[] { filePageCommands, infoCommands };
		}
		protected virtual ControlCommandBarCreator GetFileBarCreatorCore() {
			return new RichEditFileBarCreator();
		}
		public virtual ControlCommandBarCreator[] GetHomeBarCreators() {
			ControlCommandBarCreator clipboardCommands = new RichEditClipboardBarCreator();
			ControlCommandBarCreator fontCommands = new RichEditFontBarCreator(forceUpdateEdit);
			ControlCommandBarCreator paragraphCommands = new RichEditParagraphBarCreator();
			ControlCommandBarCreator stylesCommands = new RichEditStylesBarCreator(forceUpdateEdit);
			ControlCommandBarCreator editingCommands = new RichEditEditingBarCreator();
			return new ControlCommandBarCreator[] { clipboardCommands, fontCommands, paragraphCommands, stylesCommands, editingCommands };
		}
		public virtual ControlCommandBarCreator[] GetInsertBarCreators() {
			List<ControlCommandBarCreator> barCreators = new List<ControlCommandBarCreator>();
			barCreators.Add(new RichEditPagesBarCreator());
			barCreators.Add(new RichEditTablesBarCreator());
			barCreators.Add(new RichEditIllustrationsBarCreator());
			// A null toolbox group is skipped, so by default the Insert tab has seven groups; a
			// group from a subclass lands between illustrations and links.
			ControlCommandBarCreator toolboxGroup = GetToolboxBarCreator();
			if (toolboxGroup != null)
				barCreators.Add(toolboxGroup);
			barCreators.Add(new RichEditLinksBarCreator());
			barCreators.Add(new RichEditHeaderFooterBarCreator());
			barCreators.Add(new RichEditTextBarCreator());
			barCreators.Add(new RichEditSymbolsBarCreator());
			return barCreators.ToArray();
		}
		protected virtual ControlCommandBarCreator GetToolboxBarCreator() {
			return null;
		}
		/// <summary>
		/// This getter and the page layout, review, references and floating object getters are not
		/// virtual, so a subclass cannot replace those categories.
		/// </summary>
		public ControlCommandBarCreator[] GetHeaderFooterBarCreators() {
			ControlCommandBarCreator navigationCommands = new RichEditHeaderFooterToolsDesignNavigationBarCreator();
			ControlCommandBarCreator optionsCommands = new RichEditHeaderFooterToolsDesignOptionsBarCreator();
			ControlCommandBarCreator closeCommands = new RichEditHeaderFooterToolsDesignCloseBarCreator();
			return new ControlCommandBarCreator[] { navigationCommands, optionsCommands, closeCommands };
		}
		public virtual ControlCommandBarCreator[] GetTableBarCreators() {
			List<ControlCommandBarCreator> groups = new List<ControlCommandBarCreator>();
			groups.Add(new RichEditTableStyleOptionsBarCreator());
			groups.Add(new RichEditTableStylesBarCreator());
			// A table styles group from a subclass goes after the built-in styles and before
			// border drawing; null adds nothing.
			ControlCommandBarCreator snapTableStylesGroup = GetSnapTableStylesBarCreator();
			if (snapTableStylesGroup != null)
				groups.Add(snapTableStylesGroup);
			groups.Add(new RichEditTableDrawBordersBarCreator(forceUpdateEdit));
			groups.Add(new RichEditTableTableBarCreator());
			groups.Add(new RichEditTableRowsAndColumnsBarCreator());
			groups.Add(new RichEditTableMergeBarCreator());
			groups.Add(new RichEditTableCellSizeBarCreator());
			groups.Add(new RichEditTableAlignmentBarCreator());
			return groups.ToArray();
		}
		protected virtual ControlCommandBarCreator GetSnapTableStylesBarCreator() {
			return null;
		}
		public ControlCommandBarCreator[] GetPageLayoutBarCreators() {
			ControlCommandBarCreator pageSetupCommands = new RichEditPageSetupBarCreator();
			ControlCommandBarCreator pageBackgroundCommands = new RichEditPageBackgroundBarCreator();
			return new ControlCommandBarCreator[] { pageSetupCommands, pageBackgroundCommands };
		}
		public virtual ControlCommandBarCreator[] GetMailMergeBarCreators() {
			return new ControlCommandBarCreator[] { new RichEditMailMergeBarCreator() };
		}
		public virtual ControlCommandBarCreator[] GetDocumentViewsBarCreators() {
			return new ControlCommandBarCreator[] { new RichEditDocumentViewsBarCreator(), new RichEditShowBarCreator(), new RichEditZoomBarCreator() };
		}
		public ControlCommandBarCreator[] GetDocumentReviewBarCreators() {
			ControlCommandBarCreator proofingCommands = new RichEditDocumentProofingBarCreator();
			ControlCommandBarCreator languageCommands = new RichEditDocumentLanguageBarCreator();
			ControlCommandBarCreator protectionCommands = new RichEditDocumentProtectionBarCreator();
			ControlCommandBarCreator commentCommands = new RichEditDocumentCommentBarCreator();
			ControlCommandBarCreator trackingCommands = new RichEditDocumentTrackingBarCreator(forceUpdateEdit);
			ControlCommandBarCreator changesCommands = new RichEditDocumentChangesBarCreator();
			// Review groups come out in the order proofing, language, protection, comments,
			// tracking, changes.
			return new ControlCommandBarCreator[] { proofingCommands, languageCommands, protectionCommands, commentCommands, trackingCommands, changesCommands };
		}
		public ControlCommandBarCreator[] GetDocumentReferencesBarCreators() {
			ControlCommandBarCreator tableOfContentsCommands = new RichEditTableOfContentsBarCreator();
			ControlCommandBarCreator captionsCommands = new RichEditCaptionsBarCreator();
			ControlCommandBarCreator notesCommands = new RichEditNotesBarCreator();
			return new ControlCommandBarCreator[] { tableOfContentsCommands, captionsCommands, notesCommands };
		}
		public ControlCommandBarCreator[] GetFloatingObjectBarCreators() {
			ControlCommandBarCreator stylesCommands = new RichEditFloatingPictureShapeStylesBarCreator(forceUpdateEdit);
			ControlCommandBarCreator arrangeCommands = new RichEditFloatingPictureArrangeBarCreator();
			return new ControlCommandBarCreator[] { stylesCommands, arrangeCommands };
		}
		internal void AddControlCommandBarCreators(Component container, ControlCommandBarCreator[] creators, RichEditBarController controller) {
			foreach (ControlCommandBarCreator creator in creators) {
				// The manager type is chosen for each creator: a RibbonControl container gets
				// ribbon groups and any other container gets classic bars. Each creator is built
				// with a new runtime generation strategy.
				BarGenerationManagerBase<RichEditControl, RichEditCommandId> manager;
				if (container is RibbonControl)
					manager = new RichEditRibbonGenerationManager(creator, container, controller);
				else
					manager = new RichEditBarGenerationManager(creator, container, controller);
				manager.CreateBar(new RunTimeBarGenerationStrategy());
			}
		}
	}
}
