/*
 * Keeps one selected value and asks virtual hooks (GetPrevValue, GetNextValue, GetDisplayText,
 * IsDisabledValue, MinValueItem) for its neighbours and their text, so a subclass defines the item
 * sequence while the view info and painter created here lay out and draw it. Four appearance
 * objects are created in the constructor and destroyed in Dispose. Setting ItemPadding,
 * MaxItemsCount or SelectedValue to a new value calls LayoutChanged so the view info recomputes.
 * Mouse enter, move and leave refresh ViewInfo.HotInfo through CalcHitInfo, which hands a hit
 * record to the view info to fill.
 */
#pragma warning disable 1591

namespace CYMENEX.XtraEditors.Controls {
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;
    using CYMENEX.XtraEditors.ViewInfo;
    using CYMENEX.XtraEditors.Drawing;
    using CYMENEX.Accessibility;
    using CYMENEX.Skins;
    using CYMENEX.Utils;
    internal class DynamicItemsControl : BaseStyleControl {
        AppearanceObject appearanceItem, appearanceItemHighlight, appearanceItemSelected, appearanceItemDisabled;
        Padding itemPadding;
        object selectedValue;
        /// <summary>
        /// Odd by default; the MaxItemsCount setter keeps it odd.
        /// </summary>
        int maxItemsCount = 7;
        public DynamicItemsControl() {
            this.appearanceItem = CreateAppearance();
            this.appearanceItemHighlight = CreateAppearance();
            this.appearanceItemSelected = CreateAppearance();
            this.appearanceItemDisabled = CreateAppearance();
            this.itemPadding = Padding.Empty;
           // Writes the field directly, so OnSelectedValueChanged is not raised during
           // construction. GetDefaultValue is virtual and runs before the subclass constructor
           // body.
           this.selectedValue = GetDefaultValue();
        }
        protected internal virtual bool GetIsBestFit() { return false; }
        public DynamicItemsControlSelectionMode SelectionMode { get; set; }
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
            base.SetBoundsCore(x, y, width, height, specified);
        }
        protected virtual object GetDefaultValue() { return null; }
        /// <summary>
        /// The item appearances are destroyed after the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            DestroyAppearance(appearanceItem);
            DestroyAppearance(appearanceItemDisabled);
            DestroyAppearance(appearanceItemSelected);
            DestroyAppearance(appearanceItemHighlight);
        }
        protected override BaseStyleControlViewInfo CreateViewInfo() { return new DynamicItemsControlViewInfo(this); }
        protected override BaseControlPainter CreatePainter() { return new DynamicItemsControlPainter(); }
        private bool ShouldSerializeAppearanceItem() { return AppearanceItem.ShouldSerialize(); }
        [DXCategory(CategoryName.Appearance), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual AppearanceObject AppearanceItem {
            get { return appearanceItem; }
        }
        private bool ShouldSerializeAppearanceItemHighlight() { return AppearanceItemHighlight.ShouldSerialize(); }
        [DXCategory(CategoryName.Appearance), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual AppearanceObject AppearanceItemHighlight {
                get { return appearanceItemHighlight; }
        }
        private bool ShouldSerializeAppearanceItemSelected() { return AppearanceItemSelected.ShouldSerialize(); }
        [DXCategory(CategoryName.Appearance), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual AppearanceObject AppearanceItemSelected {
                get { return appearanceItemSelected; }
        }
        private bool ShouldSerializeAppearanceItemDisabled() { return AppearanceItemDisabled.ShouldSerialize(); }
        [DXCategory(CategoryName.Appearance), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual AppearanceObject AppearanceItemDisabled {
                get { return appearanceItemDisabled; }
        }
        [DXCategory(CategoryName.Layout)]
        public Padding ItemPadding {
            get { return itemPadding; }
            set {
                // Equal padding returns early, so no layout pass is triggered.
                if(ItemPadding == value) return;
                itemPadding = value;
                LayoutChanged();
            }
        }
        /// <summary>
        /// By default the view centres on the selected item.
        /// </summary>
        protected internal virtual object GetCenterValue() { return SelectedValue; }
        protected internal virtual string GetDisplayText(object value) { return value == null ? "" : value.ToString(); }
        protected internal virtual object GetPrevValue(object value) { return null; }
        protected internal virtual object GetNextValue(object value) { return null; }
        protected internal virtual object MinValueItem { get { return InvalidValue; } }
        /// <summary>
        /// Sentinel that subclasses return when no neighbour exists. Since it is a plain object,
        /// object.Equals matches only this one instance.
        /// </summary>
        public static object InvalidValue = new object();
        public object SelectedValue {
            get { return selectedValue; }
            set {
                // object.Equals handles null on either side and compares boxed values such as
                // DateTime by value, so re-assigning the same date is ignored.
                if(object.Equals(selectedValue, value)) return;
                selectedValue = value;
                OnSelectedValueChanged();
            }
        }
        protected virtual void OnSelectedValueChanged() {
            LayoutChanged();
            Update();
        }
        /// <summary>
        /// proposedSize is ignored. The width stays the control's current width and only the height
        /// comes from CalcBestFit. The graphics are always released in the finally block.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize) {
            ViewInfo.GInfo.AddGraphics(null, ScaleDPI); try {
                var bounds = ViewInfo.CalcBestFit(ViewInfo.GInfo.Graphics);
                var size = Size;
                size = new Size(size.Width, bounds.Height);
                return size;
            }finally {
                ViewInfo.GInfo.ReleaseGraphics();
            }
        }
        public virtual int MaxItemsCount {
            get { return maxItemsCount; }
            set {
                // Even values are raised to the next odd one before the comparison. For example, 6
                // becomes 7, 0 becomes 1 and -2 becomes -1.
                if(value % 2 == 0) value++;
                if(MaxItemsCount == value) return;
                maxItemsCount = value;
                LayoutChanged();
            }
        }
        public override Size CalcBestSize() {
            return GetPreferredSize(Size.Empty);
        }
        protected internal virtual bool IsDisabledValue(object value) { return false; }
        public virtual DynamicItemsControlHitInfo CalcHitInfo(Point point) {
            DynamicItemsControlHitInfo res = new DynamicItemsControlHitInfo() { HitPoint = point };
            ViewInfo.CalcHitInfo(res);
            return res;
        }
        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
        }
         protected internal new DynamicItemsControlViewInfo ViewInfo { get { return (DynamicItemsControlViewInfo)base.ViewInfo; } }
        protected override void OnMouseMove(MouseEventArgs e) {
            // The hot item is refreshed only when this event argument is not marked Handled after
            // the base handler runs.
            DXMouseEventArgs arg = e is DXMouseEventArgs ? (DXMouseEventArgs)e : new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
            base.OnMouseMove(e);
            if(arg.Handled) return;
            ViewInfo.HotInfo = CalcHitInfo(e.Location);
        }
        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
            // Hit-tests a point far outside the control, so HotInfo describes a position away from
            // every item.
            ViewInfo.HotInfo = CalcHitInfo(new Point(-10000, -10000));
        }
        protected override void OnMouseEnter(EventArgs e) {
            base.OnMouseEnter(e);
            // Control.MousePosition is in screen coordinates, so it is converted before
            // hit-testing.
            ViewInfo.HotInfo = CalcHitInfo(PointToClient(Control.MousePosition));
        }
        /// <summary>
        /// Overridden by MonthItemsControl to cap the count by the allowed range.
        /// </summary>
        public virtual int GetActualMaxItemsCount() {
            return MaxItemsCount;
        }
    }
    internal class DynamicItemsControlHitInfo {
        public Point HitPoint {
            get;
            set;
        }
        public DynamicItemsControlItemInfo ItemInfo {
            get;
            set;
        }
        /// <summary>
        /// Two records with no item are equal. A record with an item never equals one without.
        /// </summary>
        public bool IsEquals(DynamicItemsControlHitInfo hitInfo) {
            if(ItemInfo == null && hitInfo.ItemInfo == null) return true;
            if(ItemInfo == null || hitInfo.ItemInfo == null) return false;
            return ItemInfo.Value == hitInfo.ItemInfo.Value;
        }
    }
}

#pragma warning restore 1591
