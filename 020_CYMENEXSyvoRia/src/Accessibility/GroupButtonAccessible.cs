/*
 * Exposes an outline group button as an accessible push button, identified by its index into the
 * layout's group buttons. The button box is looked up again on every access, so bounds, name and
 * action follow the current layout. The default action runs outline commands inside a single
 * document-model update batch.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Accessibility;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Accessibility {
	#region GroupButtonAccessible
	public class GroupButtonAccessible : BaseAccessible {
		protected SpreadsheetControl spreadsheetControl;
		readonly int buttonIndex;
		public GroupButtonAccessible(SpreadsheetControl spreadsheetControl, int buttonIndex) {
			this.spreadsheetControl = spreadsheetControl;
			this.buttonIndex = buttonIndex;
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.PushButton;
		}
		public override void Dispose() {
			spreadsheetControl = null;
			base.Dispose();
		}
		/// <summary>
		/// Returns null when the control or its inner control is gone, which makes the bounds empty
		/// and the name blank.
		/// </summary>
		OutlineLevelBox Box {
			get {
				if (spreadsheetControl?.InnerControl == null)
					return null;
				return spreadsheetControl.InnerControl.DesignDocumentLayout.Groups.Buttons[buttonIndex];
			}
		}
		public override Rectangle ClientBounds {
			get {
				return Box?.Bounds ?? Rectangle.Empty;
			}
		}
		protected override AccessibleStates GetState() {
			if (IsDisposed)
				return AccessibleStates.Unavailable;
			return base.GetState();
		}
		protected override string GetDefaultAction() {
			return "Click";
		}
		public DocumentModel DocumentModel { get { return ((InnerSpreadsheetDocumentServer)spreadsheetControl.InnerControl).DocumentModel; } }
		protected override void DoDefaultAction() {
			// The batch is opened with BeginUpdate and closed with EndUpdate in a finally block,
			// so it also closes on the early return and when a command throws.
			base.DoDefaultAction();
			DocumentModel.BeginUpdate();
			try {
				// A header button switches the whole row or column outline to its level; any other
				// button expands, then collapses, the groups its box reports.
				if (Box.IsHeaderButton) {
					new OutlineLevelCommand(spreadsheetControl, Box.Level, Box.IsRowButton).Execute();
					return;
				}
				foreach (GroupItem group in Box.GetExpandingGroups())
					new ExpandGroupCommand(spreadsheetControl, group).Execute();
				foreach (GroupItem group in Box.GetCollapsingGroups())
					new CollapseGroupCommand(spreadsheetControl, group).Execute();
			} finally {
				DocumentModel.EndUpdate();
			}
		}
		protected override string GetName() {
			if (Box == null)
				return string.Empty;
			// For example, a collapsed header button for rows at level 2 is named "Group button
			// row Level:2 Collapsed".
			return "Group button " + (Box.IsRowButton ? "row" : "column") + (Box.IsHeaderButton ? " Level:" + Box.Level : "") + " " + (Box.IsCollapsedButton ? "Collapsed" : "Expanded");
		}
	}
	#endregion
}
