/*
 * Holds the settings of a month popup editor: four item appearances, item padding, drop-down
 * count, popup width and a min/max range. The static constructors of both this class and
 * MonthPopupEdit register the editor under its class name. MonthPopupEdit creates a
 * MonthPopupForm, which hosts a PopupMonthItemsControl filled from these settings and the editor's
 * EditValue. Releasing the mouse over an item writes its date to EditValue, while releasing
 * elsewhere writes null, and either way the popup closes. Left-dragging above or below the popup
 * scrolls the centre month at most once per 50 ms.
 */
#pragma warning disable 1591

namespace CYMENEX.XtraEditors.Controls {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using CYMENEX.Accessibility;
    using CYMENEX.Utils;
    using CYMENEX.XtraEditors.Drawing;
    using CYMENEX.XtraEditors.Registrator;
    using CYMENEX.XtraEditors.Repository;
    using CYMENEX.XtraEditors.ViewInfo;
    internal class RepositoryItemMonthPopupEdit : RepositoryItemPopupBase {
        AppearanceObject appearanceItem, appearanceItemHighlight, appearanceItemSelected, appearanceItemDisabled;
        /// <summary>
        /// minValue starts as default(DateTime), which equals DateTime.MinValue, so a new item is
        /// unbounded at both ends.
        /// </summary>
        DateTime minValue, maxValue = DateTime.MaxValue;
        internal static string EditorClassNameCore { get { return "MonthPopupEdit"; } }
        static RepositoryItemMonthPopupEdit() {
            Register();
        }
        public RepositoryItemMonthPopupEdit() {
            // Matches the [DefaultValue(7)] below and the control's own default.
            this.DropDownCount = 7;
            this.appearanceItem = CreateAppearance("Normal");
            this.appearanceItemHighlight = CreateAppearance("Highlight");
            this.appearanceItemSelected = CreateAppearance("Selected");
            this.appearanceItemDisabled = CreateAppearance("Disabled");
        }
        /// <summary>
        /// BeginUpdate/EndUpdate bracket the copy. A source of another repository type copies only
        /// the base settings.
        /// </summary>
        public override void Assign(RepositoryItem item) {
            base.Assign(item);
            RepositoryItemMonthPopupEdit source = item as RepositoryItemMonthPopupEdit;
            if (source == null) return;
            try {
                BeginUpdate();
                AppearanceItem.Assign(source.AppearanceItem);
                AppearanceItemHighlight.Assign(source.AppearanceItemHighlight);
                AppearanceItemSelected.Assign(source.AppearanceItemSelected);
                AppearanceItemDisabled.Assign(source.AppearanceItemDisabled);
                DropDownCount = source.DropDownCount;
                PopupWidth = source.PopupWidth;
                // Writing the fields directly skips the setters' mutual clamping and
                // OnPropertiesChanged, so the source's pair is copied exactly.
                minValue = source.MinValue;
                maxValue = source.MaxValue;
                ItemPadding = source.ItemPadding;
            }
            finally {
                EndUpdate();
            }
        }
        protected override void DestroyAppearances() {
            base.DestroyAppearances();
            DestroyAppearance(AppearanceItem);
            DestroyAppearance(AppearanceItemHighlight);
            DestroyAppearance(AppearanceItemSelected);
            DestroyAppearance(AppearanceItemDisabled);
        }
        public override string EditorTypeName { get { return EditorClassNameCore; } }
        internal static void Register() {
            // Binds the editor name to the editor, repository item, view info, painter and
            // accessibility types.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(EditorClassNameCore,
           typeof(MonthPopupEdit), typeof(RepositoryItemMonthPopupEdit), typeof(PopupBaseEditViewInfo),
           new ButtonEditPainter(), true, null, typeof(CYMENEX.Accessibility.PopupEditAccessible)));
        }
        [DefaultValue(0)]
        public int PopupWidth { get; set; }
        [DefaultValue(7)]
        public int DropDownCount { get; set; }
        bool ShouldSerializeMinValue() { return MinValue != DateTime.MinValue; }
        [Description(""), DXCategory(CategoryName.Behavior)]
        [RefreshProperties(RefreshProperties.All)]
        public DateTime MinValue {
            get { return minValue; }
            set {
                if(MinValue == value) return;
                minValue = value;
                // Keeps MaxValue >= MinValue. When clamping happens, the MaxValue setter raises
                // its own OnPropertiesChanged before this one, so two notifications fire. It does
                // not recurse, because both values are then equal.
                if(MaxValue < MinValue) MaxValue = MinValue;
                OnPropertiesChanged();
            }
        }
        bool ShouldSerializeMaxValue() { return MaxValue != DateTime.MaxValue; }
        [Description(""), DXCategory(CategoryName.Behavior)]
        [RefreshProperties(RefreshProperties.All)]
        public DateTime MaxValue {
            get { return maxValue; }
            set {
                if(MaxValue == value) return;
                maxValue = value;
                // The mirror rule: lowering MaxValue below MinValue drags MinValue down to it.
                if(MaxValue < MinValue) MinValue = MaxValue;
                OnPropertiesChanged();
            }
        }
        void ResetItemPadding() { ItemPadding = Padding.Empty; }
        bool ShouldSerializeItemPadding() { return ItemPadding != Padding.Empty; }
        /// <summary>
        /// A plain auto-property, so setting it raises no OnPropertiesChanged. The popup control
        /// reads it when created.
        /// </summary>
        public Padding ItemPadding { get; set; }
        bool ShouldSerializeAppearanceItem() { return AppearanceItem.ShouldSerialize(); }
        [Description(""), DXCategory(CategoryName.Appearance), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual AppearanceObject AppearanceItem {
            get { return appearanceItem; }
        }
        bool ShouldSerializeAppearanceItemHighlight() { return AppearanceItemHighlight.ShouldSerialize(); }
        [Description(""), DXCategory(CategoryName.Appearance), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual AppearanceObject AppearanceItemHighlight {
            get { return appearanceItemHighlight; }
        }
        bool ShouldSerializeAppearanceItemSelected() { return AppearanceItemSelected.ShouldSerialize(); }
        [Description(""), DXCategory(CategoryName.Appearance), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual AppearanceObject AppearanceItemSelected {
            get { return appearanceItemSelected; }
        }
        bool ShouldSerializeAppearanceItemDisabled() { return AppearanceItemDisabled.ShouldSerialize(); }
        [Description(""), DXCategory(CategoryName.Appearance), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual AppearanceObject AppearanceItemDisabled {
            get { return appearanceItemDisabled; }
        }
    }
}
namespace CYMENEX.XtraEditors.Controls {
    using CYMENEX.XtraEditors.Repository;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using CYMENEX.Skins;
    using CYMENEX.Utils;
    using CYMENEX.XtraEditors.Popup;
    /// <summary>
    /// The month list shown inside the popup. It copies the editor's settings once, on
    /// construction, and uses hover selection.
    /// </summary>
    internal class PopupMonthItemsControl : MonthItemsControl {
        public PopupMonthItemsControl(MonthPopupEdit ownerEdit) {
            OwnerEdit = ownerEdit;
            UpdateProperties();
            SelectionMode = DynamicItemsControlSelectionMode.Hover;
        }
        protected virtual void UpdateProperties() {
            AppearanceItem.Assign(OwnerEdit.Properties.AppearanceItem);
            AppearanceItemHighlight.Assign(OwnerEdit.Properties.AppearanceItemHighlight);
            AppearanceItemSelected.Assign(OwnerEdit.Properties.AppearanceItemSelected);
            AppearanceItemDisabled.Assign(OwnerEdit.Properties.AppearanceItemDisabled);
            ItemPadding = OwnerEdit.Properties.ItemPadding;
            // An even DropDownCount is raised to the next odd number by the MaxItemsCount setter.
            MaxItemsCount = OwnerEdit.Properties.DropDownCount;
            // A null EditValue opens the popup on today's date.
            SelectedValue = OwnerEdit.EditValue == null ? DateTime.Today.Date : OwnerEdit.EditValue;
            MinValue = OwnerEdit.Properties.MinValue;
            MaxValue = OwnerEdit.Properties.MaxValue;
        }
        public MonthPopupEdit OwnerEdit { get; private set; }
        /// <summary>
        /// Any mouse release closes the popup. Because the form captures the mouse on show, this
        /// includes releases outside the control, which find no item and clear EditValue to null.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            var hitInfo = CalcHitInfo(e.Location);
            if(hitInfo.ItemInfo != null) {
                SelectedValue = hitInfo.ItemInfo.Value;
                OwnerEdit.EditValue = SelectedValue;
            }
            else {
                OwnerEdit.EditValue = null;
            }
            OwnerEdit.ClosePopup();
        }
        protected DateTime LastOutsideScrollTime { get; set; }
        protected override void OnMouseMove(MouseEventArgs e) {
            DXMouseEventArgs arg = e is DXMouseEventArgs ? (DXMouseEventArgs)e : new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
            base.OnMouseMove(e);
            if(arg.Handled) return;
            // Dragging with the button held outside the control scrolls the list.
            OnScrollOutside(e);
        }
        private void OnScrollOutside(MouseEventArgs e) {
            // Acts only for the left button, only outside the client area, and no more often than
            // every 50 ms.
            if(e.Button != MouseButtons.Left) return;
            if(ClientRectangle.Contains(e.Location)) return;
            if((DateTime.Now - LastOutsideScrollTime).TotalMilliseconds < 50) return;
            LastOutsideScrollTime = DateTime.Now;
            // Clears the selection before moving the centre. The setter relayouts even if the step
            // below turns out invalid and returns early.
            SelectedValue = null;
            if(e.Location.Y > ClientRectangle.Bottom) {
                // Below the popup steps forward one month, above steps back. InvalidValue at a
                // range end leaves the centre where it is.
                var val = GetNextValue(ViewInfo.CenterValue);
                if(object.Equals(val, InvalidValue)) return;
                ViewInfo.CenterValue = val;
               } else if(e.Location.Y < ClientRectangle.Top) {
                var val = GetPrevValue(ViewInfo.CenterValue);
                if(object.Equals(val, InvalidValue)) return;
                ViewInfo.CenterValue = val;
            }
            // Invalidate plus Update repaints at once instead of waiting for the message queue.
            Invalidate();
            Update();
        }
    }
    internal class MonthPopupForm : PopupBaseForm {
        public MonthPopupForm(PopupBaseEdit ownerEdit)
            : base(ownerEdit) {
            // The cast assumes the form is only created by MonthPopupEdit.CreatePopupForm.
            Control = new PopupMonthItemsControl((MonthPopupEdit)OwnerEdit);
            Control.Dock = DockStyle.Fill;
            Controls.Add(Control);
        }
        protected PopupMonthItemsControl Control { get; private set; }
        protected MonthPopupEdit MonthEdit { get { return (MonthPopupEdit)OwnerEdit; } }
        protected override Size CalcFormSizeCore() {
            // A zero PopupFormSize width falls back to 120 pixels scaled for DPI, for example 180
            // at a factor of 1.5. The height is always the control's preferred height.
            return new Size(MonthEdit.Properties.PopupFormSize.Width == 0 ? (int)(DpiProvider.Default.DpiScaleFactor * 120f) : MonthEdit.Properties.PopupFormSize.Width,
                Control.GetPreferredSize(Size.Empty).Height);
        }
        /// <summary>
        /// SelectedDate converts a null selection to DateTime.MinValue.
        /// </summary>
        public override object ResultValue { get { return Control.SelectedDate; } }
        protected override void OnShown(EventArgs e) {
            base.OnShown(e);
            // Capturing the mouse routes moves and releases outside the popup to the control,
            // which is what the outside-drag scrolling and click-to-close rely on.
            Control.Capture = true;
        }
    }
    internal class MonthPopupEdit : PopupBaseEdit {
        static MonthPopupEdit() {
            RepositoryItemMonthPopupEdit.Register();
        }
        public override string EditorTypeName { get { return RepositoryItemMonthPopupEdit.EditorClassNameCore; } }
        protected override PopupBaseForm CreatePopupForm() {
            return new MonthPopupForm(this);
        }
        /// <summary>
        /// Reports that the editor never holds focus inside itself.
        /// </summary>
        public override bool EditorContainsFocus { get { return false; } }
        public new RepositoryItemMonthPopupEdit Properties { get { return (RepositoryItemMonthPopupEdit)base.Properties; } }
        protected internal override Rectangle CalcPopupFormBounds(Size size) {
            Rectangle result = base.CalcPopupFormBounds(size);
            Rectangle r = RectangleToScreen(ClientRectangle);
            // Keeps the base X and size but centres the popup vertically on the editor. For an
            // editor at screen Y 300 with height 20 and a popup 140 high, Y = 300 + (20 - 140) / 2
            // = 240.
            return new Rectangle(result.X,  r.Y + (r.Height - result.Height) / 2, result.Width, result.Height);
        }
    }
}

#pragma warning restore 1591
