/*
 * Defines a paragraph-form command that inherits all its behaviour from ShowParagraphFormCommand.
 * It overrides only the menu caption, description, image name and command id, so it can appear as
 * a separate entry while running through the same base logic.
 */
using System.ComponentModel;
using CYMENEX.IxriVik.Localization;
namespace CYMENEX.IxriVik.Commands {
	#region ShowLineSpacingFormCommand
	public class ShowLineSpacingFormCommand : ShowParagraphFormCommand {
		public ShowLineSpacingFormCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets a string resource identifier of a menu caption corresponding to ShowLineSpacingFormCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ShowLineSpacingForm; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ShowLineSpacingFormDescription; } }
		[Description("Gets the name of the resource image corresponding to ShowLineSpacingFormCommand.")]
		public override string ImageName { get { return ""; } }
		[Description("Gets the ID of the ShowLineSpacingFormCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ShowLineSpacingForm; } }
		#endregion
	}
	#endregion
}
