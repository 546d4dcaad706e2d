/*
 * Command groups that decide whether contextual tool sets are shown for a floating picture, a
 * table or a header/footer. RichEditToolsCommandGroup sets only Visible, from editability and the
 * subclass test IsToolsActive, and executing a group does nothing. Each subclass answers
 * IsToolsActive from the current selection.
 */
#region Using Directives

using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Services;
using CYMENEX.Export;

#endregion

namespace CYMENEX.IxriVik.Commands {
	public abstract class RichEditToolsCommandGroup : RichEditCommand {
		protected RichEditToolsCommandGroup(IRichEditControl control)
			: base(control) {
		}
		/// <summary>
		/// A group is never executed for an effect; it exists to drive visibility.
		/// </summary>
		public override void ForceExecute(ICommandUIState state) {
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// Enabled is left as the base state sets it. A control whose content is not editable
			// hides every group, whatever the selection.
			state.Visible = IsContentEditable && IsToolsActive();
		}
		/// <summary>
		/// Subclasses answer from the current selection. This is evaluated only when the content is
		/// editable, because of the short-circuit above.
		/// </summary>
		protected abstract bool IsToolsActive();
	}
	#region ToolsFloatingPictureCommandGroup
	public class ToolsFloatingPictureCommandGroup : RichEditToolsCommandGroup {
		public ToolsFloatingPictureCommandGroup(IRichEditControl control)
			: base(control) {
		}
		public override RichEditCommandId Id {
			get { return RichEditCommandId.ToolsFloatingPictureCommandGroup; }
		}
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_None; } }
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_None; } }
		protected override bool IsToolsActive() {
			Selection sel = DocumentModel.Selection;
			// A drawing object counts only when it is neither an embedded object nor a chart. For
			// example, a selected chart returns false even if IsDrawingObjectSelected is also
			// true.
			return sel.IsDrawingObjectSelected() && !sel.IsEmbeddedObjectSelected() && !sel.IsChartSelected();
		}
	}
	#endregion
	#region ToolsTableCommandGroup
	public class ToolsTableCommandGroup : RichEditToolsCommandGroup {
		public ToolsTableCommandGroup(IRichEditControl control)
			: base(control) {
		}
		public override RichEditCommandId Id {
			get { return RichEditCommandId.ToolsTableCommandGroup; }
		}
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_None; } }
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_None; } }
		protected override bool IsToolsActive() {
			// Active only when the entire selection sits in a single table. A selection that runs
			// from a table into body text keeps the group hidden.
			return Control.InnerControl.DocumentModel.Selection.IsWholeSelectionInOneTable();
		}
	}
	#endregion
	#region ToolsHeaderFooterCommandGroup
	public class ToolsHeaderFooterCommandGroup : RichEditToolsCommandGroup {
		public ToolsHeaderFooterCommandGroup(IRichEditControl control)
			: base(control) {
		}
		public override RichEditCommandId Id {
			get { return RichEditCommandId.ToolsHeaderFooterCommandGroup; }
		}
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_None; } }
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_None; } }
		protected override bool IsToolsActive() {
			// Active while the selection's piece table is a header or footer, that is, while
			// header or footer content is being edited.
			return Control.InnerControl.DocumentModel.Selection.PieceTable.IsHeaderFooter;
		}
	}
	#endregion
}
