/*
 * Sizes a filter tree template with an optional search box and no buttons. The tree height is a
 * row count times the item height. The row count comes from DateTimeRangeOptions.ItemCount, or
 * from the visible nodes capped at MaxRowCount. The border painter turns that into outer bounds,
 * measured through a GraphicsCache created and disposed per call with the tree's DPI.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Colors;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Filtering.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Filtering.Templates
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class TreeAutoSizeHelper : SearchAutoSizeHelper
	{
		private readonly FilterTreeControl tree;

		public TreeAutoSizeHelper(FilterTreeControl tree,
			SearchControl search) : base(search)
		{
			this.tree = tree;
		}

		protected override int CalcBestMainControlHeight(XtraUserControl template)
		{
			// Fallback height, scaled for DPI and touch, used before the tree has a handle.
			int result = ScaleUtils.ScaleContentWithTouchScale(20);

			if (tree.IsHandleCreated)
			{
				result = CalcTreeHeight(GetUserItemCount(template));
			}

			result += tree.Margin.Vertical;

			return result;
		}

		protected int CalcTreeHeight(int userItemCount)
		{
			int result;

			if (userItemCount > 0)
			{
				result = tree.ItemHeight * userItemCount;
			}
			else
			{
				// With no visible nodes, 3 rows are reserved, e.g. item height 20 and 15 visible
				// nodes give min(200, 300) = 200.
				result = Math.Min(tree.ItemHeight * MaxRowCount, tree.ItemHeight *
					(tree.VisibleNodeCount > 0 ? tree.VisibleNodeCount : 3));
			}

			using (GraphicsCache cache = new GraphicsCache(null, tree.ScaleDPI))
			{
				Rectangle rectangle = tree.BorderPainter.CalcBoundsByClientRectangle(
					new BorderObjectInfoArgs(cache, new Rectangle(0, 0,
					tree.Width, result), null));

				return rectangle.Height;
			}
		}

		protected int GetUserItemCount(XtraUserControl template)
		{
			if (template.Parent is FilterUIEditorContainerEdit editor)
			{
				return editor.Properties.DateTimeRangeOptions.ItemCount;
			}

			return 0;
		}
	}
}
