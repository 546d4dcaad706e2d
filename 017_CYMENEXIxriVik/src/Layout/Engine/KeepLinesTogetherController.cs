/*
 * Applies keep-lines-together flow control. When a paragraph that has this property is split past
 * its first row, the controller asks to roll back to that paragraph's first row in the current
 * column on the same page.
 */
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout.Engine {
	public class KeepLinesTogetherController : FlowControlBaseController {
		public KeepLinesTogetherController(ParagraphFormatter paragraphFormatter)
			: base(paragraphFormatter) {
		}
		/// <summary>
		/// No rollback is returned for a table position when UseWord2010Behavior is set, for a
		/// paragraph without the property, or on the paragraph's first row.
		/// </summary>
		protected override FlowControlRollbackPosition ShouldApplyCore(FlowControlCheckPosition position) {
			if (UseWord2010Behavior && position.IsInsideTable)
				return null;
			if (!position.Paragraph.KeepLinesTogether)
				return null;
			if (position.IsFirstParagraphRow)
				return null;
			int row = LineFormatter.FindParagraphFirstRow(position.Column, position.Paragraph);
			return CreateRollbackPosition(position.Page, position.Page, position.Column, row);
		}
		protected override IFlowControlStrategy CreateStrategy() {
			return ParagraphFormatter.CreateKeepLinesTogetherStrategy();
		}
		/// <summary>
		/// A position inside a table can always be cancelled; outside a table the base controller
		/// decides.
		/// </summary>
		public override bool CanCancel(FlowControlRollbackPosition position) {
			if (position.IsInsideTable)
				return true;
			return base.CanCancel(position);
		}
	}
}
