/*
 * Provides the marker at the bottom of the ruler that drags a paragraph's left indent. It holds
 * references to the first-line zone and to a separately created left-indent zone. Each move passes
 * the new left indent to both of them, so the first line keeps its offset from the left indent.
 * AddLeftHotZone must run before AddFakeHotZone or OnMove, because both use the left-indent zone
 * that it creates and registers.
 */
using CYMENEX.IxriVik.Commands;

namespace CYMENEX.IxriVik.Ruler {
	#region LeftBottomHotZone
	public class LeftBottomHotZone : IndentHotZone {
		FirstLineIndentHotZone firstLineHotZone;
		LeftIndentHotZone leftIndentHotZone;
		public LeftBottomHotZone(IHorizontalRulerControl control, System.Drawing.Rectangle bounds, int indent, int rightBorder,
			FirstLineIndentHotZone firstLineIndentHotZone) : base(control, bounds, indent) {
				SetNewValue(indent);
				firstLineHotZone = firstLineIndentHotZone;
				RightBorder = rightBorder;
		}
		public FirstLineIndentHotZone FirstLineHotZone { get { return firstLineHotZone; } }
		protected internal virtual void AddLeftHotZone(System.Drawing.Rectangle bounds) {
			// The last argument is the first-line indent's current offset from this left indent.
			leftIndentHotZone = new LeftIndentHotZone(HorizontalRulerControl, bounds, Indent, this, firstLineHotZone.Indent - this.Indent);
			leftIndentHotZone.RightBorder = RightBorder;
			RulerViewInfo.HotZones.Add(leftIndentHotZone);
		}
		protected internal override void AddFakeHotZone() {
			// Fake zones are added for both dependent markers before this one, so all three
			// markers follow the drag together.
			firstLineHotZone.AddFakeHotZone();
			leftIndentHotZone.AddFakeHotZone();
			base.AddFakeHotZone();
		}
		public override void Commit(RulerPosition rulerPosition) {
			new ChangeParagraphLeftIndentCommand(RichEditControl, NewIndent).Execute();
		}
		protected override System.Drawing.Rectangle CalculateBounds(System.Drawing.Rectangle bounds) {
			System.Drawing.Size size = CalculateSize();
			// The bottom padding is added and the marker height subtracted, so the marker ends at
			// the padded bottom edge.
			int y = RulerClientBounds.Bottom + ((IRulerControl2)HorizontalRulerControl).Painter.PaddingBottom - size.Height;
			return new System.Drawing.Rectangle(bounds.X - size.Width / 2, y, size.Width, size.Height);
		}
		public LeftIndentHotZone LeftIndentHotZone { get { return leftIndentHotZone; } protected set { leftIndentHotZone = value; } }
		public override RulerHotZone CreateEmptyClone() {
			return new LeftBottomHotZone(HorizontalRulerControl, Bounds, Indent, RightBorder, firstLineHotZone);
		}
		public override void OnMove(RulerPosition rulerPosition) {
			System.Drawing.Point screenPt = rulerPosition.MousePosition;
			System.Drawing.Rectangle bounds = firstLineHotZone.Bounds;
			// The mouse X is shifted by the gap between the first-line marker and this marker. The
			// range test against the borders therefore applies to the first-line marker's
			// position.
			int leftBorderScreenoffsetCorrected = screenPt.X + bounds.Left - Bounds.Left;
			if (leftBorderScreenoffsetCorrected >= LeftBorder && leftBorderScreenoffsetCorrected <= RightBorder)
				base.OnMove(rulerPosition);
			// These updates run even when the base move was skipped, reusing whatever NewIndent
			// already holds. The first line shifts by the same delta: Indent 500, NewIndent 600
			// and first-line Indent 700 give 800.
			leftIndentHotZone.SetNewValue(NewIndent);
			firstLineHotZone.SetNewValue(firstLineHotZone.Indent + (NewIndent - Indent));
		}
	}
	#endregion
}
