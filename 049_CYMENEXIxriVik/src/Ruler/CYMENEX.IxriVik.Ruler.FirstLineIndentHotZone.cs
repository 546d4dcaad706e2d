/*
 * Provides the draggable ruler marker for a paragraph's first-line indent. The marker sits at the
 * top of the ruler, and committing it executes a first-line indent command. The owning left-bottom
 * zone keeps this zone's pending value in step while the paragraph's left indent is dragged.
 */
using CYMENEX.IxriVik.Commands;

namespace CYMENEX.IxriVik.Ruler {
	#region FirstLineIndentHotZone
	public class FirstLineIndentHotZone : IndentHotZone {
		public FirstLineIndentHotZone(IHorizontalRulerControl control, System.Drawing.Rectangle bounds, int indent, int leftIndent) : base(control, bounds, indent) {
			SetNewValue(indent);
			LeftIndent = leftIndent;
		}
		public int LeftIndent { get; private set; }
		public override void Commit(RulerPosition rulerPosition) {
			// The command receives the offset from the left indent rather than an absolute
			// position. For example, NewIndent 720 and LeftIndent 360 send 360.
			new ChangeParagraphFirstLineIndentCommand(RichEditControl, NewIndent - LeftIndent).Execute();
		}
		protected override System.Drawing.Rectangle CalculateBounds(System.Drawing.Rectangle bounds) {
			System.Drawing.Size size = CalculateSize();
			// Lifting the top by the painter's top padding places the marker flush with the
			// ruler's upper edge.
			int y = RulerClientBounds.Top - ((IRulerControl2)HorizontalRulerControl).Painter.PaddingTop;
			return new System.Drawing.Rectangle(bounds.X - size.Width / 2, y, size.Width, size.Height);
		}
		public override RulerHotZone CreateEmptyClone() {
			return new FirstLineIndentHotZone(HorizontalRulerControl, Bounds, Indent, LeftIndent);
		}
	}
	#endregion
}
