using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors {
	/// <summary>
	/// Carries the color and alignment applied to a highlighted track range.
	/// </summary>
	public abstract class BaseScrollAnnotationsStyleEventArgs : EventArgs {
		protected BaseScrollAnnotationsStyleEventArgs(Color color, Alignment alignment) {
			Color = color;
			Alignment = alignment;
		}
		/// <summary>
		/// Gets or sets the color of the range of track.
		/// </summary>
		public Color Color { get; set; }
		/// <summary>
		/// Gets or sets the position of the range of track.
		/// </summary>
		public Alignment Alignment { get; set; }
	}
	/// <summary>
	/// The argument of the CustomDraw events.
	/// </summary>
	public class ScrollBarCustomDrawEventArgs : EventArgs {
		private readonly ScrollBarInfoArgs e;
		private Rectangle clipBounds;
		private bool handled;
		private Action defaultDraw;
		/// <summary>
		/// Highlights gathered during the event and painted once by DrawHighlight.
		/// </summary>
		private List<HighlightRegionInfo> regions;
		/// <summary>
		/// Initializes a new instance of the ScrollBarCustomDrawEventArgs class.
		/// </summary>
		/// <param name="e"></param>
		public ScrollBarCustomDrawEventArgs(ScrollBarInfoArgs e) {
			this.e = e;
			// Highlights are clipped against ClipBounds at the moment they are added, so changing
			// it affects only later additions.
			this.clipBounds = e.Bounds;
			this.handled = false;
			this.regions = new List<HighlightRegionInfo>();
		}
		/// <summary>
		/// Gets the scrollbar being drawn.
		/// </summary>
		public IScrollBar ScrollBar { get { return e.ScrollBar; } }
		/// <summary>
		/// Gets the paint information of the scrollbar.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public ScrollBarInfoArgs Info { get { return e; } }
		/// <summary>
		/// Gets a value indicating whether the scrollbar is horizontal.
		/// </summary>
		public bool Horizontal { get { return e.ScrollBar.ScrollBarType == ScrollBarType.Horizontal; } }
		/// <summary>
		/// Gets a graphics object used to paint.
		/// </summary>
		public GraphicsCache Cache { get { return e.Cache; } }
		/// <summary>
		/// Gets the bounding rectangle of the scrollbar.
		/// </summary>
		public Rectangle Bounds { get { return e.Bounds; } }
		/// <summary>
		/// Gets the bounding rectangle of the thumb button.
		/// </summary>
		public Rectangle ThumbBounds { get { return e.ThumbButtonBounds; } }
		/// <summary>
		/// Gets the bounding rectangle of the Dec button.
		/// </summary>
		public Rectangle DecButtonBounds { get { return e.DecButtonBounds; } }
		/// <summary>
		/// Gets the bounding rectangle of the Inc button.
		/// </summary>
		public Rectangle IncButtonBounds { get { return e.IncButtonBounds; } }
		/// <summary>
		/// Gets or sets the draw area.
		/// </summary>
		public Rectangle ClipBounds {
			get { return clipBounds; }
			set { clipBounds = value; }
		}
		/// <summary>
		/// Gets or sets a value indicating whether the event was handled and should not be performed by the default scrollbar.
		/// </summary>
		public bool Handled {
			get { return handled; }
			set { handled = value; }
		}
		internal void SetDefaultDraw(Action defaultDraw) {
			this.defaultDraw = defaultDraw;
		}
		/// <summary>
		/// Draws the scrollbar as the default scrollbar.
		/// </summary>
		public void DefaultDraw() {
			// Draws at most once and marks the event handled; does nothing if the handler already
			// set Handled or no default drawing was supplied.
			if(this.defaultDraw == null || Handled) return;
			Handled = true;
			defaultDraw();
		}
		internal void DrawHighlight() {
			if(regions.Count == 0) return;
			for(int i = 0; i < regions.Count; i++) {
				HighlightRegionInfo region = regions[i];
				Cache.FillRectangle(Cache.GetDXSkinColor(region.Color), region.Bounds);
			}
			// Cleared after painting, so each paint pass needs its highlights added again.
			regions.Clear();
		}
		/// <summary>
		/// Specifies the position of the scroll bar at track highlights.
		/// </summary>
		/// <remarks>
		/// Please refer to also HighlightPosition and HighlightRegion method.
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.ComponentModel.Browsable(false)]
		public void SetHighlight(IEnumerable<Rectangle> highlights, Color color) {
			foreach(var bounds in highlights) {
				// Rectangle.Intersect gives Rectangle.Empty when there is no overlap; such a
				// region is kept but fills nothing.
				regions.Add(new HighlightRegionInfo(Rectangle.Intersect(bounds, ClipBounds), color));
			}
		}
		/// <summary>
		/// Remove the specified position of the scroll bar at track highlights.
		/// </summary>
		/// <remarks>
		/// Please refer to also HighlightPosition and HighlightRegion method.
		/// </remarks>
		public void ResetHighight() {
			regions.Clear();
		}
		/// <summary>
		/// Specifies the position of the scroll bar at track highlights.
		/// </summary>
		/// <remarks>
		/// Please refer to also HightlighRegion method.
		/// </remarks>
		public void HighlightPosition(int position, Color color, Alignment alignment = Alignment.Default) {
			HighlightRegion(position, 0, color, alignment);
		}
		/// <summary>
		/// Specifies the highlights of the range of track. 
		/// </summary>
		public void HighlightRegion(int position, int length, Color color, Alignment alignment = Alignment.Default) {
			IScrollBar sb = e.ScrollBar;
			// Nothing is added when the scrollbar has no range (Maximum <= Minimum) or the
			// position lies past Maximum.
			if(sb == null || sb.Maximum <= sb.Minimum || position > sb.Maximum) return;
			int value = position - sb.Minimum;
			// Both ends count: Minimum 0 and Maximum 99 give an interval of 100.
			int interval = sb.Maximum - sb.Minimum + 1;
			Rectangle bounds = CalculateHighlightBounds(value, length, interval, alignment);
			regions.Add(new HighlightRegionInfo(Rectangle.Intersect(bounds, ClipBounds), color));
		}
		Rectangle CalculateHighlightBounds(int value, int length, int interval, Alignment alignment) {
			Rectangle contentBounds = GetContentBounds();
			if(e.ScrollBar.ScrollBarType == ScrollBarType.Vertical) {
				return CalculateVerticalHighlightBounds(value, length, interval, contentBounds, alignment);
			}
			return CalculateHorizontalHighlightBounds(value, length, interval, contentBounds, alignment);
		}
		Rectangle CalculateHorizontalHighlightBounds(int value, int length, int interval, Rectangle contentBounds, Alignment alignment) {
			// Proportional length, at least 1 pixel. Example: content width 200, length 10,
			// interval 100 gives 20.
			int width = Math.Max(1, contentBounds.Width * length / interval);
			int x;
			if(e.ViewInfo.IsRightToLeft) {
				// In right-to-left, positions are measured from the right edge.
				x = contentBounds.Right - contentBounds.Width * value / interval - width;
			} else {
				x = contentBounds.Left + contentBounds.Width * value / interval;
			}
			// A zero length marks a single position: a 2-pixel line scaled by DPI, centered on it
			// and kept inside the track. At 150% DPI it is 3 pixels wide starting at x - 1.
			if(length == 0) {
				width = (int)(DpiProvider.Default.DpiScaleFactor * 2);
				x = Math.Min(contentBounds.Right - width, Math.Max(contentBounds.Left, x - width / 2));
			}
			int y, height;
			switch(alignment) {
				case Alignment.Near:
					// Near and Far take a third of the thickness; Center takes what remains, so
					// the three parts sum exactly. Height 10 gives 3, 4 and 3.
					height = contentBounds.Height / 3;
					y = contentBounds.Top;
					break;
				case Alignment.Far:
					height = contentBounds.Height / 3;
					y = contentBounds.Bottom - height;
					break;
				case Alignment.Center:
					y = contentBounds.Top + contentBounds.Height / 3;
					height = contentBounds.Height - 2 * (contentBounds.Height / 3);
					break;
				default:
					y = contentBounds.Top;
					height = contentBounds.Height;
					break;
			}
			return new Rectangle(x, y, width, height);
		}
		Rectangle CalculateVerticalHighlightBounds(int value, int length, int interval, Rectangle contentBounds, Alignment alignment) {
			int y = contentBounds.Top + contentBounds.Height * value / interval;
			int height;
			if(length == 0) {
				height = (int)(DpiProvider.Default.DpiScaleFactor * 2);
				y = Math.Min(contentBounds.Bottom - height, Math.Max(contentBounds.Top, y - height / 2));
			} else {
				height = Math.Max(1, contentBounds.Height * length / interval);
			}
			int x, width;
			switch(alignment) {
				case Alignment.Near:
					x = contentBounds.Left;
					width = contentBounds.Width / 3;
					break;
				case Alignment.Far:
					width = contentBounds.Width / 3;
					x = contentBounds.Right - width;
					break;
				case Alignment.Center:
					x = contentBounds.Left + contentBounds.Width / 3;
					width = contentBounds.Width - 2 * (contentBounds.Width / 3);
					break;
				default:
					x = contentBounds.Left;
					width = contentBounds.Width;
					break;
			}
			return new Rectangle(x, y, width, height);
		}
		Rectangle GetContentBounds() {
			// Only IncButtonBounds is checked; with no buttons the whole scrollbar is the track.
			if(e.IncButtonBounds.IsEmpty) return e.Bounds;
			if(e.ScrollBar.ScrollBarType == ScrollBarType.Vertical) {
				// The track is the span between the Dec and Inc buttons.
				return new Rectangle(e.Bounds.Left, e.DecButtonBounds.Bottom, e.Bounds.Width, e.IncButtonBounds.Top - e.DecButtonBounds.Bottom);
			} else {
				if(e.ViewInfo.IsRightToLeft) {
					// In right-to-left, the Inc button sits on the left and the Dec button on the
					// right.
					return new Rectangle(e.IncButtonBounds.Right, e.Bounds.Top, e.DecButtonBounds.Left - e.IncButtonBounds.Right, e.Bounds.Height);
				} else {
					return new Rectangle(e.DecButtonBounds.Right, e.Bounds.Top, e.IncButtonBounds.Left - e.DecButtonBounds.Right, e.Bounds.Height);
				}
			}
		}
		sealed class HighlightRegionInfo {
			public readonly Rectangle Bounds;
			public readonly Color Color;
			public HighlightRegionInfo(Rectangle bounds, Color color) {
				Bounds = bounds;
				Color = color;
			}
		}
	}
}
