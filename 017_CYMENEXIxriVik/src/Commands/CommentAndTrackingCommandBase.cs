/*
 * Sets the shared UI state for comment and tracking menu commands. It checks the calling thread,
 * applies the Comments capability restriction, forces the item visible, then applies document
 * protection for the selected characters.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;
namespace CYMENEX.IxriVik.Commands {
	#region CommentAndTrackingCommandBase (abstract class)
	public abstract class CommentAndTrackingCommandBase : RichEditMenuItemSimpleCommand {
		protected CommentAndTrackingCommandBase(IRichEditControl control)
			: base(control) {
		}
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			CheckExecutedAtUIThread();
			ApplyCommandRestrictionOnEditableControl(state, Options.DocumentCapabilities.Comments);
			state.Visible = true;
			ApplyDocumentProtectionToSelectedCharacters(state);
		}
	}
	#endregion
}
