/*
 * Event data for SVG image items: plain item events, mouse events, hovered-item queries and
 * cancelable selection changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors {
	public class SvgImageItemEventArgs : EventArgs {
		public SvgImageItemEventArgs(SvgImageItem item) {
			Item = item;
		}
		public SvgImageItem Item { get; }
	}

	public class SvgImageItemMouseEventArgs : SvgImageItemEventArgs {
		/// <summary>
		/// The wrapped mouse data; each mouse property below reads straight from it and throws if
		/// it is null.
		/// </summary>
		readonly MouseEventArgs args;

		[
		DXHelpExclude(true),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public SvgImageItemMouseEventArgs(SvgImageItem item, MouseEventArgs args) : base(item) {
			this.args = args;
		}

		public MouseButtons Button { get { return args.Button; } }
		public int X { get { return args.X; } }
		public int Y { get { return args.Y; } }
		public Point Location { get { return args.Location; } }
		/// <summary>
		/// Starts false; handlers set it to report that they handled the mouse event.
		/// </summary>
		public bool Handled { get; set; }
		[
		DXHelpExclude(true),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public int Clicks { get { return args.Clicks; } }
		[
		DXHelpExclude(true),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public int Delta { get { return args.Delta; } }
	}

	/// <summary>
	/// HoveredItem is settable, so a handler can pick a different item from the hit list or clear
	/// it.
	/// </summary>
	public class SvgImageQueryHoveredItemEventArgs : EventArgs {
		public SvgImageQueryHoveredItemEventArgs(SvgImageItem item, SvgImageItem[] hitItems) {
			HoveredItem = item;
			HitItems = hitItems;
		}
		public SvgImageItem HoveredItem { get; set; }
		public SvgImageItem[] HitItems { get; }
	}

	/// <summary>
	/// Cancel comes from CancelEventArgs, and Item may be replaced by handlers.
	/// </summary>
	public class SvgImageSelectionChangingEventArgs : CancelEventArgs {
		public SvgImageSelectionChangingEventArgs(SvgImageItem item, SvgImageSelectionChangeAction action) {
			Item = item;
			Action = action;
		}
		public SvgImageItem Item { get; set; }
		public SvgImageSelectionChangeAction Action { get; }
	}

}
