/*
 * Base for the template auto-size helpers. GetBestHeight sums the main control height supplied by
 * a subclass, the visible search box height and the caller's padding. The search box and the
 * control below it share one border pixel. That is why the search height drops BorderWidth, and
 * why UpdatePartValuesPosition places the control one pixel above the search box's bottom. When
 * the search box is hidden, the control is stretched over the space the search box would use.
 */
using CYMENEX.Utils.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Filtering.Templates
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public abstract class SearchAutoSizeHelper
	{
		private readonly SearchControl searchControl;

		protected const int MaxRowCount = 10;
		protected const int BorderWidth = 1;

		public SearchAutoSizeHelper(SearchControl searchControl)
		{
			this.searchControl = searchControl;
		}

		public virtual int GetBestHeight(XtraUserControl template, int paddingVertical)
		{
			return CalcBestMainControlHeight(template) + CalcBestSearchHeight() + paddingVertical;
		}

		protected int CalcBestSearchHeight()
		{
			int result = 0;

			if (searchControl != null && searchControl.Visible)
			{
				// Subtracts one pixel for the shared border; a null or hidden search box adds 0.
				result = CalcBestControlHeight(searchControl) - BorderWidth;
			}

			return result;
		}

		internal static int CalcBestControlHeight(Control control)
		{
			return control.Height + control.Margin.Vertical;
		}

		internal static int CalcBestControlWidth(Control control)
		{
			return control.Width + control.Margin.Horizontal;
		}

		internal static void UpdatePartValuesPosition(Control control, SearchControl searchControl)
		{
			if (searchControl.Visible)
			{
				control.Top = searchControl.Bottom - BorderWidth;
				return;
			}

			// An anchored TableLayoutPanel with a parent fills the parent inside the parent's
			// vertical margins.
			if (control is TableLayoutPanel && control.Anchor != AnchorStyles.None && control.Parent != null)
			{
				control.Top = control.Parent.Margin.Top;
				control.Height = control.Parent.Height - control.Parent.Margin.Vertical;
				return;
			}

			// Otherwise the control grows upward by the search height less the shared border, e.g.
			// 22 px gives 21.
			control.Top -= searchControl.Height - BorderWidth;
			control.Height += searchControl.Height - BorderWidth;
		}

		protected abstract int CalcBestMainControlHeight(XtraUserControl template);
	}
}
