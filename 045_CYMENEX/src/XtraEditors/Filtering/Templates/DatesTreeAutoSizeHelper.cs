/*
 * Sizes a date-tree template made of a checked list and a search box. The helper has no more/fewer
 * buttons because null is passed for both, so the button row always adds 0. The list height is
 * derived from the editor's DateTimeRangeOptions.ItemCount or from the list's own items. The
 * border painter then turns that client height into outer bounds. A borderless list also gets a
 * one-pixel margin on each side.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Filtering.Templates
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class DatesTreeAutoSizeHelper : ButtonAutoSizeHelper
	{
		private readonly CheckedListBoxControl list;

		public DatesTreeAutoSizeHelper(XtraEditors.Filtering.Controls.DatesFilterTreeControl list, SearchControl search) : base(search, null, null)
		{
			this.list = list;
		}

		protected override int CalcBestMainControlHeight(XtraUserControl template)
		{
			// Fallback height used while the list has no handle and its view info cannot be
			// measured.
			int result = 17;

			if (list.IsHandleCreated)
			{
				result = CalcListBoxHeight(GetUserItemCount(template));
			}

			if (list.BorderStyle == XtraEditors.Controls.BorderStyles.NoBorder)
			{
				UpdateMarginLookupTemplateNoBorder(list);
			}

			result += list.Margin.Vertical;

			return result;
		}

		protected int GetUserItemCount(XtraUserControl template)
		{
			if (template.Parent is FilterUIEditorContainerEdit editor)
			{
				return editor.Properties.DateTimeRangeOptions.ItemCount;
			}

			return 0;
		}

		/// <summary>
		/// A positive user count fixes the row count; otherwise rows are capped at MaxRowCount,
		/// with at least 1, e.g. item height 18 and 25 items give min(180, 450) = 180.
		/// </summary>
		protected int CalcListBoxHeight(int userItemCount)
		{
			int result;

			if (userItemCount > 0)
			{
				result = list.ViewInfo.ItemHeight * userItemCount;
			}
			else
			{
				result = Math.Min(list.ViewInfo.ItemHeight * MaxRowCount, list.ViewInfo.ItemHeight
					* (list.ItemCount > 0 ? list.ItemCount : 1));
			}

			// Inflates the client rectangle by the border so the result is the outer height.
			return list.ViewInfo.BorderPainter.CalcBoundsByClientRectangle(new BorderObjectInfoArgs(list.ViewInfo?.GInfo?.Cache, new Rectangle(0, 0, list.ViewInfo.BestColumnWidth, result), null)).Height;
		}

		private void UpdateMarginLookupTemplateNoBorder(Control control)
		{
			Padding margin = control.Margin;
			// The bottom margin becomes 1 if it was 0, and 3 otherwise.
			int bottom = margin.Bottom == 0 ? BorderWidth : BorderWidth * 3;
			control.Margin = new Padding(BorderWidth, BorderWidth, BorderWidth, bottom);
		}
	}
}
