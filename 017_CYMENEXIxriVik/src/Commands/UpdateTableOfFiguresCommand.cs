/*
 * Defines a command that inherits all table-of-contents update behaviour and changes only its
 * identity: its command id, caption and description resource ids, and key tip.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Internal.PrintLayout;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Layout.Engine.Formatter;

namespace CYMENEX.IxriVik.Commands {
	#region UpdateTableOfFiguresCommand

	public class UpdateTableOfFiguresCommand : UpdateTableOfContentsCommand {		
		public UpdateTableOfFiguresCommand(IRichEditControl control)
			: base(control) {
		}
		#region ICommand properties

		[System.ComponentModel.Description("Gets the ID of the UpdateTableOfFiguresCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.UpdateTableOfFigures; } }
		[System.ComponentModel.Description("Gets a string resource identifier of a menu caption corresponding to UpdateTableOfFiguresCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_UpdateTableOfFigures; } }
		[System.ComponentModel.Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_UpdateTableOfFiguresDescription; } }
		/// <summary>
		/// The key tip is the single letter V. Every other behaviour, including how the table is
		/// rebuilt, comes from UpdateTableOfContentsCommand.
		/// </summary>
		public override string KeyTip
		{
			get
			{
				return "V";
			}
		}
		#endregion
	}
	#endregion
}
