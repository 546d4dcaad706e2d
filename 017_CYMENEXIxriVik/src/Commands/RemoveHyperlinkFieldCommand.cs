/*
 * Removes the hyperlink at the selection. ModifyHyperlinkCommandBase adds stricter UI checks to
 * the hyperlink base: the control must be editable with the hyperlink capability, protection on
 * the selected characters applies, and the source must report that it can be modified.
 * RemoveHyperlinkFieldCommand then deletes that source.
 */
using System.ComponentModel;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Commands;
using CYMENEX.Utils.Commands;
using Field = CYMENEX.IxriVik.Model.Field;
namespace CYMENEX.IxriVik.Commands {
	#region ModifyHyperlinkCommandBase
	public abstract class ModifyHyperlinkCommandBase : RichEditHyperlinkCommandBase {
		protected ModifyHyperlinkCommandBase(IRichEditControl control)
			: base(control) {
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			CheckExecutedAtUIThread();
			ApplyCommandRestrictionOnEditableControl(state, Options.DocumentCapabilities.Hyperlinks);
			ApplyDocumentProtectionToSelectedCharacters(state);
			// The &= keeps any disabling from the two restriction calls above. The null test comes
			// first, so CanModify is never called on a missing source, for example when the
			// selection spans two different hyperlinks.
			state.Enabled &= HyperlinkSource != null && HyperlinkSource.CanModify();
		}
	}
	#endregion
	public class RemoveHyperlinkFieldCommand : ModifyHyperlinkCommandBase {
		public RemoveHyperlinkFieldCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets a string resource identifier of a menu caption corresponding to RemoveHyperlinkFieldCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_RemoveHyperlink; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_RemoveHyperlinkDescription; } }
		[Description("Gets the ID of the RemoveHyperlinkFieldCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.RemoveHyperlink; } }
		[Description("Gets the name of the resource image corresponding to RemoveHyperlinkFieldCommand.")]
		public override string ImageName { get { return "DeleteHyperlink"; } }
		#endregion
		/// <summary>
		/// Relies on UpdateUIStateCore having enabled the command, which requires a non-null
		/// source.
		/// </summary>
		protected internal override void ExecuteCore() {
			HyperlinkSource.Delete();
		}
	}
}
