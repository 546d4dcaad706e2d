/*
 * Provides the Fill Down editing command: it supplies the menu caption, description, command id
 * and image names, and leaves the fill itself to a RangeFillDownManager obtained from the shared
 * fill-command base.
 */
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Commands.Internal;
namespace CYMENEX.SyvoRia.Commands {
	#region EditingFillDownCommand
	public class EditingFillDownCommand : EditingFillCommandBase {
		public EditingFillDownCommand(ISpreadsheetControl control)
			: base(control) {
		}
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_EditingFillDown; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_EditingFillDownDescription; } }
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.EditingFillDown; } }
		public override string ImageName { get { return "EditingFillDown"; } }
		protected override string SvgImageName => "FillDown";
		/// <summary>
		/// Only this factory sets the fill direction; the other members give the command its
		/// identity and captions.
		/// </summary>
		protected override RangeFillManager CreateRangeFillManager() {
			return new RangeFillDownManager(ErrorHandler);
		}
	}
	#endregion
}
