/*
 * Paints list box controls. BaseListBoxPainter draws the border, then the background, then each
 * visible item clipped to the content rectangle, then the scroll corner square; the view info can
 * take over the border and the background. Each item gets a ListBoxDrawItemEventArgs whose default
 * drawing runs DrawItemCore and then DrawItemAction; CustomDrawItem is raised before DefaultDraw
 * is called. DrawItemCore loads the view info's shared ListBoxItemObjectInfoArgs from the item and
 * passes it to the view info's item painter. That painter, a BaseListBoxItemPainter subclass,
 * draws the bar, then either tile content or text with search matches and a highlighted prefix,
 * and finally the context buttons.
 */
#pragma warning disable 1591

namespace CYMENEX.XtraEditors.Drawing {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Drawing.Drawing2D;
	using CYMENEX.Utils;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.Utils.Paint;
	using CYMENEX.Utils.Text;
	using CYMENEX.XtraEditors.Mask;
	using CYMENEX.XtraEditors.Registrator;
	using CYMENEX.LookAndFeel;
	using CYMENEX.Skins;
	using CYMENEX.XtraEditors.ViewInfo;
	using System.Collections;
	using CYMENEX.Utils.Drawing.Animation;
	using CYMENEX.Utils.Gesture;
	using CYMENEX.XtraEditors.Controls;
	 using CYMENEX.XtraEditors.Helpers;
	 using CYMENEX.Drawing;
    
	public class BaseListBoxPainter : BaseControlPainter {
		/// <summary>
		/// Shared instance. BaseListBoxPainter declares no fields, so this one object can paint any
		/// number of controls.
		/// </summary>
		public static readonly BaseListBoxPainter Instance = new BaseListBoxPainter();
		protected override void DrawBorder(ControlGraphicsInfoArgs info) {
			BaseListBoxViewInfo vi = info.ViewInfo as BaseListBoxViewInfo;
			// When ProcessDrawBorder returns true, the view info has already drawn the border and
			// the base border drawing is skipped.
			if((vi != null) && vi.ProcessDrawBorder(info))
				return;
			base.DrawBorder(info);
		}
		protected override void DrawContent(ControlGraphicsInfoArgs info) {
			// Order matters: background first, then items over it, and the scroll corner square
			// last so it lies on top of everything.
			base.DrawContent(info);
			DrawBackground(info);
			DrawVisibleItems(info);
            // The cast yields null for other view info types; DrawScrollSquareRectangle returns
            // early in that case.
            DrawScrollSquareRectangle(info.ViewInfo as BaseListBoxViewInfo, info);
		}
		void DrawBackground(ControlGraphicsInfoArgs info) {
			BaseListBoxViewInfo vi = info.ViewInfo as BaseListBoxViewInfo;
			if((vi != null) && vi.ProcessDrawBackground(info))
				return;
			// Fallback when the view info does not handle the background: fill ContentRect with
			// the paint appearance.
			info.ViewInfo.PaintAppearance.FillRectangle(info.Cache, info.ViewInfo.ContentRect);
		}
		protected virtual void DrawVisibleItems(ControlGraphicsInfoArgs info) {
			// The view info must be a BaseListBoxViewInfo here, because viewInfo is dereferenced
			// without a check.
			BaseListBoxViewInfo viewInfo = info.ViewInfo as BaseListBoxViewInfo;
			// The clip is narrowed to ContentRect so items cannot paint over the border, and the
			// finally block restores it even if drawing an item throws.
			GraphicsClipState state = info.Cache.ClipInfo.SaveClip();
			info.Cache.ClipInfo.SetClip(info.ViewInfo.ContentRect);
			try {
				if(viewInfo.VisibleItems.Count > 0)
					foreach(BaseListBoxViewInfo.ItemInfo item in new ArrayList(viewInfo.VisibleItems)) {
						DrawItem(info, item);
					}
				else {
                    // With no visible items, the empty-foreground event is raised instead, so the
                    // owner can paint something into the empty list.
                    ListBoxDrawEmptyForegroundEventArgs e = new ListBoxDrawEmptyForegroundEventArgs(info.Cache, viewInfo);
                    viewInfo.CustomDrawEmptyForeground(e);
				}
			}
			finally {
				info.Cache.ClipInfo.RestoreClipRelease(state);
			}
		}
		/// <summary>
		/// Action info is calculated before the custom draw event, so handlers and DrawItemAction
		/// both see the item's current ActionInfo. The default-draw delegate captures info and
		/// itemInfo for DefaultDraw to use later.
		/// </summary>
		protected void DrawItem(ControlGraphicsInfoArgs info, BaseListBoxViewInfo.ItemInfo itemInfo) {
            ListBoxDrawItemEventArgs e = CreateDrawItemEventArgs(info, itemInfo);
			e.ViewInfo.CalcItemActionInfo(info.Cache, itemInfo);
			e.SetDefaultDraw((args) => {
				DrawItemCore(info, itemInfo, e);
				DrawItemAction(info, itemInfo, e);
			});
			((BaseListBoxViewInfo)info.ViewInfo).CustomDrawItem(e);
			e.DefaultDraw();
		}
		protected virtual void DrawItemAction(ControlGraphicsInfoArgs info, BaseListBoxViewInfo.ItemInfo itemInfo, ListBoxDrawItemEventArgs e) {
			// A null or empty action list draws nothing. Otherwise each action is drawn with its
			// own painter, in list order.
			if(itemInfo.ActionInfo == null || itemInfo.ActionInfo.Count == 0) return;
			for(int i = 0; i < itemInfo.ActionInfo.Count; i++) {
				ListItemActionInfo actionInfo = itemInfo.ActionInfo[i];
				ObjectPainter.DrawObject(info.Cache, actionInfo.Painter, actionInfo);
			}
		}
		protected virtual void DrawItemCore(ControlGraphicsInfoArgs info, BaseListBoxViewInfo.ItemInfo itemInfo, ListBoxDrawItemEventArgs e) {
			BaseListBoxViewInfo viewInfo = info.ViewInfo as BaseListBoxViewInfo;
			// ListBoxItemInfoArgs is one object reused for every item. The finally block clears
			// Cache and PaintAppearance and sets AllowDrawSkinBackground back to true, so no
			// graphics cache is held between paints and the next item starts from the default.
			viewInfo.ListBoxItemInfoArgs.Cache = info.Cache;
			viewInfo.ListBoxItemInfoArgs.AssignFromItemInfo(itemInfo);
			// This is set after AssignFromItemInfo, which resets the flag to true. As a result the
			// value from the event args, which a custom draw handler may have changed, is the one
			// that counts.
			viewInfo.ListBoxItemInfoArgs.AllowDrawSkinBackground = e.AllowDrawSkinBackground;
			try {
				viewInfo.ListBoxItemPainter.DrawObject(viewInfo.ListBoxItemInfoArgs);
			}
			finally {
				viewInfo.ListBoxItemInfoArgs.AllowDrawSkinBackground = true;
				viewInfo.ListBoxItemInfoArgs.Cache = null;
				viewInfo.ListBoxItemInfoArgs.PaintAppearance = null;
			}
		}
        public virtual void DrawScrollSquareRectangle(BaseListBoxViewInfo vi, ControlGraphicsInfoArgs info) {
            // Nothing is drawn when the view info is missing or the square is empty. Otherwise the
            // square is filled with the Control system color.
            if(vi == null || vi.ScrollSquareRectangle.IsEmpty) return;
            info.Cache.FillRectangle(vi.GetSystemColor(SystemColors.Control), vi.ScrollSquareRectangle);
        }
        protected ListBoxDrawItemEventArgs CreateDrawItemEventArgs(ControlGraphicsInfoArgs info, BaseListBoxViewInfo.ItemInfo itemInfo) {
            // ViewInfo is null when the control's view info is not a BaseListBoxViewInfo.
            return new ListBoxDrawItemEventArgs(info.Cache, itemInfo) { ViewInfo = info.ViewInfo as BaseListBoxViewInfo };
        }
    }
	/// <summary>
	/// Carries one item's drawing state to the item painter. BaseListBoxPainter refills the view
	/// info's instance for each item through AssignFromItemInfo.
	/// </summary>
	public class ListBoxItemObjectInfoArgs : ObjectInfoArgs {
        string itemText;
        string searchMember;
        Rectangle textRect;
        Rectangle actionBounds;
        AppearanceObject paintAppearance;
        BaseListBoxViewInfo viewInfo;
        Padding padding;
        DrawItemState itemState;
        int highlightCharsCount;
	    TileItemViewInfo tileItemInfo;
        bool allowDrawSkinBackground;
        ContextItemCollectionViewInfo contextButtonsViewInfo;
        /// <summary>
        /// Per-item HTML flag. When it is null, IsHtmlDrawText falls back to the view info's
        /// setting.
        /// </summary>
        bool? dataItemHtmlDraw;
		public ListBoxItemObjectInfoArgs(BaseListBoxViewInfo viewInfo, GraphicsCache cache, Rectangle bounds) : base(cache, bounds, ObjectState.Normal) {
			itemText = string.Empty;
			actionBounds = textRect = Rectangle.Empty;
			this.viewInfo = viewInfo;
			this.allowDrawSkinBackground = true;
			// OwnerControl must be a BaseListBoxControl. Padding is a struct, so this keeps a copy
			// of ItemPadding as it was at construction, and later changes reach the args only
			// through the Padding setter.
			this.padding = ((BaseListBoxControl)viewInfo.OwnerControl).ItemPadding;
		}
        public Padding Padding {
			get { return padding; }
			set { padding = value; }
		}
		public TileItemViewInfo TileItemInfo { get { return tileItemInfo; }	}
        /// <summary>
        /// A per-item value, when present, overrides the view info's GetHtmlDrawText.
        /// </summary>
        protected internal virtual bool IsHtmlDrawText { get { return dataItemHtmlDraw.GetValueOrDefault(ViewInfo.GetHtmlDrawText()); } }
        protected internal virtual object GetHtmlContext() { return ViewInfo.GetHtmlContext(); }
        public bool DrawFocusRect { get { return ViewInfo.DrawFocusRect; } }
        public string ItemText {
            get { return itemText; }
            set { itemText = value; }
        }
        public string SearchMember {
			get { return searchMember; }
			set { searchMember = value; }
		}
        public int HighlightCharsCount {
            get { return highlightCharsCount; }
            set { highlightCharsCount = value; }
        }
        public Rectangle TextRect {
            get { return textRect; }
            set { textRect = value; }
        }
        public Rectangle ActionBounds {
            get { return actionBounds; }
            set { actionBounds = value; }
        }
        public AppearanceObject PaintAppearance {
            get { return paintAppearance; }
            set { paintAppearance = value; }
        }
        public BaseListBoxViewInfo ViewInfo { get { return viewInfo; } }
        public DrawItemState ItemState {
            get { return itemState; }
            set { itemState = value; }
        }
        public bool AllowDrawSkinBackground {
            get { return allowDrawSkinBackground; }
            set { allowDrawSkinBackground = value; }
        }
		public ContextItemCollectionViewInfo ContextButtonsViewInfo {
			get { return contextButtonsViewInfo; }
			set { contextButtonsViewInfo = value; }
		}
		public virtual void AssignFromItemInfo(BaseListBoxViewInfo.ItemInfo item) {
			var listBoxControl = item.ListBoxControl;
			if (listBoxControl != null) {
				if (listBoxControl.HasDataItemsLookup) {
					var dataItem = listBoxControl.GetDataItemsLookupItem(item.Item);
					// Uses the data item's IsHtmlDraw when a lookup item is found, and otherwise
					// the control's GetForceHtmlDraw.
					this.dataItemHtmlDraw = dataItem?.IsHtmlDraw ?? listBoxControl.GetForceHtmlDraw();
				}
				searchMember = listBoxControl.GetSearchMember(item.Item);
			}
            itemText = item.Text;
			textRect = item.TextRect;
			itemState = item.State;
			paintAppearance = item.PaintAppearance;
			Bounds = item.Bounds;
            HighlightCharsCount = item.HighlightCharsCount;
            // An empty rectangle here tells UpdateTextRect that no action area needs to be kept
            // clear of text.
            actionBounds = item.ActionInfo == null ? Rectangle.Empty : item.ActionInfo.Bounds;
			allowDrawSkinBackground = true;
			contextButtonsViewInfo = item.contextButtonsViewInfo;
			tileItemInfo = item.TileItemInfo;
		}		
	}
	public class ListBoxTileEnginePainter : TileControlPainter {
		protected override void DrawItemBackground(TileControlInfoArgs e, TileItemViewInfo itemInfo) {
			// itemInfo must be a TableLayout.TemplatedItemViewInfo. The background is drawn only
			// when that item allows it.
			if((itemInfo as TableLayout.TemplatedItemViewInfo).CanDrawBackground()) {
				base.DrawItemBackground(e, itemInfo);
			}
		}
	}
	/// <summary>
	/// Base for list item painters. Subclasses supply the bar, the text rectangle, the drawing of
	/// search matches and the drawing of the highlighted prefix.
	/// </summary>
	public abstract class BaseListBoxItemPainter : ObjectPainter {
        ContextItemCollectionPainter contextItemPainter;
        public override void DrawObject(ObjectInfoArgs e) {
			ListBoxItemObjectInfoArgs args = e as ListBoxItemObjectInfoArgs;
			// The bar goes first as the base layer; context buttons are drawn last so they sit on
			// top of the text or tile content.
			DrawItemBar(args);
			if(args.ViewInfo.IsTemplateMode)
				DrawTileContent(args);
			else DrawItemText(args);
			DrawItemContextButton(args);
        }
        protected virtual void DrawItemContextButton(ListBoxItemObjectInfoArgs args) {
            if(args.ContextButtonsViewInfo == null) return;
            // Created on first use and reused for later items.
            contextItemPainter = contextItemPainter ?? new ContextItemCollectionPainter();
            contextItemPainter.Draw(new ContextItemCollectionInfoArgs(args.ContextButtonsViewInfo, args.Cache, args.Bounds));
        }
		protected virtual void DrawItemText(ListBoxItemObjectInfoArgs e) {
            // The rectangle is narrowed so the text stays clear of the action area.
            Rectangle rectText = CalcItemTextRectangle(e);
            rectText = UpdateTextRect(e, rectText);
            if(e.IsHtmlDrawText) {
                // Search ranges are matched against the text with its formatting removed, because
                // the raw HTML includes markup. The HTML path returns before the prefix highlight
                // is drawn.
                string noFormatString = StringPainter.Default.RemoveFormat(e.ItemText, false);
                DisplayTextHighlightRangeArgs htmlMatchedRanges = e.ViewInfo.GetMatchedRanges(e.SearchMember, noFormatString);
                DrawItemHtmlText(e, rectText, htmlMatchedRanges);
                return;
            }
            StringFormat sf = e.PaintAppearance.GetStringFormat(e.ViewInfo.DefaultTextOptions);
            DisplayTextHighlightRangeArgs matchedRanges = e.ViewInfo.GetMatchedRanges(e.SearchMember, e.ItemText);
			// When there are search matches, the subclass draws them; otherwise the text is drawn
			// plainly. The prefix highlight is then drawn on top in either case.
			if(matchedRanges != null) {
				DrawItemMatches(e, rectText, sf, matchedRanges);
    		}
            else e.PaintAppearance.DrawString(e.Cache, e.ItemText, rectText, sf);
            if(e.HighlightCharsCount > 0) {
                DrawItemHighlight(e, rectText, sf);
            }
		}
        protected abstract void DrawItemMatches(ListBoxItemObjectInfoArgs e, Rectangle textRect, StringFormat format, DisplayTextHighlightRangeArgs rangesInfo);
        protected abstract void DrawItemHighlight(ListBoxItemObjectInfoArgs e, Rectangle textRect, StringFormat format);
        protected virtual void DrawItemHtmlText(ListBoxItemObjectInfoArgs e, Rectangle textRect, DisplayTextHighlightRangeArgs matchedRanges) {
            StringInfo info = StringPainter.Default.Calculate(e.Cache, e.PaintAppearance, e.ViewInfo.DefaultTextOptions, GetLinkColor(e), e.ItemText, textRect, e.GetHtmlContext());
            info.AutoCorrectForeColor = GetAutoCorrectForeColor(e);
            info.UseHighlightTextColorForDXSkinColors = GetUseHighlightTextColorForDXSkinColors(e);
            DrawItemHtmlTextCore(e, textRect, matchedRanges, info);
        }
        protected virtual void DrawItemHtmlTextCore(ListBoxItemObjectInfoArgs e, Rectangle textRect, DisplayTextHighlightRangeArgs matchedRanges, StringInfo info) {
            if(matchedRanges != null) {
                // When the calculated string info reports SimpleString, the plain match drawing is
                // used. Otherwise the match colors are applied to the string info before it is
                // drawn.
                if(info.SimpleString) {
                    DrawItemMatches(e, textRect, e.PaintAppearance.GetStringFormat(e.ViewInfo.DefaultTextOptions), matchedRanges);
                    return;
                }
                AppearanceDefault innerApp = GetMatchedHtmlTextAppearance(e);
                StringPainter.Default.ApplyMatch(info, matchedRanges.Ranges, innerApp.BackColor, innerApp.ForeColor);
            }
            StringPainter.Default.DrawString(e.Cache, info);
        }
        protected virtual Color GetLinkColor(ListBoxItemObjectInfoArgs e) {
            Color link = e.ViewInfo.LinkColor;
            // Selected items draw links in the HighlightText system color, not in the view info's
            // LinkColor.
            if((e.ItemState & DrawItemState.Selected) == DrawItemState.Selected)
                link = LookAndFeelHelper.GetSystemColor(e.ViewInfo.LookAndFeel, SystemColors.HighlightText);
            return link;
        }
        protected virtual DefaultBoolean GetAutoCorrectForeColor(ListBoxItemObjectInfoArgs e) { return DefaultBoolean.Default; }
        protected virtual bool GetUseHighlightTextColorForDXSkinColors(ListBoxItemObjectInfoArgs e) { return false; }
        protected virtual void DrawTileContent(ListBoxItemObjectInfoArgs e) {
			TableLayout.TemplatedItemViewInfo item = e.TileItemInfo as TableLayout.TemplatedItemViewInfo;
			ITileControl tileEngine = e.ViewInfo.TileEngine;
			// Draws nothing unless both a templated item and a tile engine are present.
			// Matched-string state is refreshed before the tile is painted.
			if(item == null || tileEngine == null) return;
			item.UpdateElementsMatchedString(e.ViewInfo);
			tileEngine.SourcePainter.DrawItem(new TileControlInfoArgs(e.Cache, tileEngine.ViewInfo), e.TileItemInfo);
			// The focus rectangle is drawn only for items that draw their own background.
			if(item.CanDrawBackground())
				DrawFocusRect(e);
		}
		/// <summary>
		/// Example: textRect X=10 W=200 (Right 210) and ActionBounds X=180 give width 180-10-3=167,
		/// leaving a 3 px gap. The width is clamped to 0 when the action area starts left of the
		/// text.
		/// </summary>
		protected virtual Rectangle UpdateTextRect(ListBoxItemObjectInfoArgs e, Rectangle textRect) {
			if(e.ActionBounds.IsEmpty) return textRect;
			if(!e.ActionBounds.IntersectsWith(textRect)) return textRect;
			if(textRect.Right > e.ActionBounds.X)
				textRect.Width = Math.Max(0, e.ActionBounds.X - textRect.X - 3);
			return textRect;
		}
        protected virtual AppearanceDefault GetMatchedHtmlTextAppearance(ListBoxItemObjectInfoArgs e) { return LookAndFeelHelper.GetHighlightSearchAppearance(null, true);}
        protected string GetHighlightText(ListBoxItemObjectInfoArgs e) {
            // The count is clamped to the text length. For example, a count of 5 on "abc" yields
            // "abc".
            int length = Math.Min(e.HighlightCharsCount, e.ItemText.Length);
            return e.ItemText.Substring(0, length);
        }
        /// <summary>
        /// The highlight box is one pixel inset from the item's top and bottom, and one pixel wider
        /// than the prefix text.
        /// </summary>
        protected Rectangle CalcHighlightBounds(ListBoxItemObjectInfoArgs e, Rectangle textRect, StringFormat format, string highlightText) {
            SizeF size = e.PaintAppearance.CalcTextSize(e.Cache, format, highlightText, textRect.Width);
            if(e.ViewInfo.RightToLeft) {
                SizeF fullSize = e.PaintAppearance.CalcTextSize(e.Cache, format, e.ItemText, textRect.Width);
                // For right-to-left text, the box starts where the full text begins. For example,
                // Right=200 with a full text width of 120 gives X=79.
                return new Rectangle(textRect.Right - (int)fullSize.Width - 1, e.Bounds.Y + 1, (int)size.Width + 1, e.Bounds.Height - 2);
            }
            // For left-to-right text, the box starts one pixel left of the text rectangle.
            return new Rectangle(textRect.Left - 1, e.Bounds.Y + 1, (int)size.Width + 1, e.Bounds.Height - 2);
        }
		public virtual int GetHorzPadding(ListBoxItemObjectInfoArgs e) {
			// The item padding is scaled through the view info before use.
			return e.ViewInfo.ScaleInteger(e.Padding.Horizontal);
		}
		public virtual int GetVertPadding(ListBoxItemObjectInfoArgs e) {
			return e.ViewInfo.ScaleInteger(e.Padding.Vertical);
		}
        internal protected virtual Padding GetItemPadding(ListBoxItemObjectInfoArgs e) {
			return e.ViewInfo.ScalePaddingInternal(e.Padding);
		}
		/// <summary>
		/// Returns the given color unchanged. Subclasses override these to change item colors per
		/// state.
		/// </summary>
		public virtual Color GetItemForeColor(ListBoxItemObjectInfoArgs e, ObjectState state, Color defaultColor) {
			return defaultColor;
		}
		public virtual Color GetItemBackColor(ListBoxItemObjectInfoArgs e, ObjectState state, Color defaultColor) {
			return defaultColor;
		}
		internal protected virtual SkinPaddingEdges GetSkinItemPadding(BaseListBoxViewInfo viewInfo, bool onlyForAdvacedMode) {
			return SkinPaddingEdges.Empty;
		}
		internal Rectangle GetItemTextRectangle(ListBoxItemObjectInfoArgs e) {
			return CalcItemTextRectangle(e);
		}
		public virtual CYMENEX.Utils.Design.ISvgPaletteProvider GetSvgPalette(BaseListBoxViewInfo viewInfo, ObjectState state) {
			return null;
		}
		protected internal abstract void DrawItemBar(ListBoxItemObjectInfoArgs e);
        protected abstract Rectangle CalcItemTextRectangle(ListBoxItemObjectInfoArgs e);         
		/// <summary>
		/// Inverts each RGB channel and makes the result fully opaque. For example, (30,144,255)
		/// becomes (225,111,0).
		/// </summary>
		public static Color GetContrastColor(Color color) {
			return Color.FromArgb(255 - color.R, 255 - color.G, 255 - color.B);
		}
		protected virtual void DrawFocusRect(ListBoxItemObjectInfoArgs e) {
			// Drawn only when the view info allows focus rectangles and the item state has the
			// Focus flag. The rectangle uses the back color and its inverse.
			if(e.DrawFocusRect && ((e.ItemState & DrawItemState.Focus) != 0))
				e.Cache.DrawFocusRectangle(e.Bounds, e.PaintAppearance.BackColor, GetContrastColor(e.PaintAppearance.BackColor));
		}
	}
}

#pragma warning restore 1591
