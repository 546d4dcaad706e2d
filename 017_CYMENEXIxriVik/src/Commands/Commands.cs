/*
 * Defines a mutable holder for table-cell split settings and three rich-edit commands that plug
 * into base command classes by overriding identifiers, captions and alignment values. The
 * hyphenation command flips the current checked state when it builds its modifier. The two cell
 * alignment commands each supply an unrotated vertical/paragraph alignment pair, plus one pair for
 * text rotated 90 degrees and one for 270 degrees, for their base class to use. The split
 * parameters carry column and row counts and merge options to whatever code performs the split.
 */
using CYMENEX.Utils.Commands;

namespace CYMENEX.IxriVik.Commands {
	#region SplitTableCellsParameters
	/// <summary>
	/// Plain data carrier: every field can be read and rewritten through its property, so a caller
	/// can adjust the counts after construction.
	/// </summary>
	public class SplitTableCellsParameters {
		int columnsCount;
		int rowsCount;
		bool mergeCellsBeforeSplit;
		/// <summary>
		/// Not set by the constructor, so it stays false until IsSelectedCellsSquare is assigned.
		/// </summary>
		bool isSelectedCellsSquare;
		/// <summary>
		/// Stored exactly as passed; nothing here ties it to mergeCellsBeforeSplit or to rowsCount.
		/// </summary>
		int rowCountAfterMerge;

		/// <summary>
		/// No validation is done, so zero or negative counts are stored unchanged.
		/// </summary>
		public SplitTableCellsParameters(int columnsCount, int rowsCount, bool mergeCellsBeforeSplit, int rowCountAfterMerge) {
			this.columnsCount = columnsCount;
			this.rowsCount = rowsCount;
			this.mergeCellsBeforeSplit = mergeCellsBeforeSplit;
			this.rowCountAfterMerge = rowCountAfterMerge;
		}
		public int ColumnsCount { get { return columnsCount; } set { columnsCount = value; } }
		public int RowsCount { get { return rowsCount; } set { rowsCount = value; } }
		public bool MergeCellsBeforeSplit { get { return mergeCellsBeforeSplit; } set { mergeCellsBeforeSplit = value; } }
		public bool IsSelectedCellsSquare { get { return isSelectedCellsSquare; } set { isSelectedCellsSquare = value; } }
		public int RowCountAfterMerge { get { return rowCountAfterMerge; } set { rowCountAfterMerge = value; } }
	}
	#endregion
	#region ToggleParagraphSuppressHyphenationCommand
	/// <summary>
	/// Toggles paragraph hyphenation suppression, with the bool value stored through a
	/// ParagraphSuppressHyphenationModifier.
	/// </summary>
	public class ToggleParagraphSuppressHyphenationCommand : ToggleChangeParagraphFormattingCommandBase<bool> {
		public ToggleParagraphSuppressHyphenationCommand(IRichEditControl control)
			: base(control) {
		}
		[System.ComponentModel.Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleParagraphSuppressHyphenation; } }
		public override CYMENEX.IxriVik.Localization.IxriVikStringId MenuCaptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_ParagraphSuppressHyphenation; } }
		public override CYMENEX.IxriVik.Localization.IxriVikStringId DescriptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_ParagraphSuppressHyphenationDescription; } }
		/// <summary>
		/// Builds a modifier with the opposite of the current checked state. If the UI shows the
		/// command checked (suppression on), the modifier gets false and turns suppression off; if
		/// unchecked, it gets true.
		/// </summary>
		protected internal override IxriVik.Model.ParagraphPropertyModifier<bool> CreateModifier(ICommandUIState state) {
			return new IxriVik.Model.ParagraphSuppressHyphenationModifier(!state.Checked);
		}
		/// <summary>
		/// A paragraph counts as checked when its suppression value is true, so the displayed state
		/// matches the stored flag directly.
		/// </summary>
		protected internal override bool IsCheckedValue(bool value) {
			return value;
		}
	}
	#endregion
	#region ToggleTableCellsBottomCenterAlignmentCommand
	/// <summary>
	/// Bottom-center preset: unrotated cells get vertical Bottom with paragraph Center.
	/// </summary>
	public class ToggleTableCellsBottomCenterAlignmentCommand : ToggleTableCellsContentHorizontalAlignmentCommand {
		public ToggleTableCellsBottomCenterAlignmentCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[System.ComponentModel.Description("Gets a string resource identifier of a menu caption corresponding to ToggleTableCellsBottomCenterAlignmentCommand.")]
		public override CYMENEX.IxriVik.Localization.IxriVikStringId MenuCaptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_ToggleTableCellsBottomCenterAlignment; } }
		[System.ComponentModel.Description("Gets a string resource identifier of a command description.")]
		public override CYMENEX.IxriVik.Localization.IxriVikStringId DescriptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_ToggleTableCellsBottomCenterAlignmentDescription; } }
		[System.ComponentModel.Description("Gets the ID of the ToggleTableCellsBottomCenterAlignmentCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleTableCellsBottomCenterAlignment; } }
		[System.ComponentModel.Description("Gets the name of the resource image corresponding to ToggleTableCellsBottomCenterAlignmentCommand.")]
		public override string ImageName { get { return "AlignBottomCenter"; } }
		/// <summary>
		/// Two-letter ribbon key tip for this preset.
		/// </summary>
		public override string KeyTip { get { return "BC"; } }
		protected internal override IxriVik.Model.VerticalAlignment CellVerticalAlignment { get { return IxriVik.Model.VerticalAlignment.Bottom; } }
		protected internal override IxriVik.Model.ParagraphAlignment ParagraphAlignment { get { return IxriVik.Model.ParagraphAlignment.Center; } }
		/// <summary>
		/// For text rotated 90 degrees the centering moves to the vertical axis, so vertical
		/// becomes Center and the bottom placement is expressed as paragraph Right.
		/// </summary>
		protected internal override IxriVik.Model.VerticalAlignment CellVerticalAlignmentRotate90 { get { return IxriVik.Model.VerticalAlignment.Center; } }
		protected internal override IxriVik.Model.ParagraphAlignment ParagraphAlignmentRotate90 { get { return IxriVik.Model.ParagraphAlignment.Right; } }
		/// <summary>
		/// For 270 degrees the vertical stays Center, but the paragraph side flips to Left,
		/// mirroring the 90-degree case.
		/// </summary>
		protected internal override IxriVik.Model.VerticalAlignment CellVerticalAlignmentRotate270 { get { return IxriVik.Model.VerticalAlignment.Center; } }
		protected internal override IxriVik.Model.ParagraphAlignment ParagraphAlignmentRotate270 { get { return IxriVik.Model.ParagraphAlignment.Left; } }
		#endregion
	}
	#endregion
	#region ToggleTableCellsBottomLeftAlignmentCommand
	/// <summary>
	/// Bottom-left preset: unrotated cells get vertical Bottom with paragraph Left.
	/// </summary>
	public class ToggleTableCellsBottomLeftAlignmentCommand : ToggleTableCellsContentHorizontalAlignmentCommand {
		public ToggleTableCellsBottomLeftAlignmentCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[System.ComponentModel.Description("Gets a string resource identifier of a menu caption corresponding to ToggleTableCellsBottomLeftAlignmentCommand.")]
		public override CYMENEX.IxriVik.Localization.IxriVikStringId MenuCaptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_ToggleTableCellsBottomLeftAlignment; } }
		[System.ComponentModel.Description("Gets a string resource identifier of a command description.")]
		public override CYMENEX.IxriVik.Localization.IxriVikStringId DescriptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_ToggleTableCellsBottomLeftAlignmentDescription; } }
		[System.ComponentModel.Description("Gets the ID of the ToggleTableCellsBottomLeftAlignmentCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleTableCellsBottomLeftAlignment; } }
		[System.ComponentModel.Description("Gets the name of the resource image corresponding to ToggleTableCellsBottomLeftAlignmentCommand.")]
		public override string ImageName { get { return "AlignBottomLeft"; } }
		public override string KeyTip { get { return "BL"; } }
		protected internal override IxriVik.Model.VerticalAlignment CellVerticalAlignment { get { return IxriVik.Model.VerticalAlignment.Bottom; } }
		protected internal override IxriVik.Model.ParagraphAlignment ParagraphAlignment { get { return IxriVik.Model.ParagraphAlignment.Left; } }
		/// <summary>
		/// Rotated 90 degrees, this preset maps to Bottom with paragraph Right, unlike
		/// bottom-center, which uses Center/Right for that rotation.
		/// </summary>
		protected internal override IxriVik.Model.VerticalAlignment CellVerticalAlignmentRotate90 { get { return IxriVik.Model.VerticalAlignment.Bottom; } }
		protected internal override IxriVik.Model.ParagraphAlignment ParagraphAlignmentRotate90 { get { return IxriVik.Model.ParagraphAlignment.Right; } }
		/// <summary>
		/// Rotated 270 degrees, the vertical value becomes Top with paragraph Left, the mirror of
		/// the 90-degree pair.
		/// </summary>
		protected internal override IxriVik.Model.VerticalAlignment CellVerticalAlignmentRotate270 { get { return IxriVik.Model.VerticalAlignment.Top; } }
		protected internal override IxriVik.Model.ParagraphAlignment ParagraphAlignmentRotate270 { get { return IxriVik.Model.ParagraphAlignment.Left; } }
		#endregion
	}
	#endregion
}
