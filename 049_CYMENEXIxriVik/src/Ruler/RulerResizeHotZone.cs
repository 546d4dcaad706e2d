/*
 * Two vertical-ruler hot zones let the user drag a section's top or bottom page margin. Each one
 * measures the mouse Y against the first active area, divides by the zoom, and converts the result
 * to model units. While the mouse moves, OnMoveCore builds a height-change command and calls
 * GetNewSection without executing it. Commit executes the same command with the final value, and a
 * double-click opens page setup.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal.Gdi;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Internal.PrintLayout;
using CYMENEX.IxriVik.Commands;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Internal;
namespace CYMENEX.IxriVik.Ruler {
	public class SectionTopResizerHotZone : SectionResizerHotZone {
		public SectionTopResizerHotZone(IVerticalRulerControl control, Rectangle bounds, int columnIndex)
			: base(control, bounds, columnIndex) {
		}
		protected internal override void OnMoveCore(RulerPosition rulerPosition) {
			int newValue = CalculateNewValue(rulerPosition);
			ChangeSectionHeightByTopCommand command = new ChangeSectionHeightByTopCommand(RichEditControl, SectionProperties, 0, newValue);
			// The command is not executed here, so the document changes only in Commit.
			command.GetNewSection(SectionProperties);
		}
		public override void Commit(RulerPosition rulerPosition) {
			int newValue = CalculateNewValue(rulerPosition);
			new ChangeSectionHeightByTopCommand(RichEditControl, SectionProperties, 0, newValue).Execute();
		}
		protected override int CalculateNewValue(RulerPosition rulerPosition) {
			var p = rulerPosition.MousePosition;
			// The top margin is the distance downward from the active area's top. For example, Y
			// 250, top 150 and zoom 2 give (250-150)/2 = 50 layout units before conversion. The
			// cast truncates toward zero.
			int margin = (int)((p.Y - RulerViewInfo.ActiveAreaCollection[0].Top) / ZoomFactor);
			return RulerViewInfo.ToDocumentLayoutUnitConverter.ToModelUnits(margin);
		}
		public override RulerHotZone CreateEmptyClone() {
			return new SectionTopResizerHotZone(VerticalRulerControl, Bounds, ColumnIndex);
		}
		protected internal override int GetVisualFeedbackValue(RulerPosition rulerPosition, PageViewInfo pageViewInfo) {
			// For the first column, the feedback is the section's current top margin converted
			// back to layout units, not the base class's value.
			if (ColumnIndex == 0)
				return RulerViewInfo.ToDocumentLayoutUnitConverter.ToLayoutUnits(SectionProperties.TopMargin);
			else
				return base.GetVisualFeedbackValue(rulerPosition, pageViewInfo);
		}
		public override void OnMouseDoubleClick() {
			new ShowPageSetupFormCommand(RichEditControl).Execute();
		}
	}
	public class SectionBottomResizerHotZone : SectionResizerHotZone {
		public SectionBottomResizerHotZone(IVerticalRulerControl control, Rectangle bounds, int columnIndex)
			: base(control, bounds, columnIndex) {
		}
		protected internal override void OnMoveCore(RulerPosition rulerPosition) {
			int newValue = CalculateNewValue(rulerPosition);
			ChangeSectionHeightByBottomCommand command = new ChangeSectionHeightByBottomCommand(RichEditControl, SectionProperties, 0, newValue);
			command.GetNewSection(SectionProperties);
		}
		public override void Commit(RulerPosition rulerPosition) {
			int newValue = CalculateNewValue(rulerPosition);
			new ChangeSectionHeightByBottomCommand(RichEditControl, SectionProperties, 0, newValue).Execute();
		}
		protected override int CalculateNewValue(RulerPosition rulerPosition) {
			var p = rulerPosition.MousePosition;
			// The bottom margin is measured upward from the active area's bottom. For example,
			// bottom 900, Y 800 and zoom 1 give 100 layout units.
			int margin = (int)((RulerViewInfo.ActiveAreaCollection[0].Bottom - p.Y) / ZoomFactor);
			return RulerViewInfo.ToDocumentLayoutUnitConverter.ToModelUnits(margin);
		}
		public override RulerHotZone CreateEmptyClone() {
			return new SectionBottomResizerHotZone(VerticalRulerControl, Bounds, ColumnIndex);
		}
		public override void OnMouseDoubleClick() {
			new ShowPageSetupFormCommand(RichEditControl).Execute();
		}
	}
}
