/*
 * Names a changed paragraph frame property, covering position, padding, size, wrapping and drop
 * cap; None is 0.
 */
namespace CYMENEX.IxriVik.Model {
	#region ParagraphFrameFormattingChangeType
	public enum ParagraphFrameFormattingChangeType {
		None, 
		HorizontalPosition, 
		VerticalPosition,
		HorizontalPadding,
		VerticalPadding,
		HorizontalRule,
		TextWrapType,
		X,
		Y,
		Width,
		Height,
		HorizontalPositionAlignment, 
		VerticalPositionAlignment,
		HorizontalPositionType,
		VerticalPositionType,
		DropCap,
		DropCapVerticalHeightInLines,
		LockFrameAnchorToParagraph,
		/// <summary>
		/// BatchUpdate is the last member, at 18.
		/// </summary>
		BatchUpdate
	}
	#endregion
}
