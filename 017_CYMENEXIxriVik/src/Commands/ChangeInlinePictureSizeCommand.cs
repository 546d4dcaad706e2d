/*
 * Adds no members of its own, so all of its sizing behaviour comes from
 * ChangeRectangularObjectSizeCommand, given the same control.
 */
namespace CYMENEX.IxriVik.Commands {
	#region ChangeInlinePictureSizeCommand
	public class ChangeInlinePictureSizeCommand : ChangeRectangularObjectSizeCommand {
		public ChangeInlinePictureSizeCommand(IRichEditControl control)
			: base(control) {
		}
	}
	#endregion
}
