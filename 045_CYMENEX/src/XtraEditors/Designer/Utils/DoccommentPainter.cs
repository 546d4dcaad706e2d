/*
 * Keeps a child control docked along the bottom of its DXPropertyGridEx and draws a frame on it.
 * After the base window procedure handles each WM_PAINT (0xf), the control is resized to fill the
 * height left below the grid and a one-pixel outline is painted over it.
 */
using System.Windows.Forms;
using System.Drawing;

namespace CYMENEX.XtraEditors.Designer.Utils {
    class DoccommentPainter : NativeWindow {
		private System.Windows.Forms.Control control;
		DXPropertyGridEx Parent { get { return control.Parent as DXPropertyGridEx; } }
		public DoccommentPainter(Control control) {
			this.control = control;
		}
		protected override void WndProc(ref Message m) {
			base.WndProc(ref m);
			if (m.Msg == 0xf) {
				control.Bounds = new Rectangle(0, Parent.Height - Heigth - 1, Parent.Size.Width, Heigth);
				using (Graphics g = Graphics.FromHwnd(control.Handle))
					OnPaint(g);
			}
		}
		void OnPaint(Graphics g) {
			// Without AllowDrawBorder, the frame is drawn in the view back colour, so it blends
			// into the view.
			using(Pen pen = new Pen(Parent.AllowDrawBorder ? Parent.BorderColor : Parent.ViewBackColor, 1f)) {
				g.DrawRectangle(pen, new Rectangle(Point.Empty, new Size(control.Width - 1, control.Height - 1)));
				g.DrawLine(pen, Point.Empty, new Point(control.Width - 1, 0));
			}
		}
		/// <summary>
		/// For example, a parent 300 high, a grid view 200 high and a visible toolbar 25 high give
		/// 300-200-24 = 76, so the control's top lands at 300-76-1 = 223.
		/// </summary>
		int Heigth { get { return Parent.Height - Parent.GridView.Height - (Parent.ToolBarButtonPanel.Visible ? Parent.ToolBarButtonPanel.Height - 1 : 0); } }
       
    }
}
