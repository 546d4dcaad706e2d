/*
 * Lays out and tracks the rows of a scrolling value list whose values come one at a time from the
 * owner control's next and previous value methods. On CalcRects the view info builds row infos
 * either from the minimum value downward (best fit) or outward from a center value until the
 * content area is filled, reusing earlier row infos whose value matches. Each row then takes a
 * state from the selected value, the hot row and the owner's disabled check, and picks the
 * matching appearance. Those per-state appearances are merged on CalcConstants, and their text
 * heights fix the row height. Mouse tracking goes through HotInfo, which refreshes and repaints
 * only the rows that change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils;
using System.Windows.Forms;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Drawing;
namespace CYMENEX.XtraEditors.Controls {
	/// <summary>
	/// One row: its value, display text, state, bounds and the appearance picked for that state;
	/// text bounds depend on the owning view info's ItemPadding.
	/// </summary>
	internal class DynamicItemsControlItemInfo {
		public DynamicItemsControlItemInfo(DynamicItemsControlViewInfo viewInfo) {
			this.ViewInfo = viewInfo;
		}
		public DynamicItemsControlViewInfo ViewInfo { get; private set; }
		public object Value { get; set; }
		public string Text { get; set; }
		public ObjectState State { get; set; }
		public Rectangle Bounds { get; set; }
		public Rectangle TextBounds { get; set; }
		public AppearanceObject Appearance { get; set; }
		public void CalcViewInfo(Rectangle bounds) {
			Bounds = bounds;
			TextBounds = CalcTextBounds();
		}
		/// <summary>
		/// Shrinks Bounds by ItemPadding on each side; bounds (0, 0, 100, 20) with padding 3 all
		/// round give (3, 3, 94, 14).
		/// </summary>
		protected Rectangle CalcTextBounds() {
			return new Rectangle(Bounds.X + ViewInfo.ItemPadding.Left, Bounds.Y + ViewInfo.ItemPadding.Top, Bounds.Width - ViewInfo.ItemPadding.Horizontal, Bounds.Height - ViewInfo.ItemPadding.Vertical);
		}
		public SkinElementInfo GetBackgroundInfo() {
			return ViewInfo.GetItemBackgroundInfo(this);
		}
		/// <summary>
		/// The checks run in order, so the last match wins: a value that is both selected and hot
		/// ends Hot, and a disabled value ends Disabled whatever else applies.
		/// </summary>
		protected internal virtual void UpdateState() {
			State = ObjectState.Normal;
			if(Value == ViewInfo.SelectedValue)
				State = ObjectState.Selected;
			if(Value == ViewInfo.HighlightedValue)
				State = ObjectState.Hot;
			if(ViewInfo.IsDisabled(Value))
				State = ObjectState.Disabled;
		}
		/// <summary>
		/// Must run after UpdateState; each of the four states maps to one view info appearance,
		/// and any other state leaves Appearance as it was.
		/// </summary>
		protected internal virtual void UpdateAppearance() {
			switch(State) {
				case ObjectState.Normal:
					Appearance = ViewInfo.PaintAppearance;
					break;
				case ObjectState.Hot:
					Appearance = ViewInfo.AppearanceHighlight;
					break;
				case ObjectState.Selected:
					Appearance = ViewInfo.AppearanceSelected;
					break;
				case ObjectState.Disabled:
					Appearance = ViewInfo.AppearanceDisabled;
					break;
			}
		}
	}	
	internal class DynamicItemsControlViewInfo : BaseStyleControlViewInfo {
		/// <summary>
		/// Built lazily by the DefaultAppearance properties and cleared by ResetAppearanceDefault.
		/// </summary>
		AppearanceDefault defaultAppearanceHighlight, defaultAppearanceSelected, defaultAppearanceDisabled;
		public DynamicItemsControlViewInfo(DynamicItemsControl owner)
			: base(owner) {
		}
		protected int ItemHeight { get; set; }
		/// <summary>
		/// Order matters: UpdatePaintAppearance builds the state appearances and ItemPadding must
		/// be set, because CalcItemHeight reads both.
		/// </summary>
		protected override void CalcConstants() {
			base.CalcConstants();
			UpdatePaintAppearance();
			ItemPadding = GetItemPadding();
			ItemHeight = CalcItemHeight();
		}
		/// <summary>
		/// Returns width 0; the height fits the maximum item count, so a row height of 21 and 7
		/// items give 147.
		/// </summary>
		public override Size CalcBestFit(Graphics g) {
			CalcConstants();
			return new Size(0, ItemHeight * OwnerItemsControl.GetActualMaxItemsCount());
		}
		/// <summary>
		/// Copies the paint appearance's horizontal and vertical alignment, so state text lines up
		/// with normal text.
		/// </summary>
		protected virtual AppearanceDefault CreateDefaultAppearance(Color foreColor, Color backColor) {
			return new AppearanceDefault(foreColor, backColor) { HAlignment = PaintAppearance.HAlignment, VAlignment = PaintAppearance.TextOptions.VAlignment };
		}
		/// <summary>
		/// The base returns Color.Empty for every state color; derived view infos can override
		/// these getters to give the defaults real colors.
		/// </summary>
		protected virtual Color GetHighlightTextColor() {
			return Color.Empty;
		}
		protected virtual Color GetHighlightColor() {
			return Color.Empty;
		}
		protected virtual Color GetSelectedTextColor() {
			return Color.Empty;
		}
		protected virtual Color GetSelectedColor() {
			return Color.Empty;
		}
		protected virtual Color GetDisabledTextColor() {
			return Color.Empty;
		}
		protected virtual Color GetDisabledColor() {
			return Color.Empty;
		}
		public virtual AppearanceDefault DefaultAppearanceHighlight {
			get {
				if(defaultAppearanceHighlight == null) defaultAppearanceHighlight = CreateDefaultAppearance(GetHighlightTextColor(), GetHighlightColor());
				return defaultAppearanceHighlight;
			}
		}
		public virtual AppearanceDefault DefaultAppearanceSelected {
			get {
				if(defaultAppearanceSelected == null) defaultAppearanceSelected = CreateDefaultAppearance(GetSelectedTextColor(), GetSelectedColor());
				return defaultAppearanceSelected;
			}
		}
		public virtual AppearanceDefault DefaultAppearanceDisabled {
			get {
				if(defaultAppearanceDisabled == null) defaultAppearanceDisabled = CreateDefaultAppearance(GetDisabledTextColor(), GetDisabledColor());
				return defaultAppearanceDisabled;
			}
		}
		/// <summary>
		/// Dropping the cached defaults makes the next DefaultAppearance access rebuild them from
		/// the color getters.
		/// </summary>
		protected internal override void ResetAppearanceDefault() {
			base.ResetAppearanceDefault();
			defaultAppearanceDisabled = null;
			defaultAppearanceHighlight = null;
			defaultAppearanceSelected = null;
		}
		public AppearanceObject AppearanceHighlight { get; set; }
		public AppearanceObject AppearanceSelected { get; set; }
		public AppearanceObject AppearanceDisabled { get; set; }
		public DynamicItemsControl OwnerItemsControl { get { return (DynamicItemsControl)OwnerControl; } }
		/// <summary>
		/// For each state a fresh appearance is merged by AppearanceHelper.Combine from the owner's
		/// state appearance and the style controller's appearance when one is set, with the lazily
		/// built default as the last argument; RightToLeft is then copied from the view info.
		/// </summary>
		public override void UpdatePaintAppearance() {
			base.UpdatePaintAppearance();
			AppearanceHighlight = new AppearanceObject();
			AppearanceHelper.Combine(AppearanceHighlight, new AppearanceObject[] { OwnerItemsControl.AppearanceItemHighlight, StyleController == null ? null : StyleController.Appearance }, DefaultAppearanceHighlight);
			AppearanceHighlight.TextOptions.RightToLeft = RightToLeft;
			AppearanceSelected = new AppearanceObject();
			AppearanceHelper.Combine(AppearanceSelected, new AppearanceObject[] { OwnerItemsControl.AppearanceItemSelected, StyleController == null ? null : StyleController.Appearance }, DefaultAppearanceSelected);
			AppearanceSelected.TextOptions.RightToLeft = RightToLeft;
			AppearanceDisabled = new AppearanceObject();
			AppearanceHelper.Combine(AppearanceDisabled, new AppearanceObject[] { OwnerItemsControl.AppearanceItemDisabled, StyleController == null ? null : StyleController.Appearance }, DefaultAppearanceDisabled);
			AppearanceDisabled.TextOptions.RightToLeft = RightToLeft;
		}
		/// <summary>
		/// Row height is the tallest default text height across the normal and three state
		/// appearances plus vertical padding; heights 13, 15, 14 and 14 with padding 3 top and
		/// bottom give 21.
		/// </summary>
		int CalcItemHeight() {
			return Math.Max(Math.Max(Math.Max(PaintAppearance.CalcDefaultTextSize(GInfo.Cache).Height, AppearanceHighlight.CalcDefaultTextSize(GInfo.Cache).Height), AppearanceSelected.CalcDefaultTextSize(GInfo.Cache).Height), AppearanceDisabled.CalcDefaultTextSize(GInfo.Cache).Height) + ItemPadding.Vertical;
		}
		public System.Windows.Forms.Padding ItemPadding { get; private set; }
		/// <summary>
		/// Each side is multiplied by the DPI scale factor and truncated; at a factor of 1.5 a side
		/// of 3 becomes 4.
		/// </summary>
		protected System.Windows.Forms.Padding ScalePadding(System.Windows.Forms.Padding p) {
			float scale = CYMENEX.Skins.DpiProvider.Default.DpiScaleFactor;
			return new Padding((int)(p.Left * scale), (int)(p.Top * scale), (int)(p.Right * scale), (int)(p.Bottom * scale));
		}
		/// <summary>
		/// An empty owner padding falls back to 3 pixels on every side before scaling.
		/// </summary>
		protected virtual System.Windows.Forms.Padding GetItemPadding() {
			return (OwnerItemsControl.ItemPadding == Padding.Empty) ? ScalePadding(new Padding(3)) : ScalePadding(OwnerItemsControl.ItemPadding);
		}
		protected override void CalcRects() {
			base.CalcRects();
			CalcContent();
		}
		/// <summary>
		/// Passing the current Items as the cache lets rows whose value is still shown keep their
		/// info object; states and appearances are then refreshed for every row.
		/// </summary>
		protected virtual void CalcContent() {
			Items = CreateItems(Items);
			UpdateItems();
		}
		/// <summary>
		/// Fills rows top-down starting at MinValue, one for each count from
		/// GetActualMaxItemsCount, with each next value taken from GetNextValue and no InvalidValue
		/// check.
		/// </summary>
		protected virtual System.Collections.Generic.List<DynamicItemsControlItemInfo> CreateBestFitItems(List<DynamicItemsControlItemInfo> cached) {
			Rectangle firstBounds = GetFirstItemBounds();
			object prevValue = MinValue;
			DynamicItemsControlItemInfo item = null;
			int maxVisibleItemsCount = OwnerItemsControl.GetActualMaxItemsCount();
			System.Collections.Generic.List<DynamicItemsControlItemInfo> list = new System.Collections.Generic.List<DynamicItemsControlItemInfo>();
			for(int i = 0; i < maxVisibleItemsCount; i++) {
				item = CreateItemInfo(cached, prevValue);
				item.CalcViewInfo(firstBounds);
				list.Add(item);
				prevValue = GetNextValue(prevValue);
				firstBounds.Y += ItemHeight;
			}
			return list;
		}
		/// <summary>
		/// Outside best fit, the center row sits in the middle of the content and the list is
		/// filled in two passes: the center value and values above it, then values below. The list
		/// is therefore ordered center, upward rows, then downward rows, not top to bottom.
		/// </summary>
		protected virtual System.Collections.Generic.List<DynamicItemsControlItemInfo> CreateItems(List<DynamicItemsControlItemInfo> cached) {
			if(OwnerItemsControl.GetIsBestFit()) return CreateBestFitItems(cached); 
			Rectangle centerBounds = GetCenterItemBounds();
			Rectangle upBounds = centerBounds;
			object prevValue = CenterValue;
			DynamicItemsControlItemInfo item = null;
			System.Collections.Generic.List<DynamicItemsControlItemInfo> list = new System.Collections.Generic.List<DynamicItemsControlItemInfo>();
			while(true) {
				// InvalidValue from GetPrevValue marks the start of the range and ends the upward
				// pass.
				if(prevValue == DynamicItemsControl.InvalidValue) break;
				item = CreateItemInfo(cached, prevValue);
				item.CalcViewInfo(upBounds);
				list.Add(item);
				prevValue = GetPrevValue(prevValue);
				upBounds.Y -= ItemHeight;
				// The test runs on the next row's bounds, so a row that is only partly above the
				// top is still added on the next turn.
				if(upBounds.Bottom < ContentRect.Y) break;
			}
			object nextValue = GetNextValue(centerValue);
			Rectangle bottomBounds = centerBounds;
			bottomBounds.Y += ItemHeight;
			while(true) {
				if(nextValue == DynamicItemsControl.InvalidValue) break;
				item = CreateItemInfo(cached, nextValue);
				item.CalcViewInfo(bottomBounds);
				list.Add(item);
				nextValue = GetNextValue(nextValue);
				bottomBounds.Y += ItemHeight;
				// A row is added while its top does not pass the content bottom, so a partly
				// visible last row is kept.
				if(bottomBounds.Y > ContentRect.Bottom) break;
			}
			return list;
		}
		/// <summary>
		/// Walks Items in list order and returns the first row whose top lies strictly below the
		/// content top, or null if none does.
		/// </summary>
		public DynamicItemsControlItemInfo GetFirstVisibleItem() {
			foreach(DynamicItemsControlItemInfo info in Items) {
				if(ContentRect.Y < info.Bounds.Y) return info;
			}
			return null;
		}
		/// <summary>
		/// Returns the row just before the first one, in list order, whose bottom passes the
		/// content bottom; if no row passes it, the result is null.
		/// </summary>
		public DynamicItemsControlItemInfo GetLastVisibleItem() {
			DynamicItemsControlItemInfo prev = null;
			foreach(DynamicItemsControlItemInfo info in Items) {
				if(ContentRect.Bottom < info.Bounds.Bottom) return prev;
				prev = info;
			}
			return null;
		}
		protected object GetNextValue(object value) {
			return OwnerItemsControl.GetNextValue(value);
		}
		protected object GetPrevValue(object value) {
			return OwnerItemsControl.GetPrevValue(value);
		}
		/// <summary>
		/// A cached info with an equal value is taken out of the cache, so it is reused at most
		/// once and keeps its existing Text; otherwise a new info gets its text from the owner. A
		/// null cache, as on the first layout, always gives new infos.
		/// </summary>
		protected DynamicItemsControlItemInfo CreateItemInfo(List<DynamicItemsControlItemInfo> cached, object value) {
			if(cached == null) return new DynamicItemsControlItemInfo(this) { Value = value, Text = GetDisplayText(value) };
			foreach(DynamicItemsControlItemInfo item in cached) {
				if(object.Equals(item.Value, value)) {
					cached.Remove(item);
					return item;
				}
			}
			return new DynamicItemsControlItemInfo(this) { Value = value, Text = GetDisplayText(value) };
		}
		protected string GetDisplayText(object value) {
			return OwnerItemsControl.GetDisplayText(value);
		}
		/// <summary>
		/// InvalidValue serves as an unset marker: until a value is assigned, the getter adopts the
		/// owner's SelectedValue and keeps it.
		/// </summary>
		object centerValue = DynamicItemsControl.InvalidValue;
		protected internal object CenterValue {
			get {
				if(centerValue == DynamicItemsControl.InvalidValue) centerValue = OwnerItemsControl.SelectedValue;
				return centerValue;
			}
			// Assigning a different value rebuilds the rows around it through
			// OnCenterValueChanged.
			set {
				if(CenterValue == value) return;
				centerValue = value;
				OnCenterValueChanged();
			}
		}
		protected internal object MinValue { get { return OwnerItemsControl.MinValueItem; } }
		protected virtual void OnCenterValueChanged() {
			CalcContent();
		}
		protected void UpdateItems() {
			foreach(DynamicItemsControlItemInfo info in Items) {
				UpdateItem(info);
			}
		}
		protected void UpdateItem(DynamicItemsControlItemInfo item) {
			item.UpdateState();
			item.UpdateAppearance();
		}
		protected virtual Rectangle GetCenterItemBounds() {
			return new Rectangle(ContentRect.X, ContentRect.Y + (ContentRect.Height - ItemHeight) / 2, ContentRect.Width, ItemHeight);
		}
		protected virtual Rectangle GetFirstItemBounds() {
			return new Rectangle(ContentRect.X, ContentRect.Y, ContentRect.Width, ItemHeight);
		}
		public System.Collections.Generic.List<DynamicItemsControlItemInfo> Items { get; private set; }
		/// <summary>
		/// Normal rows get no skin element, so the painter fills them with their appearance; other
		/// states use the skin's highlighted-item element at the row's bounds with the row's state
		/// and ImageIndex -1.
		/// </summary>
		public SkinElementInfo GetItemBackgroundInfo(DynamicItemsControlItemInfo info) {
			if(info.State == ObjectState.Normal) return null;
			return new SkinElementInfo(CommonSkins.GetSkin(OwnerItemsControl.LookAndFeel.ActiveLookAndFeel)[CommonSkins.SkinHighlightedItem], info.Bounds) { ImageIndex = -1, State = info.State };
		}
		public object SelectedValue {
			get { return OwnerItemsControl.SelectedValue; }
		}
		DynamicItemsControlHitInfo hotInfo;
		protected internal bool IsDisabled(object value) {
			return OwnerItemsControl.IsDisabledValue(value);
		}
		/// <summary>
		/// Takes the first row in Items order whose bounds contain the hit point; if none does, the
		/// hit info is left unchanged.
		/// </summary>
		protected internal virtual void CalcHitInfo(DynamicItemsControlHitInfo res) {
			foreach(DynamicItemsControlItemInfo info in Items) {
				if(info.Bounds.Contains(res.HitPoint)) {
					res.ItemInfo = info;
					return;
				}
			}
		}
		public DynamicItemsControlHitInfo HotInfo {
			get { return hotInfo; }
			set {
				// An equal hit info returns early, so moving within the same row causes no refresh
				// or repaint.
				if(HotInfo != null && HotInfo.IsEquals(value)) return;
				DynamicItemsControlHitInfo prev = HotInfo;
				hotInfo = value;
				OnHotInfoChanged(prev);
			}
		}
		/// <summary>
		/// The new hot info is stored before this runs, so re-evaluating the previous row no longer
		/// sees it as highlighted. In Hover selection mode the hovered value becomes the owner's
		/// selection first, yet the row still ends Hot unless disabled, since Hot is checked after
		/// Selected; Update then repaints the invalidated bounds at once.
		/// </summary>
		protected virtual void OnHotInfoChanged(DynamicItemsControlHitInfo prev) {
			if(prev != null && prev.ItemInfo != null) {
				UpdateItem(prev.ItemInfo);
				OwnerControl.Invalidate(prev.ItemInfo.Bounds);
			}
			if(HotInfo != null && HotInfo.ItemInfo != null) {
				if(((DynamicItemsControl)OwnerControl).SelectionMode == DynamicItemsControlSelectionMode.Hover)
					((DynamicItemsControl)OwnerControl).SelectedValue = HotInfo.ItemInfo.Value;
				UpdateItem(HotInfo.ItemInfo);
				OwnerControl.Invalidate(HotInfo.ItemInfo.Bounds);
			}
			OwnerControl.Update();
		}
		/// <summary>
		/// InvalidValue when nothing is hot, so UpdateState's Hot check does not match an ordinary
		/// row value.
		/// </summary>
		public object HighlightedValue {
			get {
				if(HotInfo == null || HotInfo.ItemInfo == null) return DynamicItemsControl.InvalidValue;
				return HotInfo.ItemInfo.Value;
			}
		}
	}
}
