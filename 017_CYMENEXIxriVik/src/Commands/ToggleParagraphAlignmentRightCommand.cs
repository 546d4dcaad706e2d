/*
 * Toggles right alignment of the selected paragraphs, with a checked test that also takes the
 * paragraphs' right-to-left setting into account. CreateModifier uses the UI state's Checked flag
 * to choose the change. IsCheckedCore reads both the shared alignment and the shared direction of
 * the paragraphs in a range to decide that flag.
 */
using System.ComponentModel;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Localization;

namespace CYMENEX.IxriVik.Commands {
	public class ToggleParagraphAlignmentRightCommand : ToggleChangeParagraphFormattingCommandBase<ParagraphAlignment> {
		public ToggleParagraphAlignmentRightCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the ToggleParagraphAlignmentRightCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleParagraphAlignmentRight; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to ToggleParagraphAlignmentRightCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ParagraphAlignmentRight; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ParagraphAlignmentRightDescription; } }
		[Description("Gets the name of the resource image corresponding to ToggleParagraphAlignmentRightCommand.")]
		public override string ImageName { get { return "AlignRight"; } }
		#endregion
		/// <summary>
		/// When checked, the modifier is built from Left and Justify; when unchecked, from Right
		/// and Left. Unlike the center command, the two arguments differ here.
		/// </summary>
		protected internal override ParagraphPropertyModifier<ParagraphAlignment> CreateModifier(ICommandUIState state) {
			if (state.Checked)
				return new ParagraphAlignmentModifier(ParagraphAlignment.Left, ParagraphAlignment.Justify);
			else
				return new ParagraphAlignmentModifier(ParagraphAlignment.Right, ParagraphAlignment.Left);
		}
		protected internal override bool IsCheckedValue(ParagraphAlignment value) {
			return value == ParagraphAlignment.Right;
		}
		/// <summary>
		/// Reads the alignment and the right-to-left flag over the range from logPositionFrom to
		/// logPositionTo, then combines the two results.
		/// </summary>
		protected internal override bool IsCheckedCore(PieceTable pieceTable, DocumentLogPosition logPositionFrom, DocumentLogPosition logPositionTo, ParagraphPropertyModifier<ParagraphAlignment> modifier) {
			ParagraphAlignment? value = ObtainParagraphsPropertyValue(pieceTable, logPositionFrom, logPositionTo, modifier);
			bool? rtl = ObtainParagraphsRtl(pieceTable, logPositionFrom, logPositionTo);
			// Reports unchecked if either lookup returns no value. Otherwise the alignment's
			// integer value must be 0 for right-to-left paragraphs and 1 for left-to-right ones.
			// For example, rtl false with an alignment whose integer is 1 is checked, while rtl
			// true with that same alignment is not.
			return value.HasValue && rtl.HasValue && ((int)value.Value == ((rtl.Value) ? 0 : 1));
		}
		public override string KeyTip {
			get { return "AR"; }
		}
	}
}
