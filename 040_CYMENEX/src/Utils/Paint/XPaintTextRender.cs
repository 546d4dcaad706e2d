/*
 * Draws and measures text through TextRenderer (GDI) rather than GDI+ string drawing, translating
 * StringFormat or StringFormatInfo settings into TextFormatFlags. Overloads taking a raw
 * StringFormat wrap it in a StringFormatInfo and forward, and the measuring overloads all end in
 * the StringFormatInfo version with maxHeight defaulting to int.MaxValue. Drawing and measuring
 * both pass the font through ScaleFont and use the same flag conversion, so a measured size
 * matches the drawn layout. The static UseExpandTabs switch is read on every conversion, so it
 * affects all instances at once.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Text;
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Security;
using System.Windows.Forms;

namespace CYMENEX.Utils.Paint
{
	public class XPaintTextRender : XPaint
	{
		/// <summary>
		/// When true, each flag conversion adds ExpandTabs, changing both drawn and measured text.
		/// </summary>
		public static bool UseExpandTabs;

		protected override XPaint CreateInstance()
		{
			return new XPaintTextRender();
		}

		protected override void InternalDrawString(GraphicsCache cache, string s, Font font, Rectangle r, Brush foreBrush, StringFormatInfo strFormat)
		{
			// Nothing is drawn while the base class's static lock is set.
			if (XPaint.IsLockStringDrawing)
			{
				return;
			}
			if (!this.CanDraw(r))
			{
				return;
			}
			// TextRenderer takes one color, so only a SolidBrush keeps its color; any other brush,
			// or null, draws black.
			SolidBrush solidBrush = foreBrush as SolidBrush;
			Color foreColor = (solidBrush == null) ? Color.Black : solidBrush.Color;
			TextFormatFlags textFormatFlags = this.GetTextFormatFlags(strFormat);
			// The conversion always adds clipping and translate preservation; removing them means
			// DrawText does not apply the Graphics clip and translation to the device context.
			textFormatFlags &= ~(TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.PreserveGraphicsTranslateTransform);
			// The font is scaled exactly as in CalcTextSize so the measurement and the drawing
			// agree.
			TextRenderer.DrawText(cache.Graphics, s, this.ScaleFont(font), cache.CalcRectangle(r), foreColor, textFormatFlags);
		}

		protected override void InternalDrawString(GraphicsCache cache, string s, Font font, Rectangle r, Brush foreBrush, StringFormat strFormat)
		{
			this.InternalDrawString(cache, s, font, r, foreBrush, new StringFormatInfo(strFormat));
		}

		/// <summary>
		/// Example: Word trimming, Near alignment with right-to-left, Center line alignment and no
		/// NoWrap give EndEllipsis, Right, VerticalCenter, WordBreak and RightToLeft, plus the
		/// fixed flags below.
		/// </summary>
		protected TextFormatFlags GetTextFormatFlags(StringFormatInfo strFormat)
		{
			TextFormatFlags textFormatFlags = (TextFormatFlags)0;
			StringTrimming trimming = strFormat.Trimming;
			switch (trimming)
			{
			// TextRenderer has no plain character or word trimming, so both become an end
			// ellipsis.
			case StringTrimming.Character:
			case StringTrimming.Word:
			case StringTrimming.EllipsisCharacter:
				textFormatFlags |= TextFormatFlags.EndEllipsis;
				break;
			case StringTrimming.EllipsisPath:
				textFormatFlags |= TextFormatFlags.PathEllipsis;
				break;
			case StringTrimming.EllipsisWord:
				textFormatFlags |= TextFormatFlags.WordEllipsis;
				break;
			case StringTrimming.None:
				break;
			}
			// HotkeyPrefix.Show adds no flag, leaving TextRenderer's default prefix handling.
			switch (strFormat.HotkeyPrefix)
			{
			case HotkeyPrefix.None:
				textFormatFlags |= TextFormatFlags.NoPrefix;
				break;
			case HotkeyPrefix.Hide:
				textFormatFlags |= TextFormatFlags.HidePrefix;
				break;
			}
			StringFormatFlags formatFlags = strFormat.FormatFlags;
			// With right-to-left text, Near and Far swap sides.
			bool flag = (formatFlags & StringFormatFlags.DirectionRightToLeft) != 0;
			switch (strFormat.Alignment)
			{
			case StringAlignment.Center:
				textFormatFlags |= TextFormatFlags.HorizontalCenter;
				break;
			case StringAlignment.Near:
				textFormatFlags |= ((!flag) ? TextFormatFlags.Left : TextFormatFlags.Right);
				break;
			case StringAlignment.Far:
				textFormatFlags |= ((!flag) ? TextFormatFlags.Right : TextFormatFlags.Left);
				break;
			}
			switch (strFormat.LineAlignment)
			{
			case StringAlignment.Center:
				textFormatFlags |= TextFormatFlags.VerticalCenter;
				break;
			case StringAlignment.Near:
				textFormatFlags |= TextFormatFlags.Top;
				break;
			case StringAlignment.Far:
				textFormatFlags |= TextFormatFlags.Bottom;
				break;
			}
			// Wrapping stays on unless NoWrap is set.
			if ((formatFlags & StringFormatFlags.NoWrap) == 0)
			{
				textFormatFlags |= TextFormatFlags.WordBreak;
			}
			if (flag)
			{
				textFormatFlags |= TextFormatFlags.RightToLeft;
			}
			// These four flags are added whatever the input format is.
			textFormatFlags |= TextFormatFlags.NoPadding;
			textFormatFlags |= TextFormatFlags.PreserveGraphicsClipping;
			textFormatFlags |= TextFormatFlags.PreserveGraphicsTranslateTransform;
			textFormatFlags |= TextFormatFlags.TextBoxControl;
			if (XPaintTextRender.UseExpandTabs)
			{
				textFormatFlags |= TextFormatFlags.ExpandTabs;
			}
			return textFormatFlags;
		}

		/// <summary>
		/// Same mapping as the StringFormatInfo version, reading a raw StringFormat; the two must
		/// be changed together.
		/// </summary>
		protected TextFormatFlags GetTextFormatFlags(StringFormat strFormat)
		{
			TextFormatFlags textFormatFlags = (TextFormatFlags)0;
			StringTrimming trimming = strFormat.Trimming;
			switch (trimming)
			{
			case StringTrimming.Character:
			case StringTrimming.Word:
			case StringTrimming.EllipsisCharacter:
				textFormatFlags |= TextFormatFlags.EndEllipsis;
				break;
			case StringTrimming.EllipsisPath:
				textFormatFlags |= TextFormatFlags.PathEllipsis;
				break;
			case StringTrimming.EllipsisWord:
				textFormatFlags |= TextFormatFlags.WordEllipsis;
				break;
			case StringTrimming.None:
				break;
			}
			switch (strFormat.HotkeyPrefix)
			{
			case HotkeyPrefix.None:
				textFormatFlags |= TextFormatFlags.NoPrefix;
				break;
			case HotkeyPrefix.Hide:
				textFormatFlags |= TextFormatFlags.HidePrefix;
				break;
			}
			StringFormatFlags formatFlags = strFormat.FormatFlags;
			bool flag = (formatFlags & StringFormatFlags.DirectionRightToLeft) != 0;
			switch (strFormat.Alignment)
			{
			case StringAlignment.Center:
				textFormatFlags |= TextFormatFlags.HorizontalCenter;
				break;
			case StringAlignment.Near:
				textFormatFlags |= ((!flag) ? TextFormatFlags.Left : TextFormatFlags.Right);
				break;
			case StringAlignment.Far:
				textFormatFlags |= ((!flag) ? TextFormatFlags.Right : TextFormatFlags.Left);
				break;
			}
			switch (strFormat.LineAlignment)
			{
			case StringAlignment.Center:
				textFormatFlags |= TextFormatFlags.VerticalCenter;
				break;
			case StringAlignment.Near:
				textFormatFlags |= TextFormatFlags.Top;
				break;
			case StringAlignment.Far:
				textFormatFlags |= TextFormatFlags.Bottom;
				break;
			}
			if ((formatFlags & StringFormatFlags.NoWrap) == 0)
			{
				textFormatFlags |= TextFormatFlags.WordBreak;
			}
			if (flag)
			{
				textFormatFlags |= TextFormatFlags.RightToLeft;
			}
			textFormatFlags |= TextFormatFlags.NoPadding;
			textFormatFlags |= TextFormatFlags.PreserveGraphicsClipping;
			textFormatFlags |= TextFormatFlags.PreserveGraphicsTranslateTransform;
			textFormatFlags |= TextFormatFlags.TextBoxControl;
			if (XPaintTextRender.UseExpandTabs)
			{
				textFormatFlags |= TextFormatFlags.ExpandTabs;
			}
			return textFormatFlags;
		}

		public override SizeF CalcTextSize(Graphics g, string s, Font font, StringFormat strFormat, int maxWidth)
		{
			bool flag;
			// int.MaxValue means no height limit, and the cropped result is discarded.
			return this.CalcTextSize(g, s, font, strFormat, maxWidth, 2147483647, out flag);
		}

		public override SizeF CalcTextSize(Graphics g, string s, Font font, StringFormat strFormat, int maxWidth, int maxHeight)
		{
			bool flag;
			return this.CalcTextSize(g, s, font, strFormat, maxWidth, maxHeight, out flag);
		}

		public override SizeF CalcTextSize(Graphics g, string s, Font font, StringFormatInfo strFormat, int maxWidth, int maxHeight, out bool isCropped)
		{
			// A width of zero or less means unlimited, so maxWidth 0 becomes int.MaxValue.
			if (maxWidth < 1)
			{
				maxWidth = 2147483647;
			}
			font = this.ScaleFont(font);
			// Only the width limits layout here; the proposed height is 0.
			Size size = TextRenderer.MeasureText(g, s, font, new Size(maxWidth, 0), this.GetTextFormatFlags(strFormat));
			// A word that cannot be broken can measure wider than the limit; with maxWidth 100, a
			// width of 130 is cut to 100.
			if (maxWidth > 0 && maxWidth != 2147483647)
			{
				size.Width = Math.Min(maxWidth, size.Width);
			}
			isCropped = false;
			// For italic fonts the wider of the two measurements is kept. maxHeight and isCropped
			// come only from this branch, so for other fonts isCropped is always false.
			if ((font.Style & FontStyle.Italic) != FontStyle.Regular)
			{
				Size stringSize = TextUtils.GetStringSize(g, s, font, strFormat.StringFormat, maxWidth, maxHeight, out isCropped);
				if (size.Width < stringSize.Width)
				{
					size.Width = stringSize.Width;
				}
			}
			// The result is whole pixels, widened to SizeF.
			return new Size(size.Width, size.Height);
		}

		public override SizeF CalcTextSize(Graphics g, string s, Font font, StringFormat strFormat, int maxWidth, int maxHeight, out bool isCropped)
		{
			// The raw StringFormat is wrapped so the single measuring path is used.
			return this.CalcTextSize(g, s, font, new StringFormatInfo(strFormat), maxWidth, maxHeight, out isCropped);
		}

		public override SizeF CalcTextSize(Graphics g, string s, Font font, StringFormatInfo strFormat, int maxWidth)
		{
			bool flag;
			// Measures with no height limit and discards the cropped result.
			return this.CalcTextSize(g, s, font, strFormat, maxWidth, 2147483647, out flag);
		}
	}
}
