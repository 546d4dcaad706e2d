/*
 * Base for laid-out elements that owns one bounds rectangle. Assigning Bounds goes through virtual
 * SetBounds so that subclasses can react. The Set and Move helpers write the field directly and
 * bypass that hook. The derived bounds views all default to the same rectangle.
 */
using System.Drawing;

namespace CYMENEX.IxriVik.Layout {
	public abstract class LayoutItem {
		#region Fields
		Rectangle bounds;
		#endregion
		#region Properties
		public Rectangle Bounds { get { return bounds; } set { SetBounds(value); } }
		public virtual Rectangle ActualSizeBounds { get { return bounds; } }
		public virtual Rectangle OutlineBounds { get { return bounds; } }
		public virtual Rectangle UnderlineBounds { get { return bounds; } }
		#endregion
		#region Methods
		public virtual void MoveVertically(int deltaY) {
			// Rectangle is a struct, so it is edited in the field itself. Doing this through the
			// Bounds property would only change a copy.
			this.bounds.Y += deltaY;
		}
		public virtual void MoveHorizontally(int deltaX) {
			this.bounds.X += deltaX;
		}
		protected virtual void SetBounds(Rectangle value) {
			bounds = value; 
		}
		public void SetWidth(int value) {
			bounds.Width = value;
		}
		public void SetHeight(int value) {
			bounds.Height = value;
		}
		public void SetY(int value) {
			bounds.Y = value;
		}
		public void SetX(int value) {
			bounds.X = value;
		}
		#endregion
	}
}
