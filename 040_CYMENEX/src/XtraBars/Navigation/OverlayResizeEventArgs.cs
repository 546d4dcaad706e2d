/*
 * Resize data for an overlay, with a control and a point. Allow starts true, so a handler must
 * clear it to veto.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraBars.Navigation {
	public class OverlayResizeEventArgs : EventArgs {
		public OverlayResizeEventArgs(Control control, Point point) {
			this.Control = control;
			this.Point = point;
			this.Allow = true;
		}
		public bool Allow { get; set; }
		public Control Control { get; set; }
		public Point Point { get; set; }
	}
}
