/*
 * Provides the ruler marker for a paragraph's right indent. Mouse positions inside the allowed
 * borders are converted to model indent values. Each new value also moves the marker to the
 * matching layout position, and committing the drag executes a right-indent command.
 */
using CYMENEX.IxriVik.Commands;

namespace CYMENEX.IxriVik.Ruler {
	#region RightIndentHotZone
	public class RightIndentHotZone : IndentHotZone {
		public RightIndentHotZone(IHorizontalRulerControl control, System.Drawing.Rectangle bounds, int indent) : base(control, bounds, indent) {
			// The base constructor's bounds are replaced here, so the marker sits on the ruler's
			// bottom edge and is centered on the given X.
			Bounds = CalculateBounds(bounds);
		}
		public override void Commit(RulerPosition rulerPosition) {
			new ChangeParagraphRightIndentCommand(RichEditControl, NewIndent).Execute();
		}
		protected override System.Drawing.Rectangle CalculateBounds(System.Drawing.Rectangle bounds) {
			var size = CalculateSize();
			int y = RulerClientBounds.Bottom - size.Height;
			return new System.Drawing.Rectangle(bounds.X - size.Width / 2, y, size.Width, size.Height);
		}
		public override RulerHotZone CreateEmptyClone() {
			return new RightIndentHotZone(HorizontalRulerControl, Bounds, Indent);
		}
		public override void OnMove(RulerPosition rulerPosition) {
			System.Drawing.Point screenPt = rulerPosition.MousePosition;
			// Mouse positions outside the borders are ignored, and the last valid value stays
			// pending.
			if (screenPt.X >= LeftBorder && screenPt.X <= RightBorder) {
				int newIndent = HorizontalRulerControl.ViewInfo.GetRightIndentModelPosition(screenPt.X);
				SetNewValue(newIndent);
			}
		}
		protected internal override void SetNewValue(int newIndent) {
			NewIndent = newIndent;
			// The model value is first converted to a layout X. CalculateBounds then centers the
			// marker on that X: a layout X of 400 with width 10 gives a left edge of 395.
			Bounds = new System.Drawing.Rectangle(HorizontalRulerControl.ViewInfo.GetRightIndentLayoutPosition(newIndent), Bounds.Y, Bounds.Width, Bounds.Height);
			Bounds = CalculateBounds(Bounds);
		}
	}
	#endregion
}
