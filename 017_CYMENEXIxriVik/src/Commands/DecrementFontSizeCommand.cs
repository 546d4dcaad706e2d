/*
 * Decreases the font size of the selected characters by giving the shared character-formatting
 * base a modifier. The overrides supply the command ID, menu caption, description and image name
 * that the UI shows.
 */
using System.ComponentModel;
using CYMENEX.IxriVik.Localization;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Commands {
	public class DecrementFontSizeCommand : ChangeCharacterFormattingCommandBase<int> {
		public DecrementFontSizeCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the DecrementFontSizeCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.DecrementFontSize; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to DecrementFontSizeCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_DecrementFontSize; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_DecreaseFontSizeDescription; } }
		[Description("Gets the name of the resource image corresponding to DecrementFontSizeCommand.")]
		public override string ImageName { get { return "FontSizeDecrease"; } }
		#endregion
		/// <summary>
		/// Returns 0 whatever the state is, because the size change is defined by the modifier
		/// returned below rather than by this value.
		/// </summary>
		protected internal override int GetValue(ICommandUIState state) { return 0; }
		/// <summary>
		/// Returns the shared DecrementFontSize modifier instead of building one from the UI state.
		/// </summary>
		protected internal override RunPropertyModifier<int> CreateModifier(ICommandUIState state) {
			return RunPropertyModifiers.DecrementFontSize;
		}
	}
}
