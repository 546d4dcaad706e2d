/*
 * Sizes a lookup template made of a checked list, a search box and optional more/fewer buttons.
 * The main height comes from a row count, taken from LookupOptions.ItemCount or the list's items
 * and capped at MaxRowCount. Border and content padding are then added. Margins are adjusted
 * before they are read: a missing button row drops the bottom margin, and a borderless list gets
 * one-pixel margins. CheckParentBackColor is a separate static helper. It gives a borderless list
 * the background of its nearest non-transparent ancestor and keeps the text readable against it.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Colors;
using CYMENEX.Utils.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Filtering.Templates
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class LookupAutoSizeHelper : ButtonAutoSizeHelper
	{
		private readonly CheckedListBoxControl list;

		public LookupAutoSizeHelper(CheckedListBoxControl list, SearchControl search, SimpleButton more,
			SimpleButton fewer) : base(search, more, fewer)
		{
			this.list = list;
		}

		protected override int CalcBestMainControlHeight(XtraUserControl template)
		{
			int result = 17;

			if (list.IsHandleCreated)
			{
				result = CalcListBoxHeight(GetUserItemCount(template));
			}

			// Order matters: this zeroes the bottom margin first, so a borderless list then gets a
			// bottom of 1 rather than 3.
			if (!CalcAreButtonsAvailable(template))
			{
				CYMENEX.XtraEditors.Filtering.Templates.ButtonAutoSizeHelper.UpdateMarginLookupTemplateWithoutButtons(
					list);
			}

			if (list.BorderStyle == XtraEditors.Controls.BorderStyles.NoBorder)
			{
				UpdateMarginLookupTemplateNoBorder(list);
			}
			// The margin is read only after both adjustments so the returned height reflects them.
			result += list.Margin.Vertical;

			return result;
		}

		protected int GetUserItemCount(XtraUserControl template)
		{
			if (template.Parent is FilterUIEditorContainerEdit editor)
			{
				return editor.Properties.LookupOptions.ItemCount;
			}

			return 0;
		}

		/// <summary>
		/// Row count works like the dates helper, e.g. item height 20, user count 0 and 4 items
		/// give min(200, 80) = 80.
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

			// Column width is measured over at most the first 100 items.
			int bestColumnWidth = list.ViewInfo.CalcBestColumnWidth(Math.Min(100,
				list.ItemCount));

			BorderObjectInfoArgs info = new BorderObjectInfoArgs(list.ViewInfo?.GInfo?.Cache, 
				new Rectangle(0, 0, bestColumnWidth, result), null);

			Padding padding = list.ViewInfo.GetContentPadding();

			// Content padding is added on top of the border-inflated height.
			return list.ViewInfo.BorderPainter.CalcBoundsByClientRectangle(info).Height + padding.Vertical;
		}

		private void UpdateMarginLookupTemplateNoBorder(Control control)
		{
			Padding margin = control.Margin;
			int bottom = margin.Bottom == 0 ? BorderWidth : BorderWidth * 3;
			control.Margin = new Padding(BorderWidth, BorderWidth, BorderWidth, bottom);
		}

		public static void CheckParentBackColor(CheckedListBoxControl listBox)
		{
			if (listBox.BorderStyle == XtraEditors.Controls.BorderStyles.NoBorder)
			{
				ApplyParentBackColor(listBox, listBox.Parent);
			}
		}

		/// <summary>
		/// Walks up the parent chain and stops at the first opaque back color; if every ancestor is
		/// transparent, the list is left unchanged.
		/// </summary>
		private static void ApplyParentBackColor(CheckedListBoxControl listBox, Control parent)
		{
			while (parent != null)
			{
				if (parent.BackColor != Color.Transparent)
				{
					// Appearance is reset inside Begin/EndUpdate, and the inherited back color is
					// applied after the reset.
					listBox.Appearance.BeginUpdate();
					listBox.Appearance.Reset();
					listBox.BackColor = parent.BackColor;

					// The parent's fore color is copied only when the current text would be hard
					// to read on the new background.
					if (IsLowContrastColors(listBox.BackColor, listBox.ForeColor))
					{
						listBox.ForeColor = parent.ForeColor;
					}

					listBox.Appearance.EndUpdate();
					break;
				}
				parent = parent.Parent;
			}
		}

		/// <summary>
		/// Compares HSL lightness, e.g. back 0.9 and fore 0.8 differ by 0.1, which is below 0.2, so
		/// the pair counts as low contrast.
		/// </summary>
		private static bool IsLowContrastColors(Color backColor, Color foreColor)
		{
			HueSatLight backColorLight = CYMENEX.Utils.Colors.ColorConverter.FromColor(backColor);
			HueSatLight foreColorLight = CYMENEX.Utils.Colors.ColorConverter.FromColor(foreColor);
			double lightnessDelta = Math.Abs(backColorLight.Lightness - foreColorLight.Lightness);
			double minLightnessDelta = 0.2;

			return lightnessDelta < minLightnessDelta;
		}
	}
}
