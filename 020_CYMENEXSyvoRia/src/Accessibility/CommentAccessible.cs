/*
 * Represents one cell comment as an accessible text element whose name is the comment text
 * assembled by the cell area and whose bounds are fixed at construction; once disposed, it reports
 * empty bounds and an Unavailable state.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Accessibility;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.TileLayout;
using CYMENEX.SyvoRia.TileLayout.View;
namespace CYMENEX.SyvoRia.Accessibility {
	#region CommentAccessible
	public class CommentAccessible : BaseAccessible {
		protected SpreadsheetControl spreadsheetControl;
		protected Rectangle rect;
		readonly string commentText;
		#region Constructors
		public CommentAccessible(SpreadsheetControl spreadsheetControl, Rectangle rect, string commentText) {
			this.spreadsheetControl = spreadsheetControl;
			this.rect = rect;
			this.commentText = commentText;
		}
		#endregion
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Text;
		}
		public override void Dispose() {
			spreadsheetControl = null;
			base.Dispose();
		}
		public override Rectangle ClientBounds {
			get {
				return IsDisposed ? Rectangle.Empty : rect;
			}
		}
		protected override AccessibleStates GetState() {
			if (IsDisposed)
				return AccessibleStates.Unavailable;
			return base.GetState();
		}
		protected override string GetName() {
			// The full comment text, one line per text run, is exposed as the name rather than as
			// a value.
			return commentText;
		}
	}
	#endregion
}
