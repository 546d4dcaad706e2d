/*
 * Lays out, measures, hit-tests and paints the text of an editor document, one DocumentLine at a
 * time, using UniscribeStringInfo to shape text on a GDI device context. Calculate and the
 * CalculateLineCore overloads fill each line's blocks, character infos and bounds; the drawing,
 * caret and hit-test methods then read those results. All of them share the owner's bounds, scroll
 * position and alignment, plus the current GDIFontMetrics set through SetFont. SetFont must
 * therefore run before any measuring or drawing, because those paths read FontMetrics.Font and
 * FontMetrics.Height. Lines with blocks go through the segment-based paths; plain lines go through
 * the sub-line and character-info paths.
 */
using System;

using System.Collections.Generic;

using System.Runtime.InteropServices;





using System.Drawing;

using System.Drawing.Drawing2D;

using System.Drawing.Text;

using System.Drawing.Imaging;

using System.Windows.Forms;



using CYMENEX.XtraEditors.TextEdit;

using CYMENEX.XtraEditors.TextEditController.InputHandler;

using CYMENEX.XtraEditors.TextEditController.Win32;

using CYMENEX.Skins;

using CYMENEX.LookAndFeel;



using CYMENEX.Utils;

using CYMENEX.Utils.Drawing;

using CYMENEX.Utils.Drawing.Helpers;

using CYMENEX.Utils.Paint;

using CYMENEX.Utils.Text;

using CYMENEX.Utils.Colors;

using CYMENEX.Utils.TouchUI;



namespace CYMENEX.XtraEditors.TextEditController.Rendering.Uniscribe {

    /// <summary>
    /// Owns one font-metrics object and one lazily created layout calculator, and keeps every other
    /// setting on the owner. Each hdc it obtains is released in a finally block, and each font it
    /// selects into an hdc is swapped back the same way.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1822:Mark members as static", Justification = "<Pending>")]

	internal class UniscribeTextProvider : IDisposable {

		#region Fields

		/// <summary>
		/// Line height in pixels, filled by CheckLineHeight after the owner's CustomTextLineHeight
		/// event has had a chance to change it.
		/// </summary>
		int lineHeight;

		/// <summary>
		/// True when an event handler changed the height that the font metrics computed.
		/// </summary>
		bool isLineHeightCustomized;

		/// <summary>
		/// Source of bounds, scroll position, alignment, word-wrap, tab and password settings; none
		/// of them is cached here.
		/// </summary>
		protected internal readonly ITextEditPropertiesProvider Owner;

		/// <summary>
		/// Local alignment override; Default means the owner's alignment applies.
		/// </summary>
		HorzAlignment hAlignment;

		/// <summary>
		/// Metrics of the current font; null until SetFont runs, and disposed when it is replaced.
		/// </summary>
		GDIFontMetrics fontMetricsCore;

		/// <summary>
		/// Created on first use through the Calculator property, so subclasses can supply their
		/// own.
		/// </summary>
		DocumentLayoutCalculator calculator;

		#endregion

		public UniscribeTextProvider(ITextEditPropertiesProvider owner) {

			Owner = owner;

			hAlignment = HorzAlignment.Default;

		}

		#region IDisposable Members

		/// <summary>
		/// Disposes the metrics but leaves the field set, whereas Dispose goes through
		/// DisposeHelper with the field passed by reference.
		/// </summary>
		public void DisposeResources() {

			if(fontMetricsCore != null)

				fontMetricsCore.Dispose();

		}

		public void Dispose() {

			DisposeHelper.Dispose(ref fontMetricsCore);

		}

		#endregion

        [System.Security.SecuritySafeCritical]

        protected internal virtual BaseStringInfo GetStringInfo(GraphicsCache cache, IntPtr hdc, string text, int width, Font font, bool isPromptText) {

			// Password masking happens before shaping, so measurements match what is drawn.
			string displayText = CheckDisplayText(text, isPromptText);

			// A null font means text is shaped with whatever font the hdc already holds.
			if(font == null)

				return GetStringInfoCore(hdc, displayText, width);

			// The owner's font is selected for shaping only and is put back in the finally block,
			// leaving the caller's hdc as it was.
			IntPtr prevFont = CYMENEX.Utils.Drawing.Helpers.NativeMethods.SelectObject(hdc, GDIFontHandle.GetOrCreate(font));

			try {

				return GetStringInfoCore(hdc, displayText, width);

			}

			finally {

				CYMENEX.Utils.Drawing.Helpers.NativeMethods.SelectObject(hdc, prevFont);

			}

		}

		protected internal virtual bool ShouldUpdateLine(DocumentLine line) {

			// Shaping runs only while CharInfos is null, so a line is shaped once until something
			// clears its character infos.
			return line.CharInfos == null;

		}

		UniscribeStringInfo GetStringInfoCore(IntPtr hdc, string text, int width) {

			// Width is passed through unchanged; CalculateLineCore passes -1 and DrawLineCore
			// passes the sub-line or bounds width.
			return UniscribeStringInfo.Initialize(this, hdc, text, ActualTextPosition, IsRightToLeft, width, Owner.TabSpaceCount); 

		}

        protected internal virtual IntPtr GetHdc(GraphicsCache cache) {

			return cache.Graphics.GetHdc();

		}

        protected internal virtual void ReleaseHdc(GraphicsCache cache, IntPtr hdc) {

			cache.Graphics.ReleaseHdc(hdc);

		}

		internal bool IsFarTextPosition { get { return ActualTextPosition == StringAlignment.Far; } }



		protected internal bool IsRightToLeft { get { return Owner.IsRightToLeft; } }

		#region Align

		protected internal HorzAlignment HAlignment {

			// The local override wins unless it is Default, in which case the owner's alignment is
			// read on every call.
			get { return hAlignment == HorzAlignment.Default ? Owner.HAlignment : hAlignment; }

		}

		protected internal void SetHAlignment(HorzAlignment hAlignment) {

			this.hAlignment = hAlignment;

		}

		#endregion

		#region Bounds

		protected Rectangle TextAreaBounds { get { return Owner.TextAreaBounds; } }

		protected Rectangle TextBounds { get { return Owner.TextBounds; } }

		protected int TextXPos { get { return Owner.TextBounds.X; } }

		#endregion

		#region Trimming

		protected internal virtual int CheckDocumentTrimming(GraphicsCache cache, List<DocumentLine> lines, Rectangle bounds, Font font, int maxLineWidth) {

			// Trimming applies only when the widest line overflows the bounds, a trimming mode is
			// set and word wrap is off; otherwise the width comes back unchanged with no extra
			// pass.
			if(maxLineWidth <= bounds.Width || Trimming == StringTrimming.None || Owner.WordWrap)

				return maxLineWidth;

			// After the text has been trimmed, the whole document is laid out again so the
			// returned width reflects the shortened line.
			ProcessTrimmingCore(cache, lines, bounds, font);

			return Calculate(cache, lines);

		}

		protected virtual void ProcessTrimmingCore(GraphicsCache cache, List<DocumentLine> lines, Rectangle bounds, Font font) {

			StringTrimming trimming = Trimming;

			// Ellipsis width is measured only for the two ellipsis modes; the other modes cut text
			// with zero reserved width.
			int ellipsesWidth = (trimming == StringTrimming.EllipsisWord || trimming == StringTrimming.EllipsisCharacter) ? GetEllipsisWidth(cache, font) : 0;

			string text = null;

			int lastCharTrimmed = 0;

			// The text and last trimmed index are carried by reference from line to line, and the
			// loop stops at the first line the helper reports as trimmed, so at most one line's
			// text changes per call.
			foreach(DocumentLine line in lines) {

                if (DocumentTextLayoutHelper.ProcessTrimming(line.Text, line.CharInfos, 0, bounds.Width, ellipsesWidth, trimming, ref text, ref lastCharTrimmed)) {

					line.Text = text;

					return;

				}

			}

		}

		protected int TextYPos { get { return Owner.TextBounds.Y; }  }

		protected Point ScrollPosition { get { return Owner.ScrollPosition; } }

		#endregion

		public StringAlignment ActualTextPosition { get { return GetStringAlignment(HAlignment); } }

		protected internal StringAlignment GetStringAlignment(HorzAlignment alignment) {

			// Maps a logical alignment to a physical one. Center is always Center. In
			// right-to-left mode Near and Default become Far and anything else becomes Near; in
			// left-to-right mode only Far stays Far.
			if(alignment == HorzAlignment.Center)

				return StringAlignment.Center;

			if(IsRightToLeft) {

				if(alignment == HorzAlignment.Near || alignment == HorzAlignment.Default)

					return StringAlignment.Far;

				return StringAlignment.Near;

			}

			if(alignment == HorzAlignment.Far)

				return StringAlignment.Far;

			return StringAlignment.Near;

		}

		internal GDIFontMetrics FontMetrics { get { return fontMetricsCore; } }

		public void SetFont(Font fnt) { SetFontCore(fnt); }



		internal void SetFontCore(Font font, bool forceRegularStyle = false) {

			// The metrics are swapped only when GetOrCreate returns a different object; the old
			// one is disposed first. The line height is recomputed either way.
			GDIFontMetrics fm = GDIFontMetrics.GetOrCreate(font, forceRegularStyle);

			if(fm != fontMetricsCore) {

				if(fontMetricsCore != null) fontMetricsCore.Dispose();

				fontMetricsCore = fm;

			}

			CheckLineHeight();

		}

		protected internal void CheckLineHeight() {

			// FontMetrics must already be set, since this reads its Height.
			int calcHeight = FontMetrics.Height;

			TextEditCustomTextLineHeightEventArgs e = new TextEditCustomTextLineHeightEventArgs(calcHeight);

			// The event may replace the height. For example, metrics of 17 changed to 20 by a
			// handler give LineHeight 20 and IsLineHeightCustomized true.
			Owner.RaiseCustomTextLineHeight(e);

			lineHeight = e.Height;

			isLineHeightCustomized = calcHeight != lineHeight;

		}

		#region Ellipsis            

		protected virtual int GetEllipsisWidth(GraphicsCache cache, Font font) {

			// Takes the hdc straight from the Graphics rather than through the virtual GetHdc, so
			// subclasses overriding GetHdc do not affect this path.
			IntPtr hdc = cache.Graphics.GetHdc();

			try {

				return CalcEllipsisWidthCore(font, hdc);

			}

			finally {

				cache.Graphics.ReleaseHdc(hdc);

			}

		}

		int CalcEllipsisWidthCore(Font font, IntPtr hdc) {

			// With no font given, the ellipsis is measured in whatever font the hdc currently
			// holds.
			if(font == null) return UniscribeStringInfo.CalcEllipsisWidth(hdc);

			IntPtr prevFont = CYMENEX.Utils.Drawing.Helpers.NativeMethods.SelectObject(hdc, GDIFontHandle.GetOrCreate(font));

			try {

				return UniscribeStringInfo.CalcEllipsisWidth(hdc);

			}

			finally {

				CYMENEX.Utils.Drawing.Helpers.NativeMethods.SelectObject(hdc, prevFont);

			}

		}

		#endregion

        public int LineHeight { get { return lineHeight; } }

		public bool IsLineHeightCustomized { get { return isLineHeightCustomized; } }

		public virtual Point GetCPByChar(DocumentLine line, StringFormat format, int cp, bool trailing) {

			Block block;

			// Segment lookup only succeeds for lines with blocks; otherwise the plain sub-line
			// path below is used.
			Segment segment = GetDocumentPart(line, cp, out block);

			if(segment != null) {

				// The caret rectangle is cut down to the font height and aligned to the bottom of
				// the sub-line, so taller inline content does not stretch the caret.
				var segmentBounds = GetSegmentLineBounds(segment, line.Top, ScrollPosition, ActualTextPosition);
				segmentBounds.Y = segmentBounds.Bottom - FontMetrics.Height;
				segmentBounds.Height = FontMetrics.Height;



				int textStart = segment.StartIndex;

				int textLength = segment.Length;

				// A block that disallows navigation is treated as one unit: the caret snaps to
				// whichever edge is nearer. With start 10 and length 6, cp 13 gives 3 > 3, which
				// is false, so the near edge is used; cp 14 gives 4 > 3, so the far edge is used.
				// The two edges swap in right-to-left mode.
				if(!block.AllowNavigation) {

					if(trailing) cp++;

					if(cp - textStart > textLength / 2)

						return IsRightToLeft ? segmentBounds.Location : new Point(segmentBounds.Right, segmentBounds.Y);

					return IsRightToLeft ? new Point(segmentBounds.Right, segmentBounds.Y) : segmentBounds.Location;

				}

				Point pt = GetBlockCharPosition(line, format, cp, trailing, textStart, textLength, segmentBounds);

				// When the block has a content size, positions measured at the segment's best
				// width are rescaled to its actual width. For example, an offset of 40 with
				// BestWidth 100 and Size.Width 50 becomes 20.
				if(!block.ContentSize.IsEmpty && segment.BestWidth > 0) {

					pt.X = segmentBounds.X + (pt.X - segmentBounds.X) * segment.Size.Width / segment.BestWidth;

				}

				return pt;

			}

			else {

				// On the plain path, a trailing edge is expressed as the leading edge of the next
				// index.
				if(trailing) cp++;

				return GetCPByCharCore(line, format, cp);

			}

		}

		/// <summary>
		/// Finds the segment holding character index cp. If cp falls in a gap before segment j
		/// (with j above 0), the previous segment is returned. When the matching block yields no
		/// segment, it falls back to the last segment of the block that precedes it.
		/// </summary>
		Segment GetDocumentPart(DocumentLine line, int cp, out Block block) {

            Block[] blocks = line.Blocks;

			block = null;

			if(blocks == null) return null;

			for(int i = 0; i < blocks.Length; i++) {

				block = blocks[i];

				if(block.StartIndex <= cp && block.Length + block.StartIndex > cp) {

                    Segment[] segments = block.Segments;

					// Returning here leaves the out block set to the block that matched, with no
					// segment.
					if(segments == null) return null;

					for(int j = 0; j < segments.Length; j++) {

						Segment seg = segments[j];

						int sbStart = seg.StartIndex;

						if(sbStart > cp && j > 0)

							return segments[j - 1];

						if(sbStart <= cp && sbStart + seg.Length > cp)

							return seg;

					}

					// For a matching block that is not the first, the search stops and the
					// fallback below takes the previous block's last segment. For the first block
					// the loop keeps going, so the fallback uses the block the variable last held.
					if(i != 0) {

						block = blocks[i - 1];

						break;

					}

				}

			}

            if(block != null && block.Segments != null && block.Segments.Length > 0)

				return block.Segments[block.Segments.Length - 1];

			return null;

		}

		protected internal void UpdateBlockTextBounds(Block block, int lineTop, Point offset, StringAlignment align) {

            Segment[] segments = block.Segments;

			int segmentCount = segments.Length;

			// A block laid out earlier is only moved by the change in offset. For example, cached
			// (0,-20) and new (0,-40) shift both rectangles of every segment by (0,-20), which
			// avoids recomputing alignment.
			if(block.IsReady) {

				if(offset == block.CachedOffset)

					return;

				Point delta = new Point(offset.X - block.CachedOffset.X, offset.Y - block.CachedOffset.Y);

				block.CachedOffset = offset;

				for(int i = 0; i < segmentCount; i++) {

					Segment sb = segments[i];

					Rectangle r1 = sb.TextBounds;

					r1.Offset(delta);

					sb.TextBounds = r1;

					r1 = sb.Bounds;

					r1.Offset(delta);

					sb.Bounds = r1;

				}

			}

			else {

				Padding p = block.Padding;

                // Padding.All is 0 only when all four sides are 0, so any nonzero side triggers
                // DPI scaling.
                if (p.All != 0) p = Owner.ScaleDPI.ScalePadding(p);

                for (int i = 0; i < segmentCount; i++) {

					Segment sb = segments[i];

                    Rectangle r1 = GetSegmentTextBounds(sb, lineTop, offset, align);

					sb.TextBounds = r1;

					// Segments with no measurable text get empty bounds, so no padding is wrapped
					// around nothing.
					if(r1.IsEmpty ) {

						sb.Bounds = Rectangle.Empty;

					} else

						sb.Bounds = new Rectangle(r1.X - p.Left, r1.Y - p.Top, r1.Width + p.Horizontal, r1.Height + p.Vertical);

				}

				// The cached offset is stored with the ready flag so the next call can take the
				// shift-only path.
				block.IsReady = true;

				block.CachedOffset = offset;

			}

        }



        internal Rectangle GetSegmentTextBounds(Segment segment, int lineTop, Point offset, StringAlignment actualAlign) {

			Rectangle r = segment.LocalTextBounds;

			// Local bounds of zero or negative size give an empty rectangle that callers treat as
			// invisible.
			if(r.Width <= 0 || r.Height <= 0)

				return Rectangle.Empty;

			// For Far alignment the local X is measured back from the right edge by the sub-line
			// width. For Center, half the free width is added: an area 200 wide with a sub-line of
			// 120 shifts by 40.
			if(actualAlign == StringAlignment.Far)

				r.X -= segment.SubLineSize.Width;

			else if(actualAlign == StringAlignment.Center)

				r.X += (TextAreaBounds.Width - segment.SubLineSize.Width) / 2;

			r.X += offset.X;

			r.Y += offset.Y + lineTop;

			return r;

        }



        internal Rectangle GetSegmentLineBounds(Segment segment, int lineTop, Point offset, StringAlignment actualAlign) {

			var r = GetSegmentTextBounds(segment, lineTop, offset, actualAlign);

			// The rectangle keeps its bottom edge but takes the full sub-line height, so segments
			// on one sub-line share a top even when their text heights differ.
			var height = segment.SubLineSize.Height;
			r.Y = r.Bottom - height;
			r.Height = height;
			


			return r;

        }



        /// <summary>
        /// Point hit test over segments. A segment whose padded line bounds contain the point wins
        /// at once. Otherwise the nearest segment is picked, first by vertical distance to its
        /// centre row and then by horizontal distance to its nearer edge; that fallback is used
        /// only if allowUseNearBlock is set.
        /// </summary>
        Segment GetDocumentPart(DocumentLine line, Point localPosition, bool allowUseNearBlock, out Block block) {

            Block[] blocks = line.Blocks;

			block = null;

			if(blocks == null) return null;

			Segment result;

			Segment resultVSZero = null;

			Block blockVSZero = null;

			int minDelta = Int32.MaxValue;

			int minAbsoluteDelta = Int32.MaxValue;

			StringAlignment actualAlign = ActualTextPosition;

			for(int i = 0; i < blocks.Length; i++) {

				block = blocks[i];

				Segment[] blockSegments = block.Segments;

				Padding padding = block.Padding;

                if (padding.All != 0) padding = Owner.ScaleDPI.ScalePadding(padding);

                for (int j = 0; j < blockSegments.Length; j++) {

					result = blockSegments[j];

					Rectangle r = GetSegmentLineBounds(result, line.Top, ScrollPosition, actualAlign);

					// Only the horizontal padding widens the hit area; vertical hits use the
					// sub-line bounds unchanged.
					r.X -= padding.Left;

					r.Width += padding.Horizontal;

					if(r.Contains(localPosition))

						return result;

					int dX = Math.Min(Math.Abs(r.X - localPosition.X), Math.Abs(r.Right - localPosition.X));

					int dY = Math.Abs(r.Y + r.Height / 2 - localPosition.Y);

					// A closer row resets the horizontal best, so a segment on a nearer row always
					// beats a horizontally closer one on a farther row.
					if(dY < minDelta) {

						minAbsoluteDelta = Int32.MaxValue;

						minDelta = dY;

					}

					if(dY == minDelta && dX < minAbsoluteDelta) {

						minAbsoluteDelta = dX;

						resultVSZero = result;

						blockVSZero = block;

					}

				}

			}

			// With nearby blocks disallowed, a miss returns null for both the segment and the
			// block, even though a nearest segment was tracked.
			if(!allowUseNearBlock) {

				block = null;

				return null;

			}

			block = blockVSZero;

			return resultVSZero;

		}

		public virtual Point GetBlockCharPosition(DocumentLine line, StringFormat format, int index, bool trailing, int startIndex, int length, RectangleF bounds) {

			LineCharInfo[] charInfos = line.CharInfos;

			// An index past the end is clamped to the last character and treated as its trailing
			// edge, so a caret after the last character lands on its far side.
			if(index >= charInfos.Length) {

				index = charInfos.Length - 1;

				trailing = true;

			}

			LineCharInfo info = charInfos[index];

			int point = 0;

			int infoTrailing = info.Trailing;

			int infoLeading = info.Leading;

			// If the requested edge is the larger of the leading and trailing coordinates, the
			// character's own width is added to the result.
			if(trailing) {

				if(infoTrailing > infoLeading)

					point += info.Trailing - info.Leading;

			}

			else {

				if(infoLeading > infoTrailing)

					point += info.Leading - info.Trailing;

			}

			int from = Math.Min(infoTrailing, infoLeading);

			// The remaining offset comes from the line, measured over the segment's range from the
			// character's smaller coordinate and taking tab settings into account.
			point += line.GetSegmentWidth(startIndex, startIndex + length, Owner.TabSpaceCount, from);

			return new Point((int)bounds.X + point, (int)bounds.Y);

		}

		public virtual RectangleF[] GetBlockCharRects(DocumentLine line, StringFormat format, int startBlockIndex, int blockLength, RectangleF bounds, int startIndex, int length) {

			// startIndex arrives relative to the segment and becomes an absolute index here.
			startIndex += startBlockIndex;

			var minX = Int32.MaxValue;

			RectangleF first = RectangleF.Empty;

			RectangleF second = RectangleF.Empty;

			// The first pass finds the block's leftmost coordinate over all its characters and
			// collects selected characters into at most two runs. A character joins a run when it
			// touches the run's right edge or its left edge, so runs grow in either visual
			// direction.
			for(int i = startBlockIndex; i < startBlockIndex + blockLength; i++) {

				LineCharInfo info = line.CharInfos[i];

				int infoX = info.Leading;

				if(info.Trailing < infoX) infoX = info.Trailing;

				if(infoX < minX)

					minX = infoX;

				if(i < startIndex || i >= startIndex + length)

					continue;

				if(first.IsEmpty)

					first = new RectangleF(infoX, bounds.Y, info.Width, bounds.Height);

				else if(first.Right == infoX)

					first.Width += info.Width;

				else if(first.X - info.Width == infoX) {

					first.X -= info.Width;

					first.Width += info.Width;

				}

				else if(second.IsEmpty)

					second = new RectangleF(infoX, bounds.Y, info.Width, bounds.Height);

				else if(second.Right == infoX)

					second.Width += info.Width;

				else if(second.X - info.Width == infoX) {

					second.X -= info.Width;

					second.Width += info.Width;

				}

			}

            // The negated minimum becomes the base shift, so the run coordinates end up relative
            // to the block's left edge.
            minX = -minX;

            int firstDelta = minX, firstAddWidth = 0, secondDelta = minX, secondAddWidth = 0, tabOffset = 0, tabSpaceCount = Owner.TabSpaceCount;

			// When the owner gives no positive tab size, 8 columns are used.
			if(tabSpaceCount <= 0)

                tabSpaceCount = 8;

			for(int i = startBlockIndex; i < startBlockIndex + blockLength; i++) {

				LineCharInfo info = line.CharInfos[i];

				if(info.TabSpaceCount > 0) {

					int lo = Math.Min(info.Leading, info.Trailing);

					// A tab widens to reach the next tab stop. With tab size 4, a tab at relative
					// column 1 and no earlier offset gives tabCount 3; with Width 8 and
					// TabSpaceCount 1 it adds 8*3-8 = 16 pixels.
					int tabCount = tabSpaceCount - (i + tabOffset - startBlockIndex) % tabSpaceCount;

					int addWidth = info.Width / info.TabSpaceCount * tabCount - info.Width;

					// A tab lying before a run shifts the run; a tab inside a run widens it. The
					// two runs are adjusted independently.
					if(lo < first.X) firstDelta += addWidth;

					else if(lo < first.Right) firstAddWidth += addWidth;



					if(lo < second.X) secondDelta += addWidth;

					else if(lo < second.Right) secondAddWidth += addWidth;



					// Extra columns taken by this tab push the column count of later tabs forward.
					tabOffset += tabCount - 1;

				}

			}

			first.X += bounds.X + firstDelta;

			first.Width += firstAddWidth;

			// A single run returns a one-element array; two disjoint runs, as in mixed-direction
			// text, return both.
			if(second.IsEmpty)

				return new RectangleF[] { first };

			second.X += bounds.X + secondDelta;

			second.Width += secondAddWidth;

			return new RectangleF[] { first, second };

		}

		public virtual int GetBlockCharIndex(DocumentLine line, StringFormat format, Point position, bool isMousePosition, int startIndex, int length, RectangleF bounds, out bool isTrailing) {

			int minX = Int32.MaxValue;

			// The block's leftmost coordinate is found first, so character spans can be compared
			// against an X measured from the block bounds.
			for(int i = startIndex; i < startIndex + length; i++) {

				LineCharInfo info = line.CharInfos[i];

				int infoX = info.Leading;

                if (info.Trailing < infoX) infoX = info.Trailing;

                if (infoX < minX)

					minX = infoX;

			}

			float x = position.X - bounds.X;

			int leading, trailing;

			for(int i = startIndex; i < startIndex + length; i++) {

				LineCharInfo info = line.CharInfos[i];

				leading = info.Leading - minX;

				trailing = info.Trailing - minX;

				// Characters whose leading edge lies right of the trailing edge are right-to-left.
				// In both branches isTrailing is true when x is closer to the trailing edge.
				if(leading >= x && trailing <= x) {

					isTrailing = leading - x > x - trailing;

					return i;

				}

				if(trailing >= x && leading <= x) {

					isTrailing = x - leading > trailing - x;

					return i;

				}

			}

			// A point left of every character maps to the leading edge of the first; any other
			// miss maps to the trailing edge of the last.
			if(x < 0) {

				isTrailing = false;

				return startIndex;

			}

			isTrailing = true;

			return startIndex + length - 1;

		}



		#region Drawing & Hit-testing

		[System.Security.SecuritySafeCritical]

		public virtual Point GetCPByCharCore(DocumentLine line, StringFormat format, int cp) {

            Point p;

            // An empty line has no character infos, so the caret goes to the aligned start of the
            // measure bounds.
            if (String.IsNullOrEmpty(line.Text)) {

				Rectangle rect = GetTextMeasureBounds(line);

				return GetDefaultCharPosition(rect);

			}

            p = GetCharPosition(line, cp, false, IsRightToLeft);

            return CheckPosition(p);

		}

		protected Point GetDefaultCharPosition(Rectangle rect) {

            // Center puts the caret in the middle of the rectangle; Far combined with
            // right-to-left steps back one width from rect.X; every other case uses rect.X.
            if (HAlignment == HorzAlignment.Center)

                return new Point(rect.X + rect.Width / 2, rect.Y);

            if (HAlignment == HorzAlignment.Far && IsRightToLeft)

                return new Point(rect.X - rect.Width, rect.Y);

            return new Point(rect.X, rect.Y);

		}

		protected Point CheckPosition(Point pos) {

			// Clamps X into the text bounds. For far positioning TextBounds.X is treated as the
			// right edge: X 100 and width 50 give the range 51..100. Otherwise the range is
			// X..X+width-1.
			int width = TextBounds.Width;

			int textXPos = TextXPos;

            if (IsFarTextPosition) {

                if (pos.X > textXPos)

                    pos.X = textXPos;

                if (pos.X < textXPos - width + 1)

                    pos.X = textXPos - width + 1;

            }

            else {

                if (pos.X < textXPos)

                    pos.X = textXPos;

                if (pos.X > textXPos + width - 1)

                    pos.X = textXPos + width - 1;

            }

			return pos;

		}

		protected Rectangle GetTextMeasureBounds(DocumentLine line) {

			Rectangle rect = TextBounds;

			// The height is int.MaxValue, so only the top edge and width of this rectangle are
			// meaningful.
			return new Rectangle(rect.X, rect.Y + line.Top, rect.Width, int.MaxValue);

		}

		public virtual int GetCharIndexByPosition(DocumentLine line, StringFormat format, Point pos, bool isMousePosition, out bool trailing) {

			// Block hit testing works in global coordinates: the vertical scroll is added, and for
			// near positioning so is the text X origin.
			Point globalPos = new Point(pos.X, pos.Y + ScrollPosition.Y);

            if (!IsFarTextPosition)

                globalPos.X += TextXPos;

            int index;

			// Nearby blocks are allowed, so a line with any segments returns a block; the plain
			// path below runs when the line has no blocks or no segment was found.
			Block block = CalcBlockHitTestCore(line, globalPos, format, isMousePosition, true, out index, out trailing);

			if(block != null) {

				return index;

			}

			return GetCharIndexByPositionCore(line, format, pos, isMousePosition, out trailing);

        }



        public virtual Block CalcBlockHitTestCore(DocumentLine line, Point globalPos, StringFormat format, bool isMousePosition, bool allowUseNearBlock, out int charIndex, out bool trailing) {

			Block block;

			Segment segment = GetDocumentPart(line, globalPos, allowUseNearBlock, out block);

			if(segment == null) {

				trailing = false;

				charIndex = -1;

				return block;

			}

			Rectangle r = GetSegmentTextBounds(segment, line.Top, ScrollPosition, ActualTextPosition);

			int textStart = segment.StartIndex;

			int textLength = segment.Length;

			// A non-navigable block selects one end. The right half gives the last character's
			// trailing edge in left-to-right mode and the first character in right-to-left mode;
			// the left half gives the opposite.
			if(!block.AllowNavigation) {

				if(globalPos.X > r.X + r.Width / 2) {

					if(IsRightToLeft) {

						trailing = false;

						charIndex = textStart;

						return block;

					}

					trailing = true;

					charIndex = textStart + textLength - 1;

					return block;

				}

				if(IsRightToLeft) {

					trailing = true;

					charIndex = textStart + textLength - 1;

					return block;

				}

				trailing = false;

				charIndex = textStart;

				return block;

			}

			// The point is mapped from the actual width back to the best width, the inverse of the
			// scaling in GetCPByChar. For example, an offset of 20 with Size.Width 50 and
			// BestWidth 100 becomes 40.
			if(!block.ContentSize.IsEmpty) {

                if (segment.Size.Width > 0)

					globalPos.X = r.X + (globalPos.X - r.X) * segment.BestWidth / segment.Size.Width;

			}

			charIndex = GetBlockCharIndex(line, format, globalPos, isMousePosition, textStart, textLength, r, out trailing);

			return block;

		}

        public virtual int GetCharIndexByPositionCore(DocumentLine line, StringFormat format, Point pos, bool isMousePosition, out bool trailing) {

			int x = pos.X;

			if(IsFarTextPosition)

				x -= TextXPos;

			Point p = new Point(x, pos.Y);

            // The sub-line comes from the vertical offset divided by the font height, clamped to
            // the valid range. Top 40, height 16 and Y 75 give 35/16 = 2, reduced to
            // SubLineCount-1 if there are fewer sub-lines.
            int lineIndex = Math.Max(0, Math.Min(line.SubLineCount - 1, (p.Y - line.Top) / line.FontHeight));

            DocumentSubLineInfo subLine = line.SubLineList[lineIndex];

			int shift = 0;

			bool isCentered = HAlignment == HorzAlignment.Center;

			// Centred text starts half the free width in, so X is moved by that shift before the
			// character spans are compared.
			if(isCentered)

				shift = (TextBounds.Width - subLine.Width) / 2;

			p.X = p.X + (IsRightToLeft && !isCentered ? shift : -shift);

			// For far positioning, X is moved by the sub-line width so it lines up with the
			// coordinates of the character infos.
			if (IsFarTextPosition)

				p.X += subLine.Width;

			if(isMousePosition)

				return GetCharIndexByMousePositionCore(line, subLine, p, IsRightToLeft, out trailing);

			return GetCharIndexByPositionCore(line, subLine, p, IsRightToLeft, out trailing);

        }

		public virtual RectangleF[] GetCharRects(DocumentLine line, CharacterRange range, StringFormat stringFormat) {

			// An empty range gives no rectangles, even when the line has content.
			if(range.Length == 0)

#pragma warning disable 0618

                return EmptyArray<RectangleF>.Instance;

#pragma warning restore 0618

            Block[] document = line.Blocks;

            if(document != null)

                return GetBlocksCharRects(line, stringFormat, range, document);

            return GetCharRectsCore(line, range, stringFormat);

        }

        /// <summary>
        /// Builds selection rectangles over the line's segments, merging neighbours on the same row
        /// into one rectangle.
        /// </summary>
        RectangleF[] GetBlocksCharRects(DocumentLine line, StringFormat format, CharacterRange range, Block[] blocks) {

			List<RectangleF> result = new List<RectangleF>();

            RectangleF prevRect = RectangleF.Empty;

			int resultCount = 0;

			Rectangle textArea = TextAreaBounds;

			Point scrollPosition = ScrollPosition;

			StringAlignment actualAlign = ActualTextPosition;

			int subLine = -1;

			bool leftIsVisible = false;

			bool rightIsVisible = false;

			int len = blocks.Length;

			bool allowMultiline = Owner.WordWrap;

			for(int i = 0; i < len; i++) {

				Block b = blocks[i];

				bool blockIsOut = b.StartIndex + b.Length <= range.First;

				// Without word wrap the first block is always walked, even if it ends before the
				// range, so the visibility flags see the segments that scroll off to the left.
				if(!blockIsOut || (!allowMultiline && i == 0)) {

					Padding margin = b.Padding;

					if(margin.All != 0)

						margin = Owner.ScaleDPI.ScalePadding(margin);

                    Segment[] segments = b.Segments;

					int segmentsLen = segments.Length;

					for(int j = 0; j < segmentsLen; j++) {

						Segment seg = segments[j];

						int segmentSubLine = seg.SubLineIndex;

						if(!allowMultiline) {

							if(segmentSubLine != subLine) {

								subLine = segmentSubLine;

								leftIsVisible = false;

								rightIsVisible = false;

							}

							else if(leftIsVisible && rightIsVisible)

								return result.ToArray();

						}

						if(!blockIsOut && seg.StartIndex + seg.Length <= range.First)

							continue;

						if(seg.StartIndex >= range.First + range.Length)

							return result.ToArray();

						Rectangle segB = GetSegmentLineBounds(seg, line.Top, scrollPosition, actualAlign);

						segB.Y += (seg.SubLineSize.Height - seg.SubLineSize.ContentHeight) / 2;

                        // A segment fully inside the range is taken whole, padding included. A
                        // segment of a non-navigable block is also taken whole unless it starts at
                        // the range's last index or ends at its first index.
                        bool isMargin = seg.StartIndex >= range.First && !(seg.StartIndex + seg.Length > range.Length + range.First);

                        if (!isMargin && !b.AllowNavigation && seg.StartIndex != range.First + range.Length - 1 && seg.StartIndex + seg.Length - 1 != range.First) {

                            isMargin = true;

                        }

						if(isMargin) {

							segB.X -= margin.Left;

							segB.Width += margin.Horizontal;

						}

						if(allowMultiline == false) {

							if(segB.X <= textArea.X)

								leftIsVisible = true;

							if(segB.Right >= textArea.Right)

								rightIsVisible = true;

						}

						// Blocks before the range only feed the visibility checks above and add no
						// rectangles.
						if(blockIsOut) continue;

						if(isMargin) {

							// A rectangle on the same Y that touches the previous one on either
							// side is merged into it instead of being added.
							if(resultCount > 0 && prevRect.Y == segB.Y) {

								if(prevRect.X == segB.Right) {

									prevRect = new RectangleF(segB.X, segB.Y, segB.Width + prevRect.Width, segB.Height);

									result[resultCount - 1] = prevRect;

									continue;

								}

								else if(prevRect.Right == segB.X) {

									prevRect.Width += segB.Width;

									result[resultCount - 1] = prevRect;

									continue;

								}

							}

							resultCount++;

							prevRect = segB;

							result.Add(segB);

							continue;

						}

						// Builds a range relative to the segment. With range 12..15 and a segment
						// starting at 10 with length 8, index is 2 and length is min(8, 4-10+12-2)
						// = 4.
						int index = Math.Max(0, range.First - seg.StartIndex);

						int length = Math.Min(seg.Length, range.Length - seg.StartIndex + range.First - index);

						RectangleF[] rs = GetBlockCharRects(line, format, seg.StartIndex, seg.Length, segB, index, length);

						foreach(RectangleF r in rs) {

							RectangleF r2 = r;

							if(!b.ContentSize.IsEmpty && seg.BestWidth > 0) {

								int right = segB.X + ((int)r2.Right - segB.X) * seg.Size.Width / seg.BestWidth;

								r2.X = segB.X + (r2.X - segB.X) * seg.Size.Width / seg.BestWidth;

								r2.Width = right - r2.X;

							}

							r2.Height = seg.SubLineSize.Height;

							// A piece starting at the segment's left edge takes in the left
							// padding; one ending at the right edge takes in the right padding.
							if(r2.X == segB.X) {

								r2.X -= margin.Left;

								r2.Width += margin.Left;

							}

							else if(r2.Right == segB.Right)

								r2.Width += margin.Right;

							if(resultCount > 0 && prevRect.Y == r2.Y) {

								if(prevRect.X == r2.Right) {

									prevRect = new RectangleF(r2.X, r2.Y, r2.Width + prevRect.Width, r2.Height);

									result[resultCount - 1] = prevRect;

									continue;

								}

								else if(prevRect.Right == r2.X) {

									prevRect.Width += r2.Width;

									result[resultCount - 1] = prevRect;

									continue;

								}

							}

							resultCount++;

							prevRect = r2;

							result.Add(r2);

						}

					}

				}

			}

			return result.ToArray();

        }

		[System.Security.SecuritySafeCritical]

		public virtual RectangleF[] GetCharRectsCore(DocumentLine line, CharacterRange range, StringFormat stringFormat) {

			if(String.IsNullOrEmpty(line.Text) || range.Length == 0)

#pragma warning disable 0618

                return EmptyArray<RectangleF>.Instance;

#pragma warning restore 0618

            List<RectangleF> result = new List<RectangleF>();

            int lineStart = TextYPos + line.Top;

            // Plain lines take their rectangles from the layout helper, which uses the sub-line
            // list and character infos with the line's top offset by the text Y origin.
            List<RectangleF> bounds = DocumentTextLayoutHelper.GetRangeBounds(IntPtr.Zero, line.SubLineList, line.SubLineCount, line.Text,

                line.CharInfos, range.First, range.First + range.Length, lineStart, line.FontHeight, IsRightToLeft, HAlignment, IsFarTextPosition, TextXPos, TextAreaBounds.Width);

            for (int i = 0; i < bounds.Count; i++) {

                result.Add(bounds[i]);

            }

            return result.ToArray();

        }

		Point GetCharPosition(DocumentLine line, int index, bool trailing, bool isRightToLeft) {

			int subLineCount = line.SubLineCount;

			int lineYPos = line.Top + TextBounds.Y;

			// A line with no sub-lines puts the caret at X 0 on the line's row.
			if(subLineCount == 0)

				return new Point(0, lineYPos);

            for (int i = 0; i < subLineCount; i++) {

				DocumentSubLineInfo subLine = line.SubLineList[i];

				// An index before this sub-line snaps to its first character's leading edge.
				if(index < subLine.StartIndex) {

					index = subLine.StartIndex;

					trailing = false;

				}

				// An index at the sub-line's end with a leading edge becomes the last character's
				// trailing edge, keeping the caret on this row. Trailing requests and indices
				// further on move to the next sub-line.
				if(index >= subLine.StartIndex + subLine.Length) {

					if (trailing || index != subLine.StartIndex + subLine.Length)

						continue;

					index--;

					trailing = true;

				}

				int position = 0;

                DocumentCharInfo[] infos = line.GetCharInfo(subLine, isRightToLeft);

				if(infos.Length != 0) {

					DocumentCharInfo info = infos[index - subLine.StartIndex];

					position = trailing ? info.Trailing : info.Leading;

				}

				// For far positioning the coordinate is flipped within the sub-line width, less
				// any extra width.
				if(IsFarTextPosition)

					position = subLine.Width - position - subLine.ExtraWidth;

				position = DocumentTextLayoutHelper.CheckPosition(position, subLine.Width, isRightToLeft, HAlignment, IsFarTextPosition, TextXPos, TextAreaBounds.Width);

                return new Point(position, lineYPos + i * line.FontHeight);
            }

			DocumentSubLineInfo lastSubLine = line.SubLineList[subLineCount - 1];

			// If no sub-line holds the index, the caret goes to the end of the last sub-line.
			return new Point(DocumentTextLayoutHelper.CheckPosition(lastSubLine.Width, lastSubLine.Width, isRightToLeft, HAlignment, IsFarTextPosition, TextXPos, TextAreaBounds.Width), lineYPos + line.FontHeight * (subLineCount - 1));

		}

		int GetCharIndexByPositionCore(DocumentLine line, DocumentSubLineInfo subLine, Point position, bool isRightToLeft, out bool trailing) {

			trailing = false;

			int minIndex = -1;

			int minDelta = Int32.MaxValue;

			// An exact hit returns at once. Otherwise the character whose smaller edge is nearest
			// is remembered, and an empty sub-line leaves the result at -1.
			for(int i = subLine.StartIndex; i < subLine.StartIndex + subLine.Length; i++) {

                DocumentCharInfo info = line.GetCharInfo(subLine, isRightToLeft)[i - subLine.StartIndex];

				int leading = Math.Min(info.Trailing, info.Leading);

				int trailing2 = Math.Max(info.Trailing, info.Leading);

				if(leading <= position.X && position.X <= trailing2) {

                    if (info.Trailing - position.X < position.X - info.Leading)

						trailing = true;

					return i;

				}

				int delta = Math.Abs(leading - position.X);

				if(delta < minDelta) {

					minDelta = delta;

					minIndex = i;

				}

			}

			// A nearest match at the sub-line's first character takes whichever of its edges is
			// closer; any other nearest match is reported as trailing.
			if(minIndex == subLine.StartIndex) {

                DocumentCharInfo info = line.GetCharInfo(subLine, isRightToLeft)[0];

                if (Math.Abs(info.Trailing - position.X) < Math.Abs(info.Leading - position.X))

                    trailing = true;

            }

			else

				trailing = true;

			return minIndex;

		}

		int GetCharIndexByMousePositionCore(DocumentLine line, DocumentSubLineInfo subLine, Point position, bool isRightToLeft, out bool trailing) {

			trailing = false;

			int minIndex = subLine.StartIndex;

			int maxIndex = minIndex + subLine.Length - 1;

			// Points before the sub-line go to its first character in left-to-right mode, or to
			// the trailing edge of its last character in right-to-left mode.
			if(position.X < 0) {

				if(!IsRightToLeft)

					return minIndex;

				trailing = true;

				return maxIndex;

			}

			for(int i = minIndex; i <= maxIndex; i++) {

                DocumentCharInfo info = line.GetCharInfo(subLine, isRightToLeft)[i - minIndex];

				int leading = Math.Min(info.Trailing, info.Leading);

				int trailing2 = Math.Max(info.Trailing, info.Leading);

				if(leading <= position.X && position.X <= trailing2) {

					if(info.Trailing - position.X < position.X - info.Leading)

						trailing = true;

					return i;

				}

			}

			// Points beyond every character map the opposite way: the first character in
			// right-to-left mode, the trailing edge of the last in left-to-right mode.
			if(IsRightToLeft)

				return minIndex;

			trailing = true;

			return maxIndex;

		}

		#endregion

		#region Helper
        string CheckDisplayText(string text, bool isPromptText) {

            // Prompt text is never masked.
            if (isPromptText) return text;

            char passChar;

            if(!Owner.TryGetPasswordChar(out passChar))

				return text;

			// The mask has the same length as the text, so character indices stay valid after
			// masking.
			int charCount = text.Length;

			char[] passText = new char[charCount];

            for (int i = 0; i < charCount; i++) {

                passText[i] = passChar;

            }

            return new string(passText);

        }

        #endregion Helper

        #region Painting

        #region Blocks

        public virtual bool DrawBlocks(GraphicsCache cache, IntPtr hdc, Block[] blocks, Rectangle clipRect, Color foreColor, StringFormatInfo formatInfo) {

			// Returns false only when the line has no blocks, which makes DrawDocument fall back
			// to DrawText.
			if(blocks == null) return false;

			UserLookAndFeel lookAndFeel = Owner.LookAndFeel;

			for(var i = 0; i < blocks.Length; i++) {

				Block block = blocks[i];

				Segment[] segments = block.Segments;

				int segmentsLength = segments.Length;

				if(segmentsLength == 0) continue;

				int textStart = block.StartIndex;

				// A painter that reports it drew the foreground replaces the default text drawing
				// for the whole block.
				if(block.Painter != null) {

					block.Painter.SetParams(cache, hdc, this, formatInfo.StringFormat);

					if(block.Painter.DrawForeground(block))

						continue;

				}

				Color color = block.ForeColor;

                if (color.IsEmpty)

					color = foreColor;

				for(int j = 0; j < segmentsLength; j++) {

					Segment sb = segments[j];

					// Segment indices are absolute, so they are turned into offsets within the
					// block's text.
					string text = block.Text.Substring(sb.StartIndex - textStart, sb.Length);

					Rectangle textBounds = sb.TextBounds;

                    // Only the horizontal overlap with the clip is tested; vertical clipping is
                    // left to the caller.
                    if(textBounds.X <= clipRect.Right && textBounds.Right >= clipRect.X)

                        DrawBlockPart(cache, hdc, sb, color, formatInfo, textBounds, clipRect, text, lookAndFeel);

                }

			}

			return true;

		}

		protected virtual void DrawBlockPart(GraphicsCache cache, IntPtr hdc, Segment segment, Color foreColor, StringFormatInfo format, Rectangle bounds, Rectangle clipBounds, string text, UserLookAndFeel lookAndFeel) {

			// Draws with the current font metrics, whatever font the block carries.
			DrawLineCore(cache, hdc, text, bounds.Width, FontMetrics.Font, foreColor, format.StringFormat, bounds, clipBounds);

        }

        #endregion Blocks

		#region Text

		public virtual void DrawText(GraphicsCache cache, IntPtr hdc, DocumentLine line, Rectangle bounds, Color foreColor, StringFormat stringFormat) {


			if(line.SubLineList == null)

				return;



			Rectangle bnds = bounds;

			// For far positioning the bounds X is the right edge, so the rectangle is moved left
			// by its width.
			if(IsFarTextPosition)

				bnds.X -= bnds.Width;

			for(int i = 0; i < line.SubLineCount; i++) {

				DocumentSubLineInfo subLine = line.SubLineList[i];

				string drawString = line.Text.Substring(subLine.StartIndex, subLine.Length);

                DrawLineCore(cache, hdc, CheckDisplayText(drawString, line.IsPromptText), subLine.Width, FontMetrics.Font, foreColor, stringFormat, bnds, bnds);

				// Each sub-line moves down by the font height, not by the customizable LineHeight.
				bnds.Y += FontMetrics.Height;

			}



		}

		#endregion

        #region Document

        protected internal void DrawBackground(GraphicsCache cache, List<DocumentLine> lines, Point offset, bool useClipping) {

            GraphicsClipState clipState = null;

            Rectangle clipRect = TextAreaBounds;

            // The clip is set to the text area only when asked, and restored after the loop.
            if(useClipping)

                clipState = cache.SaveAndSetClip(clipRect, true);

            StringAlignment actualAlign = ActualTextPosition;

            for(int k = 0; k < lines.Count; k++) {

                DocumentLine line = lines[k];

                int lineTop = line.Top;

                int lineYPos = offset.Y + line.Top;

                // Lines wholly above or below the clip are skipped without recalculation.
                if(clipRect.Bottom < lineYPos) continue;

                if(clipRect.Y > lineYPos + line.Size.Height) continue;

                // Lines left dirty, for example by Calculate while they were off-screen, are laid
                // out here before their segment bounds are used.
                if(line.IsDirty) {

                    CalculateLineCore(cache, line, k);

                }

                Block[] blocks = line.Blocks;

                if(blocks != null) {

                    for(int i = 0; i < blocks.Length; i++) {

                        Block block = blocks[i];

                        Segment[] segments = block.Segments;

                        if(segments == null || segments.Length == 0) continue;

                        // Segment bounds must be updated before painting, since the fills below
                        // read segment.Bounds.
                        UpdateBlockTextBounds(block, lineTop, offset, actualAlign);

						if(block.Painter != null) {

							// No hdc is passed, so background painting goes through the
							// GraphicsCache path.
							block.Painter.SetParams(cache, IntPtr.Zero, this, null);

							if(block.Painter.DrawBackground(block))

								continue;

						}

						if(!block.BackColor.IsEmpty) {

							for(int j = 0; j < block.Segments.Length; j++) {

								Segment segment = block.Segments[j];

								// FillRectangleCore receives IntPtr.Zero, so it draws through the
								// cache with square corners.
								FillRectangleCore(cache, IntPtr.Zero, block.BackColor, segment.Bounds, 0);

							}

						}

                    }

                }

            }

            if(useClipping)

                cache.RestoreClipRelease(clipState);

        }

        protected internal Point GetScrolledTextPosition() {

            return new Point(TextXPos, ScrollPosition.Y);

        }

        protected internal void DrawDocument(GraphicsCache cache, List<DocumentLine> lines, Color foreColor, int width, Point position, bool useClipping = true) {

            int count = lines.Count;

            if(count == 0)

                return;

            Rectangle clipRect = TextAreaBounds;

            // The string format and one hdc are shared by all lines and released when the loop
            // ends.
            using(StringFormat format = CreateStringFormat()) {

                StringFormatInfo formatInfo = new StringFormatInfo(format);

                IntPtr hdc = GetHdc(cache);

                try {

                    for(int i = 0; i < count; i++) {

                        DocumentLine line = lines[i];

                        if(!IsLineVisible(line, i))

                            continue;

                        int lineYPos = position.Y + line.Top;

                        Rectangle lineBounds = new Rectangle(

                            position.X, lineYPos, width, line.Size.Height);

                        // Line additions are drawn for every visible line before the clip test, so
                        // they run even for lines outside the clip.
                        DrawLineAdditions(cache, line, i, lineBounds);

                        if(useClipping) {

                            if(clipRect.Bottom < lineYPos) continue;

                            if(clipRect.Y > lineYPos + line.Size.Height) continue;

                        }

                        if(!String.IsNullOrEmpty(line.Text)) {

                           // Dirty lines are recalculated with the hdc already held, not a new
                           // one.
                           if(line.IsDirty) {

                                CalculateLineCore(cache, hdc, line, i);

                            }

                            if(!DrawBlocks(cache, hdc, line.Blocks, clipRect, foreColor, formatInfo))

                                DrawText(cache, hdc, line, lineBounds, foreColor, format);

                        }

                    }

               }

                finally {

                    ReleaseHdc(cache, hdc);

                }

            }

        }

        /// <summary>
        /// Hook for subclasses; hidden lines are skipped when drawing, and in Calculate they are
        /// marked dirty and take no vertical space.
        /// </summary>
        protected virtual bool IsLineVisible(DocumentLine line, int index) {

            return true;

        }

        protected virtual void DrawLineAdditions(GraphicsCache cache, DocumentLine line, int index, Rectangle rect) {

        }

        #endregion

        #region Calculation

        public int Calculate(GraphicsCache cache, List<DocumentLine> lines) {

			int documentWidthMax = 0;

			Rectangle textBounds = TextAreaBounds;

			int textAreaWidth = TextAreaBounds.Width;

            // Without word wrap a line can be any width, so int.MaxValue stands for no limit.
            int lineMaxWidth = Owner.WordWrap ? textAreaWidth : Int32.MaxValue;

			int lineYPos = 0;

			int lineHeight = Owner.CalculateLineHeight(cache);

			int viewTop = ScrollPosition.Y;

			IntPtr hdc = GetHdc(cache);

			try {

				Font font = FontMetrics.Font;

				int count = lines.Count;

				for(int i = 0; i < count; i++) {

                    DocumentLine line = lines[i];

					if(!IsLineVisible(line, i)) {

						line.SetDirty();

						continue;

					}

					// When the owner gives a positive line height, lines outside the view get a
					// placeholder of that height, stay dirty and are laid out later when drawn.
					// Their width does not count toward the document width.
					if(lineHeight > 0) {

						if(textBounds.Bottom < lineYPos + viewTop ||

							textBounds.Y > lineYPos + viewTop + lineHeight) {

							line.Size = new Size(0, lineHeight);

							line.FontHeight = lineHeight;

							line.Top = lineYPos;

							line.IsDirty = true;

							lineYPos += lineHeight;

							continue;

						}

					}

					CalculateLineCore(cache, hdc, font, line, lineYPos, textAreaWidth, lineMaxWidth, i);

					documentWidthMax = Math.Max(documentWidthMax, line.Size.Width);

					lineYPos += line.Size.Height;

				}

			}

			finally {

				ReleaseHdc(cache, hdc);

			}

			// The widest measured line is passed to the owner, which decides the final document
			// width.
			return Owner.GetDocumentMaxWidth(cache, documentWidthMax);



        }

		/// <summary>
		/// Convenience overload that gets its own hdc; used where none is held, such as
		/// DrawBackground.
		/// </summary>
		protected internal virtual void CalculateLineCore(GraphicsCache cache, DocumentLine line, int lineIndex) {

			IntPtr hdc = GetHdc(cache);

			try {

				CalculateLineCore(cache, hdc, line, lineIndex);

			}

			finally {

				ReleaseHdc(cache, hdc);

			}

		}

		protected internal virtual void CalculateLineCore(GraphicsCache cache, IntPtr hdc, DocumentLine line, int lineIndex) {

			int textAreaWidth = TextAreaBounds.Width;

            int lineMaxWidth = Owner.WordWrap ? textAreaWidth : Int32.MaxValue;

            // Lays the line out again at its existing top, using the current font.
            CalculateLineCore(cache, hdc, FontMetrics.Font, line, line.Top, textAreaWidth, lineMaxWidth, lineIndex);

        }

        protected internal virtual void CalculateLineCore(GraphicsCache cache, IntPtr hdc, Font font, DocumentLine line, int top, int textAreaWidth, int maxWidth, int index) {

            // Blocks are created before shaping; shaping happens only when ShouldUpdateLine allows
            // it, and bounds are computed last. The line is marked clean once all three have run.
            Calculator.CreateLineBlocks(line, index);

            if(ShouldUpdateLine(line)) {

				// Width -1 is passed for shaping, and the line width limit is applied later by
				// UpdateLine.
				using(BaseStringInfo info = GetStringInfo(cache, hdc, line.GetDisplayText(), -1, font, line.IsPromptText)) {

					info.UpdateLine(cache, line, maxWidth);

				}

			}

            Calculator.UpdateLineBounds(cache, line, index, top, textAreaWidth, maxWidth);

			line.IsDirty = false;

    	}



        #endregion

        #endregion

        protected internal DocumentLayoutCalculator Calculator {

            get {

                if(calculator == null) {

                    calculator = CreateDocumentLayoutCalculator();

        		}

                return calculator;

        	}

		}

        protected virtual DocumentLayoutCalculator CreateDocumentLayoutCalculator() {

            return new DocumentLayoutCalculator(this);

        }

        internal StringTrimming Trimming { get; set; }

        #region StringFormat

        /// <summary>
        /// Returns a new StringFormat each call, which the caller must dispose; DrawDocument does
        /// so with a using block.
        /// </summary>
        protected internal StringFormat CreateStringFormat() {

			StringFormat result = new StringFormat();

			result.FormatFlags = StringFormatFlags.MeasureTrailingSpaces; 

			result.Trimming = Trimming;

			if(!Owner.Multiline) result.FormatFlags |= StringFormatFlags.NoWrap;

			if(IsRightToLeft)

				result.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

			switch(HAlignment) { 

				case HorzAlignment.Center: result.Alignment = StringAlignment.Center; break;

				case HorzAlignment.Far: result.Alignment = StringAlignment.Far; break;

				default: result.Alignment = StringAlignment.Near; break;

			}

			return result;

		}

		#endregion



		#region Graphics Support

        protected internal virtual void DrawBitmapCore(GraphicsCache cache, IntPtr hdc, Bitmap bmp, RectangleF destRect, RectangleF srcRect) {

			// Without an hdc the image goes through the cache; with one, a Graphics is wrapped
			// around the hdc just for this call.
			if(hdc == IntPtr.Zero) {

				cache.DrawImage(bmp, destRect, srcRect, GraphicsUnit.Pixel);

				return;

			}

			using(Graphics g = Graphics.FromHdc(hdc)) {

				g.DrawImage(bmp, destRect, srcRect, GraphicsUnit.Pixel);

			}

		}

		protected internal virtual void DrawSvgBitmap(GraphicsCache cache, IntPtr hdc, CYMENEX.Utils.Svg.SvgBitmap svgBitmap, RectangleF destRect) {

			if(hdc == IntPtr.Zero) {

				DrawSvgBitmapCore(cache, svgBitmap, destRect);

				return;

			}

			using(Graphics g = Graphics.FromHdc(hdc)) {

				using(GraphicsCache cashe = new GraphicsCache(g)) {

					DrawSvgBitmapCore(cashe, svgBitmap, destRect);

					return;

				}

			}

		}

		protected internal virtual void DrawSvgBitmapCore(GraphicsCache cache, CYMENEX.Utils.Svg.SvgBitmap svgBitmap, RectangleF destRect) {

			var svgWrapper = new GraphicsCacheSvgWrapper(cache);

			object saveContext = svgWrapper.Save();

			try {

				// The SVG is scaled to the destination height. The transform is moved to the
				// destination corner and moved back afterwards, and Save and Restore bracket the
				// whole render.
				double scale = destRect.Height / svgBitmap.SvgImage.Height;

                cache.TranslateTransform(destRect.X, destRect.Y, MatrixOrder.Prepend);

                CYMENEX.Utils.Design.ISvgPaletteProvider palette = CYMENEX.Utils.Svg.SvgPaletteHelper.GetSvgPalette(Owner.LookAndFeel, ObjectState.Normal);

				svgBitmap.RenderToSvgGraphics(svgWrapper, palette, scale);

				cache.TranslateTransform(-destRect.X, -destRect.Y, MatrixOrder.Prepend);

			}

			finally {

				svgWrapper.Restore(saveContext);

				svgWrapper.Dispose();

			}

		}



		protected internal virtual void FillRectangleCore(GraphicsCache cache, IntPtr hdc, Color color, RectangleF rect, int cornerRadius) {

			// The color is mapped through the current look and feel before either drawing path
			// runs.
			color = DXSkinColorHelper.GetDXSkinColor(color, Owner.LookAndFeel);

			if(hdc == IntPtr.Zero) {

				if(cornerRadius <= 0) {

					cache.FillRectangle(color, rect);

					return;

				}

				cache.FillRoundedRectangle(color, Rectangle.Round(rect), new CornerRadius(cornerRadius));

				return;

			}

			// Square fills on an hdc use a GDI solid brush, which is deleted right after FillRect.
			if(cornerRadius <= 0) {

				IntPtr brush = CYMENEX.Utils.Drawing.Helpers.NativeMethods.CreateSolidBrush(ColorTranslator.ToWin32(color));

				CYMENEX.Utils.Drawing.Helpers.NativeMethods.RECT r = new CYMENEX.Utils.Drawing.Helpers.NativeMethods.RECT((int)rect.X, (int)rect.Y, (int)rect.Right, (int)rect.Bottom);

				CYMENEX.Utils.Drawing.Helpers.NativeMethods.FillRect(hdc, ref r, brush);

				CYMENEX.Utils.Drawing.Helpers.NativeMethods.DeleteObject(brush);

				return;

			}

			using(Graphics g = Graphics.FromHdc(hdc)) {

				using(GraphicsCache cache2 = new GraphicsCache(g)) {

					cache2.FillRoundedRectangle(color, Rectangle.Round(rect), new CornerRadius(cornerRadius));

					return;

				}

            }

        }

		protected internal virtual void DrawRectangleCore(GraphicsCache cache, IntPtr hdc, Color color, int width, RectangleF rect, int cornerRadius) {

			color = DXSkinColorHelper.GetDXSkinColor(color, Owner.LookAndFeel);

			if(hdc == IntPtr.Zero) {

				if(cornerRadius <= 0) {

					cache.DrawRectangle(Rectangle.Round(rect), color, width);

					return;

				}

				cache.DrawRoundedRectangle(color, width, Rectangle.Round(rect), new CornerRadius(cornerRadius));

				return;

			}

			// The GDI FrameRect path is used only for one-pixel square frames; any other width or
			// rounded corners go through a Graphics wrapped around the hdc.
			if(cornerRadius <= 0 && width == 1) {

				IntPtr brush = CYMENEX.Utils.Drawing.Helpers.NativeMethods.CreateSolidBrush(ColorTranslator.ToWin32(color));

				var r = new CYMENEX.Utils.Drawing.Helpers.NativeMethods.RECT((int)rect.X, (int)rect.Y, (int)rect.Right, (int)rect.Bottom);

				CYMENEX.Utils.Drawing.Helpers.NativeMethods.FrameRect(hdc, ref r, brush);

				CYMENEX.Utils.Drawing.Helpers.NativeMethods.DeleteObject(brush);

				return;

			}

			using(Graphics g = Graphics.FromHdc(hdc)) {

				using(GraphicsCache cache2 = new GraphicsCache(g)) {

					cache2.DrawRoundedRectangle(color, width, Rectangle.Round(rect), new CornerRadius(cornerRadius));

					return;

				}

			}

		}

		/// <summary>
		/// Creates a memory DC with a transparent background and a 32-bit DIB selected into it. The
		/// negative height makes the bitmap top-down, and the caller owns both the DC and the DIB.
		/// </summary>
		IntPtr CreateMemoryHdc(int width, int height, out IntPtr dib) {

			IntPtr result = CYMENEX.Utils.Drawing.Helpers.NativeMethods.CreateCompatibleDC(IntPtr.Zero);

			CYMENEX.Utils.Drawing.Helpers.NativeMethods.SetBkMode(result, 1);

			CYMENEX.Utils.Drawing.Helpers.NativeMethods.BITMAPINFO_SMALL dibSection;

			dibSection = new CYMENEX.Utils.Drawing.Helpers.NativeMethods.BITMAPINFO_SMALL();

			dibSection.biSize = Marshal.SizeOf(dibSection);

			dibSection.biWidth = width;

			dibSection.biHeight = -height;

			dibSection.biPlanes = 1;

			dibSection.biBitCount = 32;

			dibSection.biCompression = 0;

            dib = CYMENEX.Utils.Drawing.Helpers.NativeMethods.CreateDIBSection(IntPtr.Zero,

                  ref dibSection, 0, 0, IntPtr.Zero, 0);

			CYMENEX.Utils.Drawing.Helpers.NativeMethods.SelectObject(result, dib);

			return result;

        }



        protected internal virtual void DrawBlockTextCore(GraphicsCache cache, IntPtr hdc, string text, Font font, Rectangle bounds, Color foreColor, StringFormat format) {

			// Without an hdc the cache draws the text, with the current font when none is given.
			// With an hdc, a supplied font is first scaled for DPI.
			if(hdc == IntPtr.Zero) {

				if(font == null)

					font = FontMetrics.Font;

				cache.DrawString(text, font, foreColor, bounds, format);

				return;

			}

			if(font == null)

				font = FontMetrics.Font;

			else font = XPaint.TryScaleFont(font, Owner.ScaleDPI.ScaleDpi);

			DrawLineCore(cache, hdc, text, bounds.Width, font, foreColor, format, bounds, bounds);

		}

		private void DrawLineCore(GraphicsCache cache, IntPtr hdc, string text, int textWidth, Font font, Color foreColor, StringFormat format, Rectangle bounds, Rectangle clipBounds) {

			// A null font draws nothing.
			if(font == null)

				return;

			IntPtr prevFont = CYMENEX.Utils.Drawing.Helpers.NativeMethods.SelectObject(hdc, GDIFontHandle.GetOrCreate(font));

			try {

				// The text is shaped with the selected font and drawn in the skin-mapped color;
				// the previous font is restored in the finally block.
				using(UniscribeStringInfo info = GetStringInfoCore(hdc, text, textWidth)) {

					foreColor = DXSkinColorHelper.GetDXSkinColor(foreColor, Owner.LookAndFeel);

					info.Draw(cache, hdc, bounds, clipBounds, foreColor, format);

					return;

				}

			}

			finally {

				CYMENEX.Utils.Drawing.Helpers.NativeMethods.SelectObject(hdc, prevFont);

			}

		}

		#region SetClip

		public virtual void SetClip(GraphicsCache cache, RectangleF bounds) {

			var list = new List<RectangleF> { bounds };

			SetClipRegion(cache, list);

		}

		public virtual void SetClipRegion(GraphicsCache cache, List<RectangleF> rects) {

			int count = rects.Count;

			// An empty list leaves the clip unchanged.
			if(count == 0)

				return;

			IntPtr hdc = cache.Graphics.GetHdc();

			GraphicsPath path = new GraphicsPath();

			try {

				Rectangle rect = Rectangle.Round(rects[0]);

				IntPtr region = CYMENEX.Utils.Drawing.Helpers.NativeMethods.CreateRectRgn(rect);

				path.AddRectangle(rect);

				// Both a GDI region and a GraphicsPath are built from the same rounded rectangles.
				// CombineRgn mode 2 (RGN_OR) unions each rectangle into the region.
				for(int i = 1; i < count; i++) {

					rect = Rectangle.Round(rects[i]);

					path.AddRectangle(rect);

					IntPtr rectRegion = CYMENEX.Utils.Drawing.Helpers.NativeMethods.CreateRectRgn(rect);

					CYMENEX.Utils.Drawing.Helpers.NativeMethods.CombineRgn(region, region, rectRegion, 2); 

					CYMENEX.Utils.Drawing.Helpers.NativeMethods.DeleteObject(rectRegion);

				}

				// SelectClipRgn copies the region into the DC, so deleting it right afterwards is
				// allowed.
				CYMENEX.Utils.Drawing.Helpers.NativeMethods.SelectClipRgn(hdc, region);

				CYMENEX.Utils.Drawing.Helpers.NativeMethods.DeleteObject(region);

			}

			finally {

				cache.Graphics.ReleaseHdc(hdc);

			}

			// The GDI+ clip is set from the path only after the hdc is released, since the
			// Graphics cannot be used while its hdc is held.
			cache.Graphics.SetClip(path);

			path.Dispose();

		}

		#endregion

		#endregion

	}

}
