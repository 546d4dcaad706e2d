/*
 * Defines rich-edit commands that differ from their bases only in captions, IDs, image and
 * visibility. The two hyperlink commands reuse the hyperlink-form behaviour of
 * ShowHyperlinkFormCommand and supply only their string resources and command IDs. The two
 * numbering-list commands are a pair keyed on the direction of the paragraph that holds the
 * selection start. The plain one hides itself in right-to-left paragraphs and the Rtl one hides
 * itself in left-to-right paragraphs, so the two never appear together.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.Utils.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Forms;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Forms.Internal;
using CYMENEX.IxriVik.Localization;
using CYMENEX.Data;
using CYMENEX.Office.Utils.Commands;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Layout;
using CYMENEX.Office.Localization;
using CYMENEX.Office.Import.Rtf;
using CYMENEX.IxriVik.Import.Rtf;
using CYMENEX.IxriVik.Import;
using System.ComponentModel;
using CYMENEX.IxriVik.Rendering;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Services.Implementation;
using CYMENEX.Drawing;
namespace CYMENEX.IxriVik.Commands {
	#region EditHyperlinkCommand
	/// <summary>
	/// Opens the same hyperlink form as its base; only the caption, the description and the
	/// EditHyperlink ID set it apart.
	/// </summary>
	public class EditHyperlinkCommand : ShowHyperlinkFormCommand {
		public EditHyperlinkCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets a string resource identifier of a menu caption corresponding to EditHyperlinkCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_EditHyperlink; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_EditHyperlinkDescription; } }
		[Description("Gets the ID of the EditHyperlinkCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.EditHyperlink; } }
		#endregion
	}
	#endregion
	#region CreateHyperlinkContextMenuItemCommand
	/// <summary>
	/// Same form behaviour as its base, exposed under the CreateHyperlink ID with the plain
	/// Hyperlink caption and description.
	/// </summary>
	public class CreateHyperlinkContextMenuItemCommand : ShowHyperlinkFormCommand {
		#region Fields
		#endregion
		public CreateHyperlinkContextMenuItemCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_Hyperlink; } }
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_HyperlinkDescription; } }
		public override RichEditCommandId Id { get { return RichEditCommandId.CreateHyperlink; } }
		#endregion
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
		}
	}
	#endregion
	#region ShowNumberingListFormCommand
	public class ShowNumberingListFormCommand : ShowNumberingListFormCommandBase {
		public ShowNumberingListFormCommand(IRichEditControl control)
			: base(control) {
		}
		public override void UpdateUIState(ICommandUIState state) {
			base.UpdateUIState(state);
			// The base update runs first, so this direction check sets Visible last. Only the
			// paragraph at the selection start is examined, so a selection spanning paragraphs of
			// mixed direction is judged by its first paragraph.
			if (DocumentModel.ActivePieceTable.FindParagraph(DocumentModel.Selection.Start).RightToLeft)
				state.Visible = false;
		}
	}
	public class RtlShowNumberingListFormCommand : ShowNumberingListFormCommandBase {
		public RtlShowNumberingListFormCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.RtlShowNumberingListForm; } }
		[Description("")]
		public override string ImageName { get { return "ListBullets_RightToLeft"; } }
		#endregion
		public override void UpdateUIState(ICommandUIState state) {
			base.UpdateUIState(state);
			// Mirror of the check in ShowNumberingListFormCommand: this command stays visible only
			// when the paragraph at the selection start is right-to-left, so at most one of the
			// pair is shown.
			if (!DocumentModel.ActivePieceTable.FindParagraph(DocumentModel.Selection.Start).RightToLeft)
				state.Visible = false;
		}
	}
	#endregion
}
