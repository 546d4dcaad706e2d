/*
 * Applies a property change to one inline picture when the selection covers exactly one position
 * that holds a picture run. ChangeProperty checks the selected range, gets a modifier from the
 * subclass through CreateModifier, and applies it to that run. UpdateUIStateCore enables the
 * command only for editable content, and document protection on the selected characters is then
 * applied to that state.
 */
using CYMENEX.XtraPrinting;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Localization;
#region Commands
namespace CYMENEX.IxriVik.Commands {
	#region InlinePictureCommandBase (abstract class)
	public abstract class InlinePictureCommandBase<T> : SelectionBasedPropertyChangeCommandBase {
		protected internal abstract InlinePictureRunPropertyModifier<T> CreateModifier(ICommandUIState state);
		protected InlinePictureCommandBase(IRichEditControl control)
			: base(control) {
		}
		protected internal override DocumentModelChangeActions ChangeProperty(DocumentModelPosition start, DocumentModelPosition end, ICommandUIState state) {
			// A picture run takes up one position, so any range of another length is skipped,
			// including an empty caret range where end equals start.
			if (end.LogPosition - start.LogPosition != 1)
				return DocumentModelChangeActions.None;
			// The `as` cast yields null for text or other non-picture runs, and those are skipped.
			InlinePictureRun pictureRun = ActivePieceTable.Runs[start.RunIndex] as InlinePictureRun;
			if (pictureRun == null)
				return DocumentModelChangeActions.None;
			InlinePictureRunPropertyModifier<T> modifier = CreateModifier(state);
			modifier.ModifyPictureRun(pictureRun, start.RunIndex);
			return DocumentModelChangeActions.None;
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			state.Enabled = IsContentEditable;
			state.Visible = true;
			ApplyDocumentProtectionToSelectedCharacters(state);
		}
	}
	#endregion
}
#endregion
