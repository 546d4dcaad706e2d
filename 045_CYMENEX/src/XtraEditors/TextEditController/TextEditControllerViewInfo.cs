/*
 * Lays out a text editor control: it works out the rectangle the text is drawn in, where the
 * document sits inside it, the selection rectangles, the caret colour and the state of both scroll
 * bars. CalcViewInfo calls UpdateBounds, which sets the text position, the client rect and
 * TextBounds in that order, and then, for multiline editors, CalculateScrollBars. Scrolling
 * follows one path: a scroll-bar ValueChanged event goes to OnHScroll or OnVScroll, then to
 * Scroll. Scroll clamps the new TextXPos/TextYPos with CheckXPosition/CheckYPosition, refreshes
 * TextBounds, shifts the painted pixels with ScrollWindowEx and pushes the positions back into the
 * bars. lockScrollEvents stops that push-back from firing the handlers again. Measuring work goes
 * through ProcessGraphicsCacheAction, which uses either the DirectX cache or a temporary GDI
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Text;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.TextEditController.Caret;
using CYMENEX.XtraEditors.TextEditController.InputHandler;
using CYMENEX.XtraEditors.TextEditController.Rendering.Uniscribe;
using CYMENEX.XtraEditors.TextEditController.Win32;
using CYMENEX.Utils.Extensions;
using CYMENEX.Utils.DirectXPaint;
using CYMENEX.Skins;

namespace CYMENEX.XtraEditors.TextEditController {
	public class TextEditControllerViewInfo : BaseEditViewInfo {
		/// <summary>
		/// Top of the document in control coordinates. -1 means not yet set, and InitTextPosition
		/// then replaces it with the text area top. Scrolling down makes it smaller than
		/// TextAreaBounds.Top.
		/// </summary>
		internal int TextYPos { get; set; } = -1;
		/// <summary>
		/// Anchor x of the text: the left edge for near-anchored text, the right edge for
		/// far-anchored text. -1 means not yet set.
		/// </summary>
		internal int TextXPos { get; set; } = -1;
		private ITextEditControllerOwner owner;
		public TextEditControllerViewInfo(ITextEditControllerOwner owner)
			: base(owner.Properties) {
			this.owner = owner;
		}
		public TextEditController EditController { get { return owner.EditController; } }
		public ITextEditControllerOwner EditOwner { get { return owner; } }
		/// <summary>
		/// Written by CalcTextAreaBounds as (TextXPos, TextYPos, text width, total height). The
		/// scroll cores compare new positions with its X/Y to get pixel deltas, so it must be
		/// refreshed after every position change.
		/// </summary>
		internal Rectangle TextBounds { get; set; }
		internal TextEditEmbeddedLookAndFeel ElementsLookAndFeel { get { return owner.EditController.ElementsLookAndFeel; } }
		CaretState CaretState { get { return EditController.Caret.State; } }
		protected Document Document { get { return EditController.Document; } }

		/// <summary>
		/// With word wrap, lines wrap to the visible width, so that width is the extent. Otherwise
		/// it is the widest line but never less than the area, e.g. MaxLineWidth 800 and area 300
		/// give 800.
		/// </summary>
		internal int CurrentTextWidth {
			get {
				if(EditController.WordWrap) {
					return TextAreaBounds.Width;
				}
				return Math.Max(EditController.Document.MaxLineWidth, TextAreaBounds.Width);
			}
		}

		protected override CYMENEX.Utils.DirectXPaint.IDirectXClient GetDirectXClient() { return EditController; }

		/// <summary>
		/// IsReady stays false while the layout runs, and the finally block restores it and
		/// releases the graphics even if a step throws.
		/// </summary>
		public override void CalcViewInfo(Graphics g) {
			if(!((Control)EditOwner.Instance).IsHandleCreated) {
				return;
			}
			GInfo.AddGraphics(g, EditOwner.Instance.ScaleDPI);
			IsReady = false;
			try {
				EditController.CheckTextProvider();
				UpdateBounds();
				if(EditController.Multiline) CalculateScrollBars();
			}
			finally {
				GInfo.ReleaseGraphics();
				IsReady = true;
			}
		}

		public void NotifyScrollBars(ScrollNotifyAction action) {
			NotifyScrollBar(action, ScrollInfo.VScroll);
			NotifyScrollBar(action, ScrollInfo.HScroll);
		}
		/// <summary>
		/// Range updates run between LockTouchScrollRender and UnlockTouchScrollRender, and the
		/// finally block unlocks even if OnAction throws. Other actions go straight through.
		/// </summary>
		static void NotifyScrollBar(ScrollNotifyAction action, ScrollTouchBase scrollBar) {
			if(action == ScrollNotifyAction.UpdateRange) {
				scrollBar.LockTouchScrollRender();
				try {
					scrollBar.OnAction(action);
				}
				finally {
					scrollBar.UnlockTouchScrollRender();
				}
			}
			else {
				scrollBar.OnAction(action);
			}
		}
		/// <summary>
		/// lockScrollUpdate is a re-entry counter for CalculateScrollBars, whose CalcViewInfo calls
		/// can come back into it. lockScrollEvents is raised while code writes into the bars so
		/// that OnHScroll/OnVScroll ignore the ValueChanged that results.
		/// </summary>
		int lockScrollUpdate = 0;
		bool lockScrollEvents;
		/// <summary>
		/// Created lazily on first access. CreateScrollInfo stores the field before
		/// CalculateScrollBars runs, so nested ScrollInfo reads see the new instance instead of
		/// creating another.
		/// </summary>
		internal TextEditScrollInfo ScrollInfo { get { return scrollInfo == null ? CreateScrollInfo() : scrollInfo; } }
		internal void ReleaseScrollInfo() {
			if(scrollInfo == null) return;
			scrollInfo.Dispose();
			scrollInfo = null;
		}
		TextEditScrollInfo scrollInfo;
		/// <summary>
		/// Hooks both bars' value changes to the scroll handlers and parents their look-and-feel to
		/// this editor's before the first layout.
		/// </summary>
		TextEditScrollInfo CreateScrollInfo() {
			scrollInfo = CreateScrollInfoInstance();
			scrollInfo.VScroll.ValueChanged += new EventHandler(OnVScroll);
			scrollInfo.HScroll.ValueChanged += new EventHandler(OnHScroll);
			scrollInfo.VScroll.LookAndFeel.ParentLookAndFeel = LookAndFeel;
			scrollInfo.HScroll.LookAndFeel.ParentLookAndFeel = LookAndFeel;
			if(EditController.Multiline) CalculateScrollBars();
			return scrollInfo;
		}
		/// <summary>
		/// Factory hook so subclasses can supply their own scroll-info type.
		/// </summary>
		internal virtual TextEditScrollInfo CreateScrollInfoInstance() {
			return new TextEditScrollInfo(this);
		}
		internal List<RectangleF> CalculateSelectionRects(GraphicsCache cache) {
			List<RectangleF> list = new List<RectangleF>();
			int selectionStart = Math.Min(CaretState.SelectionStartLine, CaretState.SelectionEndLine);
			int selectionEnd = Math.Max(CaretState.SelectionStartLine, CaretState.SelectionEndLine);
			// -1 on either side means there is no selection, and an empty list is returned.
			if(selectionStart == -1 || selectionEnd == -1) return list;
			DocumentLine startLine = Document.Lines[selectionStart];
			DocumentLine endLine = Document.Lines[selectionEnd];
			Rectangle visibleBounds = TextAreaBounds;
			// Shifts the visible area by the scroll offset. Unscrolled, TextYPos equals the area
			// top, so Y becomes 0; scrolled down 100 pixels, Y becomes 100, which is the space
			// line.Top is compared in.
			visibleBounds.Y -= ScrollPosition.Y;
			if(selectionStart == selectionEnd) {
				// A negative SelectionLength means the selection runs left from SelectionStart,
				// e.g. start 7 and length -3 give the range (4, 3).
				int startIndex = startLine.SelectionLength < 0 ? startLine.SelectionStart + startLine.SelectionLength : startLine.SelectionStart;
				int length = Math.Abs(startLine.SelectionLength);
				CharacterRange range = new CharacterRange(startIndex, length);
				GetSelectionVisibleBounds(cache, startLine, selectionStart, range, visibleBounds, list);
			}
			else {
				if(selectionStart >= 0) {
					int start = CalcSelectionStart(selectionStart);
					if(start > -1) {
						int count = startLine.Text.Length - start;
						CharacterRange range = new CharacterRange(start, count);
						GetSelectionVisibleBounds(cache, startLine, selectionStart, range, visibleBounds, list);
					}
				}
				for(int i = selectionStart + 1; i < selectionEnd; i++) {
					DocumentLine line = Document.Lines[i];
					CharacterRange range = new CharacterRange(0, line.Text.Length);
					GetSelectionVisibleBounds(cache, line, i, range, visibleBounds, list);
				}
				if(selectionEnd >= 0 && selectionEnd != selectionStart) {
					int end = CalcSelectionEnd(selectionEnd);
					if(end > -1) {
						CharacterRange range = new CharacterRange(0, end);
						GetSelectionVisibleBounds(cache, endLine, selectionEnd, range, visibleBounds, list);
					}
				}
			}
			return list;
		}
		/// <summary>
		/// Lines wholly above or below the visible window are skipped before any measuring, so
		/// off-screen lines of a long selection cost no layout. Dirty lines are laid out first, and
		/// zero-width or zero-height rectangles are dropped.
		/// </summary>
		void GetSelectionVisibleBounds(GraphicsCache cache, DocumentLine line, int lineIndex, CharacterRange range, Rectangle visibleBounds, List<RectangleF> ranges) {
			int lineTop = line.Top;
			if(lineTop > visibleBounds.Bottom || lineTop + line.Size.Height < visibleBounds.Y) return;
			CheckLineState(cache, line, lineIndex);
			foreach(RectangleF rangeRect in CalculateCharRectsCore(line, range)) {
				if(rangeRect.Width > 0 && rangeRect.Height > 0)
					ranges.Add(rangeRect);
			}
		}
		/// <summary>
		/// Left column of the line's selected part whatever the selection direction, or -1 if the
		/// line holds no selection, in which case the caller adds nothing.
		/// </summary>
		int CalcSelectionStart(int line) {
			DocumentLine documentLine = Document.Lines[line];
			if(!documentLine.ContainsSelection) return -1;
			return documentLine.SelectionLength >= 0 ?
				documentLine.SelectionStart :
				documentLine.SelectionStart + documentLine.SelectionLength;
		}
		/// <summary>
		/// Right column of the line's selected part, again -1 when the line has no selection.
		/// </summary>
		int CalcSelectionEnd(int line) {
			DocumentLine documentLine = Document.Lines[line];
			if(!documentLine.ContainsSelection) return -1;
			return documentLine.SelectionLength >= 0 ?
				documentLine.SelectionStart + documentLine.SelectionLength :
				documentLine.SelectionStart;
		}
		internal RectangleF[] CalculateCharRectsCore(DocumentLine line, CharacterRange range) {
			// The StringFormat is disposed after measuring. It carries the same flags
			// ConfigureStringFormat sets for this editor.
			using(StringFormat stringFormat = new StringFormat()) {
				ConfigureStringFormat(stringFormat);
				return owner.EditController.TextProvider.GetCharRects(line, range, stringFormat);
			}
		}

		public override Rectangle ClientRect { get { return OwnerEdit.ViewInfo.ClientRect; } }

		internal void ConfigureStringFormat(StringFormat stringFormat) {
			// MeasureTrailingSpaces gives selected trailing spaces a width. Single-line editors
			// add NoWrap, right-to-left adds the direction flag, and any alignment other than
			// Center or Far maps to Near.
			stringFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
			stringFormat.Trimming = StringTrimming.None;
			if(!this.EditController.Multiline)
				stringFormat.FormatFlags |= StringFormatFlags.NoWrap;
			if(EditController.IsRightToLeft)
				stringFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
			switch(EditController.HAlignment) {
				case HorzAlignment.Center:
					stringFormat.Alignment = StringAlignment.Center;
					break;
				case HorzAlignment.Far: stringFormat.Alignment = StringAlignment.Far;
					break;
				default: stringFormat.Alignment = StringAlignment.Near;
					break;
			}
		}

		/// <summary>
		/// Recomputed on every access from MaskBoxRect. A visible bar that is not in touch mode is
		/// subtracted; for the vertical bar its skin right margin is subtracted too, and X moves
		/// right in RTL because the bar sits on the left.
		/// </summary>
		protected internal Rectangle TextAreaBounds {
			get {
				Rectangle result = EditOwner.MaskBoxRect;
				ScrollUIMode vertScrollMode = ScrollBarBase.GetUIMode(ScrollInfo.VScroll);
				ScrollUIMode horzScrollMode = ScrollBarBase.GetUIMode(ScrollInfo.HScroll);
				if(ScrollInfo.HScrollVisible && vertScrollMode != ScrollUIMode.Touch) {
					result.Height -= scrollInfo.HScrollHeight;
				}
				if(ScrollInfo.VScrollVisible && horzScrollMode != ScrollUIMode.Touch) {
					SkinPaddingEdges padding = ElementsLookAndFeel.GetPaddingEdges(EditorsSkins.OptEditorVScrollMargins);
					result.Width -= ScrollInfo.VScrollWidth + padding.Right;
					if(IsRightToLeft) result.X += ScrollInfo.VScrollWidth + padding.Right;
				}
				TextEditController edit = EditController;
				BaseEdit editor = EditOwner.Instance;
				if(!edit.Multiline) {
					int fontHeight = edit.TextProvider.LineHeight;
					if(edit.TextProvider.IsLineHeightCustomized) {
						if(fontHeight > result.Height) {
							int d = fontHeight - result.Height;
							result.Height += d;
							result.Y -= (d / 2);
						}
					}
					// Once layout is current, the first line's measured height can exceed the
					// font's line height, and the larger value is used.
					if(!edit.Document.IsDirty) {
						List<DocumentLine> lines = edit.Document.Lines;
						if(lines.Count > 0) {
							int h = lines[0].Size.Height;
							if(h > fontHeight) {
								fontHeight = h;
							}
						}
					}
					// Example with client height 30, TopPadding 4 and font height 16: y =
					// 30-4-16+1 = 11, halved to 5 when TextPadding.Top is 0, and the text starts
					// at 5+4 below the client top with exactly one line of height.
					if(edit.TopPadding > 0) {
						Rectangle bounds = editor.ViewInfo.ClientRect;
						int y = bounds.Height - edit.TopPadding - fontHeight + 1;
						y = TextPadding.Top == 0 ? y / 2 : TextPadding.Top;
						result.Y = y + edit.TopPadding + bounds.Y;
						result.Height = fontHeight;
					}
					else {
						// Otherwise one line is centred: box 24 and font 16 give Height 16 and
						// Y+4. If the box is shorter and AutoHeight is off, it grows around its
						// centre (diff -4 gives Y-2, Height+4) and is then clipped to ContentRect.
						int diff = result.Height - fontHeight;
						if(diff > 0) {
							result.Height -= diff;
							result.Y += diff / 2;
						}
						else if(diff < 0 && !editor.Properties.AutoHeight) {
							result.Y += diff / 2;
							result.Height -= diff;
							int clientTop = editor.ViewInfo.ContentRect.Y;
							if(result.Y < clientTop) result.Y = clientTop;
							int clientBottom = editor.ViewInfo.ContentRect.Bottom;
							if(result.Bottom > clientBottom) result.Height = clientBottom - result.Y;
						}
					}
				}
				else {
					// Multiline text keeps a DPI-scaled 3 pixels plus TopPadding from the top in
					// bordered standalone editors. Far alignment gives up 1 pixel of width, taken
					// from the left in RTL.
					int botPadding = editor.BorderStyle != BorderStyles.NoBorder && editor.InplaceType == InplaceType.Standalone ? 3 : 0;
					int clientTop = ScaleInteger(botPadding) + edit.TopPadding;
					if(edit.HAlignment == HorzAlignment.Far) {
						result.Width -= 1;
						if(edit.IsRightToLeft) result.X += 1;
					}
					int offset = clientTop - result.Y;
					// Pushing Y down and shrinking Height by the same amount keeps the bottom edge
					// fixed.
					if(offset > 0) {
						result.Y += offset;
						result.Height -= offset;
					}
				}
				return result;
			}
		}
		internal virtual void CalcTextAreaBounds() {
			// Total text height is the last line's bottom. Both positions are clamped again
			// because the content may have shrunk, e.g. lines deleted while scrolled to the end.
			DocumentLine lastLine = Document.Lines[Document.LinesCount - 1];
			int height = lastLine == null ? 0 : lastLine.Top + lastLine.Size.Height;
			TextYPos = CheckYPosition(TextYPos, height);
			int width = CurrentTextWidth;
			TextXPos = CheckXPosition(TextXPos, width);
			TextBounds = new Rectangle(TextXPos, TextYPos, width, height);
		}
		public void ScrollToStart() {
			// Resets only the horizontal position to the start edge; the vertical position is left
			// as it is.
			UpdateTextXPos();
			UpdateBounds();
		}
		public Point ScrollPosition {
			get { return new Point(TextXPos, TextYPos); }
			// Negates the components before passing them to Scroll, whose arguments are offsets
			// where negative moves the text up or left.
			set { this.Scroll(-value.X, -value.Y); }
		}

		int CalcScrollStartX(int x) {
			// Turns an offset into an absolute anchor: near text gets start+x and far text gets
			// start-x. For example, Left 10 and x -50 give -40.
			return EditController.ActualTextPosition == StringAlignment.Far ? GetScrollStartByTextAlign() - x : GetScrollStartByTextAlign() + x;
		}
		int GetScrollStartByTextAlign() {
			switch(EditController.HAlignment) {
				case HorzAlignment.Far:
					return IsRightToLeft ? TextAreaBounds.Left : TextAreaBounds.Right;
				case HorzAlignment.Center:
					return TextAreaBounds.Left;
				default:
					return IsRightToLeft ? TextAreaBounds.Right : TextAreaBounds.Left;
			}
		}
		/// <summary>
		/// Client area minus the visible bars; this is the region ScrollWindow moves.
		/// </summary>
		internal Rectangle GetScrollableRect() {
			Rectangle r = ClientRect;
			if(ScrollInfo.VScrollVisible) r.Width -= ((Control)ScrollInfo.VScroll).Width;
			if(ScrollInfo.HScrollVisible) r.Height -= ((Control)ScrollInfo.HScroll).Height;
			return r;
		}
		/// <summary>
		/// The text position must be set before CalcTextAreaBounds, which clamps it and builds
		/// TextBounds from it.
		/// </summary>
		public void UpdateBounds() {
			InitTextPosition();
			CalcClientRectCore(Bounds);
			CalcTextAreaBounds();
		}
		void InitTextPosition() {
			if(TextYPos == -1) TextYPos = TextAreaBounds.Top;
			if(TextXPos == -1) UpdateTextXPos();
		}
		protected internal void UpdateTextXPos() {
			// XOR lets right-to-left flip far alignment: LTR+Far and RTL+Near anchor at Right,
			// while RTL+Far and LTR+Near anchor at Left.
			TextXPos = EditController.IsRightToLeft ^ EditController.HAlignment == HorzAlignment.Far ?
				TextAreaBounds.Right : TextAreaBounds.Left;
		}
		internal int GetCaretStart() {
			if(EditController.HAlignment == HorzAlignment.Center) {
				// Centred text starts the caret in the middle, e.g. X 10 and width 200 give 110.
				return TextAreaBounds.X + TextAreaBounds.Width / 2;
			}
			return EditController.IsRightToLeft ^ EditController.HAlignment == HorzAlignment.Far ?
				TextAreaBounds.Right : TextAreaBounds.Left;
		}
		/// <summary>
		/// None means no recalculation is pending. Default asks for animated selection rectangles;
		/// any other value, such as the Immediate set while scrolling, applies them without
		/// animation.
		/// </summary>
		internal UpdateSelectionState UpdateSelectionState { get; set; }
		internal void UpdateSelectedRects(GraphicsCache cache) {
			if(UpdateSelectionState == UpdateSelectionState.None) return;
			bool isAnimationTask = UpdateSelectionState == UpdateSelectionState.Default;
			// The state is cleared before computing, so each request recalculates only once.
			UpdateSelectionState = UpdateSelectionState.None;
			List<RectangleF> rects = CalculateSelectionRects(cache);
			EditController.Animator.SetSelectedRects(rects, isAnimationTask);
		}
		protected internal virtual Color GetCaretColor() {
			// The caret uses the background colour with its RGB bits flipped by XOR 0xffffff, e.g.
			// white becomes black and (30,30,30) becomes (225,225,225). A transparent back colour
			// falls back to the control's.
			Color foreColor = EditOwner.Instance.ViewInfo.PaintAppearance.GetBackColor();
			if(foreColor == Color.Transparent) {
				foreColor = XtraControl.GetBackColor(EditOwner.Instance);
			}
			Color caretColor = System.Drawing.Color.FromArgb(foreColor.ToArgb() ^ 0xffffff);
			if(EditOwner.Instance.EditViewInfo.GetAutoCorrectForeColor()) {
				caretColor = CYMENEX.Utils.Text.ContrastColor.CalcDefaultForeColor(caretColor);
			}
			// The animator's opacity, scaled to 0–255 and clamped, becomes the alpha, e.g. 0.5
			// gives 127.
			return System.Drawing.Color.FromArgb(
				(int)Math.Max(0, Math.Min(255, EditController.Animator.GetCaretOpacity() * 255)), caretColor);
		}
		[System.Security.SecuritySafeCritical]
		internal void Scroll(int? x, int? y) {
			if(!((Control)this.owner.Instance).Created) return;
			int deltaX = 0, deltaY = 0;
			if(x != null) {
				if(x.Value > 0) {
					x = 0;
				}
				deltaX = ScrollHorizontalCore(x.Value);
			}
			if(y != null)
				deltaY = ScrollVerticalCore(y.Value);
			CalcTextAreaBounds();
			ScrollWindow(deltaX, deltaY);
			if(EditController.Multiline)
				UpdateScrollBars();
		}
		[System.Security.SecuritySafeCritical]
		void ScrollWindow(int xDistance, int yDistance) {
			if((xDistance == 0 && yDistance == 0) || !((Control)this.owner.Instance).IsHandleCreated)
				return;
			UpdateSelectionState = UpdateSelectionState.Immediate;
			EditController.Animator.RemoveCaretMoveAnimation();
			Rectangle clipRect = GetScrollableRect();
			CYMENEX.Utils.Drawing.Helpers.NativeMethods.RECT updateRect = new CYMENEX.Utils.Drawing.Helpers.NativeMethods.RECT(
				clipRect.X,
				clipRect.Y,
				clipRect.Width,
				clipRect.Height);
			CYMENEX.Utils.Drawing.Helpers.NativeMethods.RECT clipWndRect = new CYMENEX.Utils.Drawing.Helpers.NativeMethods.RECT(
				clipRect.X,
				clipRect.Y,
				clipRect.Width,
				clipRect.Height);
			IntPtr lpcsrpUpdate = Utils.Utils.StructToPtr(updateRect);
			IntPtr lpcsrpClip = Utils.Utils.StructToPtr(clipWndRect);
			IntPtr emptyRectPtr = Utils.Utils.StructToPtr(new CYMENEX.Utils.Drawing.Helpers.NativeMethods.RECT());
			Win32API.ScrollWindowEx(((Control)this.owner.Instance).Handle, xDistance, yDistance, emptyRectPtr, lpcsrpUpdate, IntPtr.Zero, lpcsrpClip, ScrollFlags.Invalidate | ScrollFlags.Erase | ScrollFlags.InvalidateChildren);
			Marshal.FreeHGlobal(emptyRectPtr);
			Marshal.FreeHGlobal(lpcsrpUpdate);
			Marshal.FreeHGlobal(lpcsrpClip);
		}
		/// <summary>
		/// Control size at the last CheckTextXPos call.
		/// </summary>
		Size? PrevSize { get; set; }
		/// <summary>
		/// In RTL this keeps the text's distance from the right edge across a resize, e.g. previous
		/// width 300 and TextXPos 280 give deltaX 20, so a new width of 400 gives 380.
		/// </summary>
		protected internal void CheckTextXPos() {
			if(PrevSize != null && EditController.IsRightToLeft) {
				var deltaX = PrevSize.Value.Width - TextXPos;
				TextXPos = ((Control)EditController.Owner.Instance).Size.Width - deltaX;
			}
			PrevSize = ((Control)EditController.Owner.Instance).Size;
		}
		internal void ScrollHorizontal(int x) {
			int deltaX = ScrollHorizontalCore(x);
			CalcTextAreaBounds();
			ScrollWindow(deltaX, 0);
		}
		/// <summary>
		/// Returns the pixel difference between the clamped new x and TextBounds.X, or 0 if it is
		/// unchanged.
		/// </summary>
		int ScrollHorizontalCore(int x) {
			x = CalcScrollStartX(x);
			int deltaX = 0;
			x = CheckXPosition(x, TextBounds.Width);
			if(TextBounds.X != x) deltaX = x - TextBounds.X;
			TextXPos = x;
			return deltaX;
		}
		protected int CheckXPosition(int x, int textWidth) {
			Rectangle bounds = TextAreaBounds;
			// min is how far the text overflows the area, as a negative number, or 0. With Left
			// 10, width 200 and text 500, min is -300, so near text gets x in [-290, 10]; far text
			// is kept between Right and Right-min.
			int min = Math.Min(bounds.Width - textWidth, 0);
			if(EditController.ActualTextPosition == StringAlignment.Far) {
				if(x > bounds.Right - min)
					x = bounds.Right - min;
				if(x < bounds.Right)
					x = bounds.Right;
			}
			else {
				if(x < bounds.Left + min) x = bounds.Left + min;
				if(x > bounds.Left) x = bounds.Left;
			}
			return x;
		}
		protected internal bool IsRightToLeft { get { return EditController.IsRightToLeft; } }
		internal void ScrollVertical(int y) {
			if(!EditController.Multiline) return;
			int deltaY = ScrollVerticalCore(y);
			CalcTextAreaBounds();
			ScrollWindow(0, deltaY);
			UpdateScrollBars();
		}
		/// <summary>
		/// y is an offset from the area top, e.g. -40 with top 5 becomes -35 before clamping.
		/// </summary>
		int ScrollVerticalCore(int y) {
			if(!EditController.Multiline) return 0;
			y += TextAreaBounds.Top;
			y = CheckYPosition(y, TextBounds.Height);
			int deltaY = 0;
			if(TextBounds.Y != y) deltaY = y - TextBounds.Y;
			TextYPos = y;
			return deltaY;
		}
		protected int CheckYPosition(int y, int textHeight) {
			int top = TextAreaBounds.Top;
			// Example: top 5, height 100 and text 400 give y in [-295, 5]; text shorter than the
			// area is pinned at top.
			int min = Math.Min(TextAreaBounds.Height - textHeight, 0);
			if(y > top) y = top;
			if(y < top + min) y = top + min;
			return y;
		}

		internal void UpdateScrollBars() {
			UpdateHScrollBar();
			UpdateVScrollBar();
		}
		/// <summary>
		/// Allowed only when the ScrollBars option includes vertical and the mask box is wider than
		/// the bar.
		/// </summary>
		protected virtual bool CanShowVScrollBar() {
			ScrollBars sb = EditController.ScrollBars;
			return EditOwner.MaskBoxRect.Width - ScrollInfo.VScroll.Bounds.Width > 0 &&
				(sb == ScrollBars.Both || sb == ScrollBars.Vertical);
		}
		protected virtual bool CanShowHScrollBar() {
			// Wrapped text never overflows horizontally, so no horizontal bar is shown.
			if(EditController.WordWrap)
				return false;
			ScrollBars sb = EditController.ScrollBars;
			return EditOwner.MaskBoxRect.Height - ScrollInfo.HScroll.Bounds.Height > 0 &&
				(sb == ScrollBars.Both || sb == ScrollBars.Horizontal);
		}
		bool IsVScrollVisible { get { return ScrollInfo.VScrollVisible; } }
		bool IsHScrollVisible { get { return ScrollInfo.HScrollVisible; } }
		/// <summary>
		/// Padding.Empty when the owner is not a TextEdit.
		/// </summary>
		Padding ClientPadding { get { return (OwnerEdit as TextEdit)?.ViewInfo.Padding ?? Padding.Empty; } }
		Padding TextPadding { get { return (OwnerEdit as TextEdit)?.ViewInfo.TextPadding ?? Padding.Empty; } }
		/// <summary>
		/// Showing one bar shrinks the area and can change whether the other is needed, so the
		/// layout is recomputed and the other bar re-evaluated. The counter blocks re-entry from
		/// those CalcViewInfo calls and is decremented in finally, even on the early returns.
		/// </summary>
		void CalculateScrollBars() {
			if(lockScrollUpdate != 0) return;
			lockScrollUpdate++;
			bool oldVScroll = IsVScrollVisible;
			bool oldHScroll = IsHScrollVisible;
			bool needRecalc = false;
			try {
				ScrollInfo.VScrollVisible = CanShowVScrollBar();
				ScrollInfo.HScrollVisible = CanShowHScrollBar();
				if(oldHScroll != IsHScrollVisible) {
					needRecalc = true;
					// If both bars now share one visibility, no further check is made; the finally
					// block still recalculates the layout because needRecalc is set.
					if(IsVScrollVisible == IsHScrollVisible)
						return;
					CalcViewInfo();
					if(oldVScroll == IsVScrollVisible) {
						ScrollInfo.VScrollVisible = CanShowVScrollBar();
						return;
					}
					ScrollInfo.VScrollVisible = CanShowVScrollBar();
				}
				if(oldVScroll != IsVScrollVisible) {
					needRecalc = true;
					CalcViewInfo();
					ScrollInfo.HScrollVisible = CanShowHScrollBar();
				}
			}
			finally {
				// After any visibility change, the scroll client rect is cleared, the layout is
				// recomputed and the control repainted. The bars are always placed in the client
				// rect inflated by ClientPadding.
				if(needRecalc) {
					ScrollInfo.SetClientRect(Rectangle.Empty);
					CalcViewInfo();
					((Control)owner.Instance).Invalidate();
				}
				CalcScrollBars(ClientRect.WithInflate(ClientPadding), IsRightToLeft);
				lockScrollUpdate--;
			}
		}
		void CalcScrollBars(Rectangle bounds, bool isRightToLeft) {
			UpdateHScrollBar();
			UpdateVScrollBar();
			ScrollInfo.RightToLeft = isRightToLeft;
			ScrollInfo.SetClientRect(bounds);
		}
		protected internal void UpdateHScrollBar() {
			// Events are locked so that writing range and position does not run OnHScroll and
			// scroll again. Lines are recalculated first so MaxLineWidth is current.
			lockScrollEvents = true;
			try {
				ForceUpdateLines();
				UpdateHScrollCore();
			}
			finally {
				lockScrollEvents = false;
			}
		}
		void UpdateHScrollCore() {
			if(!ScrollInfo.HScrollVisible) return;
			int width = CurrentTextWidth;
			int dialogWidth = TextAreaBounds.Width;
			scrollInfo.HScroll.RightToLeft = EditController.ActualTextPosition == StringAlignment.Far ? RightToLeft.Yes : RightToLeft.No;
			// The range is the text width only when it exceeds the area; otherwise it is 0 and the
			// bar is disabled.
			if(width > dialogWidth) {
				scrollInfo.HScrollRange = width;
				scrollInfo.HScroll.Enabled = true;
			}
			else {
				scrollInfo.HScrollRange = 0;
				scrollInfo.HScroll.Enabled = false;
			}
			scrollInfo.HScroll.SmallChange = GetHScrollSmallChange();
			scrollInfo.HScroll.LargeChange = dialogWidth > 0 ? dialogWidth : 0;
			// Position is the scrolled distance: near text gives Left - TextXPos, e.g. Left 10 and
			// TextXPos -90 give 100; far text gives TextXPos - Right.
			scrollInfo.HScrollPos = EditController.ActualTextPosition == StringAlignment.Far ? TextXPos - TextAreaBounds.Right : -TextXPos + TextAreaBounds.Left;
			scrollInfo.CheckHScroll();
		}
		int GetHScrollSmallChange() {
			UniscribeTextProvider textProvider = EditController.TextProvider;
			// One small step is one average character width, or 1 pixel when no metrics exist.
			return textProvider != null && textProvider.FontMetrics != null ? textProvider.FontMetrics.AverageCharWidth : 1;
		}
		/// <summary>
		/// This overload gets a cache through ProcessGraphicsCacheAction; both overloads skip lines
		/// that are not dirty.
		/// </summary>
		internal void CheckLineState(DocumentLine line, int lineIndex) {
			if(!line.IsDirty) return;
			ProcessGraphicsCacheAction((cache) => { EditController.TextProvider.CalculateLineCore(cache, line, lineIndex); });
		}
		internal void CheckLineState(GraphicsCache cache, DocumentLine line, int lineIndex) {
			if(!line.IsDirty) return;
			EditController.TextProvider.CalculateLineCore(cache, line, lineIndex);
		}
		internal void ForceUpdateLines() {
			ProcessGraphicsCacheAction((cache) => { EditController.RecalcLines(cache); });
		}
		protected internal int CalcFontHeight(Font font) {
			int height = 0;
			// The lambda writes the measured height into the captured local.
			ProcessGraphicsCacheAction((cache) => { height = cache.CalcDefaultTextSize(font).Height; });
			return height;
		}
		internal void ProcessGraphicsCacheAction(Action<GraphicsCache> action) {
			DirectXProvider provider = EditController.DirectXProvider;
			// The DirectX path borrows the provider's cache, switching its ScaleDPI to the
			// control's and restoring it afterwards. The GDI path acquires GInfo with no Graphics
			// and releases it in finally.
			if(provider.Enabled) {
				var saveDPI = provider.GInfo.Cache.ScaleDPI;
				provider.GInfo.Cache.ScaleDPI = EditController.Owner.Instance.ScaleDPI;
				action(provider.GInfo.Cache);
				provider.GInfo.Cache.ScaleDPI = saveDPI;
			} else {
				GInfo.AddGraphics(null, EditController.Owner.Instance.ScaleDPI);
				try {
					action(GInfo.Cache);
				}
				finally {
					GInfo.ReleaseGraphics();
				}
			}
		}		
		internal void UpdateVScrollBar() {
			if(!ScrollInfo.VScrollVisible) return;
			lockScrollEvents = true;
			try {
				int dialogHeight = TextAreaBounds.Height;
				// Same scheme vertically: the range is the total text height only when it exceeds
				// the area, the large step is one page, the small step is one line, and the
				// position is top minus TextYPos.
				if(TextBounds.Height > dialogHeight) {
					scrollInfo.VScrollRange = TextBounds.Height;
					scrollInfo.VScroll.Enabled = true;
				}
				else {
					scrollInfo.VScrollRange = 0;
					scrollInfo.VScroll.Enabled = false;
				}
				scrollInfo.VScroll.SmallChange = GetVScrollSmallChange();
				scrollInfo.VScroll.LargeChange = dialogHeight;
				scrollInfo.VScrollPos = -TextYPos + TextAreaBounds.Top;
			}
			finally {
				lockScrollEvents = false;
			}
		}
		int GetVScrollSmallChange() {
			UniscribeTextProvider textProvider = EditController.TextProvider;
			return textProvider == null ? 1 : textProvider.LineHeight;
		}
		/// <summary>
		/// Turns the bar value back into an anchor (Left minus value for near text, Right plus
		/// value for far text), then lets Scroll clamp and move the pixels. A HideException resyncs
		/// the bar from the current position.
		/// </summary>
		protected virtual void OnHScroll(object sender, EventArgs e) {
			if(lockScrollEvents) return;
			try {
				int xPos;
				int delta = scrollInfo.HScroll.Value;
				if(EditController.ActualTextPosition == StringAlignment.Far) {
					xPos = TextAreaBounds.Right + delta;
				}
				else {
					xPos = TextAreaBounds.Left - delta;
				}
				TextXPos = xPos;
				Scroll(-delta, null);
				EditController.Redraw(true);
			}
			catch(HideException ) {
				UpdateHScrollBar();
			}
		}
		/// <summary>
		/// The bar value is negated into an offset, which ScrollVerticalCore adds to the area top.
		/// A HideException resyncs the bar.
		/// </summary>
		protected virtual void OnVScroll(object sender, EventArgs e) {
			if(lockScrollEvents) return;
			try {
				Scroll(null, -scrollInfo.VScroll.Value);
				EditController.Redraw(true);
			}
			catch(HideException ) {
				UpdateVScrollBar();
			}
		}
		public Color GetOptionsSelectionColor() {
			return EditOwner.Options.SelectionColor;
		}
	}
}
