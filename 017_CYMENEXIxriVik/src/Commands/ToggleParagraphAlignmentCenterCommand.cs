/*
 * Defines the toggle that centers the selected paragraphs, or puts them back to left alignment
 * when they are already centered. IsCheckedValue decides whether an alignment counts as on, and
 * CreateModifier uses the UI state's Checked flag to choose the change to apply.
 */
using System.ComponentModel;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Localization;

namespace CYMENEX.IxriVik.Commands {
	public class ToggleParagraphAlignmentCenterCommand : ToggleChangeParagraphFormattingCommandBase<ParagraphAlignment> {
		public ToggleParagraphAlignmentCenterCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the ToggleParagraphAlignmentCenterCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleParagraphAlignmentCenter; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to ToggleParagraphAlignmentCenterCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ParagraphAlignmentCenter; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ParagraphAlignmentCenterDescription; } }
		[Description("Gets the name of the resource image corresponding to ToggleParagraphAlignmentCenterCommand.")]
		public override string ImageName { get { return "AlignCenter"; } }
		#endregion
		/// <summary>
		/// When the command is shown as checked, it builds a modifier with Left as both arguments,
		/// which turns centering off. Otherwise it passes Center as both arguments, which turns it
		/// on.
		/// </summary>
		protected internal override ParagraphPropertyModifier<ParagraphAlignment> CreateModifier(ICommandUIState state) {
			if (state.Checked)
				return new ParagraphAlignmentModifier(ParagraphAlignment.Left, ParagraphAlignment.Left);
			else
				return new ParagraphAlignmentModifier(ParagraphAlignment.Center, ParagraphAlignment.Center);
		}
		/// <summary>
		/// Only Center counts as checked. Any other alignment leaves the toggle off, so invoking it
		/// will center the paragraphs.
		/// </summary>
		protected internal override bool IsCheckedValue(ParagraphAlignment value) {
			return value == ParagraphAlignment.Center;
		}
		/// <summary>
		/// Two-letter key tip used to reach this command from the keyboard.
		/// </summary>
		public override string KeyTip {
			get { return "AC"; }
		}
	}
}
