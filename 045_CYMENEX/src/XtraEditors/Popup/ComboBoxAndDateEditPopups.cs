/*
 * Supplies the drop-down pieces for combo box and date editors. For the combo box, list-box view
 * infos fix item height, text options and padding, choose between two shared item painters, and
 * bind HTML item text to the popup's owner editor. For the date editor, a touch popup form creates
 * a touch calendar, converts the editor value into the calendar handler's selected date, and
 * passes disable-date queries on to the repository item. The calendar reads its limits,
 * increments, mask and time display from the editor's properties and falls back to neutral
 * defaults when it has no form. Its handler moves the selected date onto an enabled date inside
 * those limits, computes the first and last selectable day, month and year, and builds the hour,
 * minute, second and AM/PM pickers.
 */
namespace CYMENEX.XtraEditors.Popup
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Forms;
    using CYMENEX.Data;
    using CYMENEX.Data.DataView;
    using CYMENEX.Data.Images;
    using CYMENEX.Data.Selection;
    using CYMENEX.Data.Template;
    using CYMENEX.Drawing;
    using CYMENEX.Drawing.Internal;
    using CYMENEX.Printing.Core;
    using CYMENEX.Sparkline.Core;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Data;
    using CYMENEX.Utils.Diagnostics;
    using CYMENEX.Utils.Drawing.Helpers;
    using CYMENEX.Utils.Html;
    using CYMENEX.Utils.Html.Css;
    using CYMENEX.Utils.Html.Internal;
    using CYMENEX.Utils.Printing;
    using CYMENEX.Utils.Serializing;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Calendar;
    using CYMENEX.XtraEditors.Docking;
    using CYMENEX.XtraEditors.Drawing;
    using CYMENEX.XtraEditors.Internal;
    using CYMENEX.XtraEditors.Popups;
    using CYMENEX.XtraEditors.Printing;
    using CYMENEX.XtraEditors.Repository;
    using CYMENEX.XtraEditors.ViewInfo;

    /// <summary>
    /// Layout and painting settings for a simple popup list box: the skin background element is
    /// used but not drawn, and inplace paddings apply.
    /// </summary>
    public class SimplePopupListBoxViewInfo : BaseListBoxViewInfo
    {

        /// <summary>
        /// One text options object shared by every item; it is built once in the constructor and
        /// returned by DefaultTextOptions.
        /// </summary>
        readonly TextOptions popupListBoxTextOptions;

        public SimplePopupListBoxViewInfo(SimplePopupListBox owner) : base(owner)
        {
            // Text sits at the near edge and is centred vertically; it wraps, and when it still
            // does not fit it is trimmed with an ellipsis.
            this.popupListBoxTextOptions = new TextOptions(HorzAlignment.Near, VertAlignment.Center, WordWrap.Wrap, Trimming.EllipsisCharacter);
        }

        protected override bool UseSkinBackgroundElement => true;

        protected override bool DrawSkinBackgroundElement => false;

        protected override bool UseInplacePaddings => true;

        /// <summary>
        /// Gives other code in the assembly the computed size of the item at the given index.
        /// </summary>
        protected internal System.Drawing.Size GetItemSize(int index) => this.CalcItemSize(index, false);

        /// <summary>
        /// A nonzero DropDownItemHeight replaces the base minimum outright, even when it is
        /// smaller: with a base of 18 and a drop-down height of 12 the result is 12. A zero
        /// drop-down height keeps the base value.
        /// </summary>
        protected internal override int CalcItemMinHeight()
        {
            int height = base.CalcItemMinHeight();
            if (this.DropDownItemHeight != 0)
            {
                height = this.DropDownItemHeight;
            }
            return height;
        }

        public override TextOptions DefaultTextOptions => this.popupListBoxTextOptions;

        /// <summary>
        /// Zero keeps the computed minimum height at this level; PopupListBoxViewInfo overrides it
        /// with the value from the list box's properties.
        /// </summary>
        protected virtual int DropDownItemHeight => 0;

        /// <summary>
        /// HTML drawing is on only when an owner editor exists and its own view info allows HTML
        /// strings; with no owner editor it is off.
        /// </summary>
        protected internal override bool GetHtmlDrawText() => (this.OwnerEdit != null) && this.OwnerEdit.ViewInfo.AllowHtmlString;

        /// <summary>
        /// Null when the list box has no owner editor.
        /// </summary>
        protected override object GetHtmlImages() => this.OwnerEdit?.Properties.HtmlImages;

        /// <summary>
        /// Null when the owner control is not a SimplePopupListBox or has no owner editor; the HTML
        /// members above depend on this value.
        /// </summary>
        protected BaseEdit OwnerEdit => this.OwnerControl?.OwnerEdit;

        /// <summary>
        /// Both painters are shared singletons. Skinned highlighting selects the skin painter;
        /// otherwise the plain combo painter with its fixed paddings is used.
        /// </summary>
        protected override BaseListBoxItemPainter CreateItemPainter() => 
            this.IsSkinnedHighlightingEnabled ? ((BaseListBoxItemPainter) ComboBoxSkinItemPainter.Instance) : ((BaseListBoxItemPainter) ComboBoxItemPainter.Instance);

        /// <summary>
        /// An item counts as focused when either its Focus or its Selected state flag is set, so a
        /// selected item gets the focused look even without keyboard focus.
        /// </summary>
        protected internal override bool IsFocusedItem(ListBoxItemObjectInfoArgs e) => ((e.ItemState & DrawItemState.Focus) != DrawItemState.None) || ((e.ItemState & DrawItemState.Selected) != DrawItemState.None);

        /// <summary>
        /// Cast with as, so the value is null when the owner is some other list box type.
        /// </summary>
        protected SimplePopupListBox OwnerControl =>
            base.OwnerControl as SimplePopupListBox;
    }
}
namespace CYMENEX.XtraEditors.Popup
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Forms;
    using CYMENEX.Data;
    using CYMENEX.Data.DataView;
    using CYMENEX.Data.Images;
    using CYMENEX.Data.Selection;
    using CYMENEX.Data.Template;
    using CYMENEX.Drawing;
    using CYMENEX.Drawing.Internal;
    using CYMENEX.Printing.Core;
    using CYMENEX.Sparkline.Core;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Data;
    using CYMENEX.Utils.Diagnostics;
    using CYMENEX.Utils.Drawing.Helpers;
    using CYMENEX.Utils.Html;
    using CYMENEX.Utils.Html.Css;
    using CYMENEX.Utils.Html.Internal;
    using CYMENEX.Utils.Printing;
    using CYMENEX.Utils.Serializing;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Calendar;
    using CYMENEX.XtraEditors.Docking;
    using CYMENEX.XtraEditors.Drawing;
    using CYMENEX.XtraEditors.Internal;
    using CYMENEX.XtraEditors.Printing;
    using CYMENEX.XtraEditors.Repository;
    using CYMENEX.XtraEditors.ViewInfo;

    /// <summary>
    /// Specialization for PopupListBox: item height comes from the list box's properties, and HTML
    /// item text is bound to the popup's owner editor.
    /// </summary>
    public class PopupListBoxViewInfo : SimplePopupListBoxViewInfo
    {

        public PopupListBoxViewInfo(PopupListBox owner) : base(owner)
        {
        }

        /// <summary>
        /// Each call builds a new context for the given owner.
        /// </summary>
        protected override ListBoxHtmlContext CreateHtmlContext(BaseListBoxControl owner) => 
            new PopupListBoxHtmlContext(owner);

        /// <summary>
        /// Hides the base property with the narrower type; the value is null when the owner is not
        /// a PopupListBox.
        /// </summary>
        protected PopupListBox OwnerControl =>
            base.OwnerControl as PopupListBox;

        /// <summary>
        /// Read by CalcItemMinHeight. A DropDownItemHeight of zero in the properties keeps the
        /// computed height.
        /// </summary>
        protected override int DropDownItemHeight =>
            this.OwnerControl.Properties.DropDownItemHeight;

        protected override bool UseSkinBackgroundElement => true;

        protected override bool DrawSkinBackgroundElement => false;

        /// <summary>
        /// Hides the base property; the value is null when the owner editor is not a ComboBoxEdit.
        /// </summary>
        protected ComboBoxEdit OwnerEdit =>
            base.OwnerEdit as ComboBoxEdit;
    }
}
namespace CYMENEX.XtraEditors.Popup
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using CYMENEX.Utils.Html.Internal;
    using CYMENEX.XtraEditors.ViewInfo;

    /// <summary>
    /// HTML context for popup list items that takes its container and sender from the popup's owner
    /// editor rather than from the list box itself.
    /// </summary>
    class PopupListBoxHtmlContext : ListBoxHtmlContext
    {
        readonly PopupListBox OwnerControl;

        public PopupListBoxHtmlContext(BaseListBoxControl control) : base(control)
        {
            // Stored with as, so the field is null for any list box that is not a PopupListBox;
            // both overrides below dereference it.
            this.OwnerControl = control as PopupListBox;
        }

        /// <summary>
        /// The HTML container is searched for starting from the owner editor.
        /// </summary>
        protected override object GetContainerCore() =>
            DxHtmlBinderHelper.FindContainer(OwnerControl.OwnerEdit);

        /// <summary>
        /// HTML handlers see the owner editor as the sender.
        /// </summary>
        protected override object SenderCore => OwnerControl.OwnerEdit;
    }
}
namespace CYMENEX.XtraEditors.Popup
{
    using System;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Forms;
    using CYMENEX.Data;
    using CYMENEX.Data.DataView;
    using CYMENEX.Data.Images;
    using CYMENEX.Data.Selection;
    using CYMENEX.Data.Template;
    using CYMENEX.Drawing;
    using CYMENEX.Drawing.Internal;
    using CYMENEX.Printing.Core;
    using CYMENEX.Sparkline.Core;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Data;
    using CYMENEX.Utils.Diagnostics;
    using CYMENEX.Utils.Drawing.Helpers;
    using CYMENEX.Utils.Html;
    using CYMENEX.Utils.Html.Css;
    using CYMENEX.Utils.Html.Internal;
    using CYMENEX.Utils.Printing;
    using CYMENEX.Utils.Serializing;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Calendar;
    using CYMENEX.XtraEditors.Docking;
    using CYMENEX.XtraEditors.Drawing;
    using CYMENEX.XtraEditors.Internal;
    using CYMENEX.XtraEditors.Popups;
    using CYMENEX.XtraEditors.Printing;
    using CYMENEX.XtraEditors.Repository;
    using CYMENEX.XtraEditors.ViewInfo;

    /// <summary>
    /// Plain item painter for combo popups: a fixed horizontal padding of 4, and left and right
    /// item padding of 2.
    /// </summary>
    public class ComboBoxItemPainter : ListBoxItemPainter
    {
        /// <summary>
        /// A single shared instance, chosen by CreateItemPainter when skinned highlighting is off.
        /// </summary>
        public static readonly ComboBoxItemPainter Instance = new ComboBoxItemPainter();

        public override int GetHorzPadding(ListBoxItemObjectInfoArgs e) => 4;

        protected internal override Padding GetItemPadding(ListBoxItemObjectInfoArgs e)
        {
            Padding itemPadding = base.GetItemPadding(e);
            // Only the sides are replaced: a base padding of (5, 3, 5, 3) becomes (2, 3, 2, 3).
            return new Padding(2, itemPadding.Top, 2, itemPadding.Bottom);
        }
    }
}
namespace CYMENEX.XtraEditors.Popup
{
    using System;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Forms;
    using CYMENEX.Data;
    using CYMENEX.Data.DataView;
    using CYMENEX.Data.Images;
    using CYMENEX.Data.Selection;
    using CYMENEX.Data.Template;
    using CYMENEX.Drawing;
    using CYMENEX.Drawing.Internal;
    using CYMENEX.Printing.Core;
    using CYMENEX.Sparkline.Core;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Data;
    using CYMENEX.Utils.Diagnostics;
    using CYMENEX.Utils.Drawing.Helpers;
    using CYMENEX.Utils.Internal;
    using CYMENEX.Utils.Printing;
    using CYMENEX.Utils.Skins;
    using CYMENEX.Utils.Text;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Calendar;
    using CYMENEX.XtraEditors.Docking;
    using CYMENEX.XtraEditors.Drawing;
    using CYMENEX.XtraEditors.Internal;
    using CYMENEX.XtraEditors.Printing;
    using CYMENEX.XtraEditors.Repository;
    using CYMENEX.XtraEditors.ViewInfo;

    /// <summary>
    /// Skinned counterpart of ComboBoxItemPainter; it adds only a shared instance for
    /// CreateItemPainter.
    /// </summary>
    public class ComboBoxSkinItemPainter : ListBoxSkinItemPainter
    {
        public static readonly ComboBoxSkinItemPainter Instance = new ComboBoxSkinItemPainter();
    }
}
namespace CYMENEX.XtraEditors.Popup
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Forms;
    using CYMENEX.Data;
    using CYMENEX.Data.DataView;
    using CYMENEX.Data.Images;
    using CYMENEX.Data.Properties;
    using CYMENEX.Data.Selection;
    using CYMENEX.Data.Template;
    using CYMENEX.Drawing;
    using CYMENEX.Drawing.Internal;
    using CYMENEX.Printing.Core;
    using CYMENEX.Sparkline.Core;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Controls;
    using CYMENEX.Utils.Data;
    using CYMENEX.Utils.Diagnostics;
    using CYMENEX.Utils.Drawing.Helpers;
    using CYMENEX.Utils.Html;
    using CYMENEX.Utils.Html.Css;
    using CYMENEX.Utils.Html.Internal;
    using CYMENEX.Utils.Printing;
    using CYMENEX.Utils.Serializing;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Calendar;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraEditors.Docking;
    using CYMENEX.XtraEditors.Drawing;
    using CYMENEX.XtraEditors.Internal;
    using CYMENEX.XtraEditors.Popups;
    using CYMENEX.XtraEditors.Printing;
    using CYMENEX.XtraEditors.Repository;
    using CYMENEX.XtraEditors.ViewInfo;

    /// <summary>
    /// Hidden from the designer toolbox. Touch popup for a DateEdit: it creates the
    /// DateEditTouchCalendar, pushes values into its handler and answers disable-date queries
    /// through the repository item.
    /// </summary>
    [ToolboxItem(false)]
    public class TouchPopupDateEditForm : TouchPopupForm
    {
        public TouchPopupDateEditForm(PopupBaseEdit ownerEdit) : base(ownerEdit)
        {
        }

        protected override void CreateTouchCalendar()
        {
            // The calendar receives this form so that it can reach the DateEdit and its
            // properties.
            base.TouchCalendar = new DateEditTouchCalendar(this);
        }

        public override void SetDate(object val)
        {
            // Null-like values fall back to GetNullDate; any other value is converted by the
            // editor's properties.
            DateTime date = this.IsNull(val) ? this.GetNullDate() : this.DateEdit.Properties.ConvertToDateTime(val);
            // Before a calendar exists the converted date is simply dropped.
            if (base.TouchCalendar != null)
            {
                base.TouchCalendar.Handler.SelectedDate = date;
            }
        }

        /// <summary>
        /// A value equal to the editor's NullDate counts as null, so the calendar opens on the
        /// fallback date instead of showing that marker value.
        /// </summary>
        protected override bool IsNull(object value) => 
            base.IsNull(value) || object.Equals(value, this.DateEdit.Properties.NullDate);

        /// <summary>
        /// Direct cast: this throws InvalidCastException when the owner editor is not a DateEdit.
        /// </summary>
        public DateEdit DateEdit =>
            (DateEdit) base.OwnerEdit;

        /// <summary>
        /// DateTime.MinValue in NullDateCalendarValue means no fallback is set, and today's date is
        /// used; any other value is used as it stands.
        /// </summary>
        protected virtual DateTime GetNullDate() => 
            !object.Equals(this.DateEdit.Properties.NullDateCalendarValue, DateTime.MinValue) ? this.DateEdit.Properties.NullDateCalendarValue : DateTime.Today;

        protected override PopupBaseFormViewInfo CreateViewInfo() => 
            new TouchPopupDateEditFormViewInfo(this);

        /// <summary>
        /// Event handlers on a RepositoryItemDateEdit may set IsDisabled. When the properties are
        /// of another type, the flag is returned as the caller created it.
        /// </summary>
        protected internal virtual bool RaiseDisableCalendarDate(DisableCalendarDateEventArgs e)
        {
            RepositoryItemDateEdit properties = this.Properties as RepositoryItemDateEdit;
            if (properties != null)
            {
                properties.RaiseDisableCalendarDate(e);
            }
            return e.IsDisabled;
        }
    }
}
namespace CYMENEX.XtraEditors.Popup
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Fixed size bar indents of 21 and 12; the button x indent is 8 only when the form allows
    /// sizing, otherwise 0.
    /// </summary>
    public class TouchPopupDateEditFormViewInfo : CustomBlobPopupFormViewInfo
    {
        public TouchPopupDateEditFormViewInfo(PopupBaseForm form) : base(form)
        {
        }

        protected override int SizeBarIndent => 21;

        protected override int SizeBarSideIndent => 12;

        protected override int GetButtonXIndent() => 
            !base.Form.AllowSizing ? 0 : 8;
    }
}
namespace CYMENEX.XtraEditors.Popup
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using CYMENEX.Data.Mask;
    using CYMENEX.Data.Mask.Internal;
    using CYMENEX.Drawing;
    using CYMENEX.Utils;
    using CYMENEX.XtraEditors.Calendar;
    using CYMENEX.XtraEditors.Commands;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraEditors.Internal;
    using CYMENEX.XtraEditors.Popups;
    using CYMENEX.XtraEditors.Repository;

    /// <summary>
    /// Touch calendar bound to a TouchPopupDateEditForm. It answers its handler's queries from the
    /// DateEdit's properties and returns neutral defaults when there is no form.
    /// </summary>
    public class DateEditTouchCalendar : TouchCalendar, IDateTouchCalendarControl, ITouchCalendarControl, IPickItemsContainer
    {
        protected TouchPopupDateEditForm Form { get; set; }

        public DateEditTouchCalendar(TouchPopupDateEditForm form)
        {
            this.Form = form;
        }

        /// <summary>
        /// Null when there is no form; every interface member below checks this first.
        /// </summary>
        protected internal DateEdit DateEdit
        {
            get
            {
                if (this.Form == null)
                {
                    return null;
                }
                return this.Form.DateEdit;
            }
        }
        protected override BaseControl OwnerEdit => this.DateEdit;

        protected override TouchCalendarHandler CreateHandler() => 
            new DateEditTouchCalendarHandler(this);

        /// <summary>
        /// Time pickers appear when VistaEditTime is explicitly True or the properties report Vista
        /// display mode; Default or False alone does not turn them on.
        /// </summary>
        bool IDateTouchCalendarControl.ShowTime()
        {
            if (this.DateEdit == null)
            {
                return false;
            }
            return ((this.DateEdit.Properties.VistaEditTime == DefaultBoolean.True) || this.DateEdit.Properties.IsVistaDisplayMode());
        }

        DateTime IDateTouchCalendarControl.GetMinValue()
        {
            if (this.DateEdit == null)
            {
                return DateTime.MinValue;
            }
            return this.DateEdit.Properties.MinValue;
        }

        /// <summary>
        /// The handler treats a maximum of DateTime.MinValue as having no upper bound.
        /// </summary>
        DateTime IDateTouchCalendarControl.GetMaxValue()
        {
            if (this.DateEdit == null)
            {
                return DateTime.MaxValue;
            }
            return this.DateEdit.Properties.MaxValue;
        }

        /// <summary>
        /// Without an editor the seconds step is 1, and the same holds for minutes below.
        /// </summary>
        int IDateTouchCalendarControl.GetSecondIncrement()
        {
            if (this.DateEdit == null)
            {
                return 1;
            }
            return this.DateEdit.Properties.TouchUISecondIncrement;
        }

        int IDateTouchCalendarControl.GetMinuteIncrement()
        {
            if (this.DateEdit == null)
            {
                return 1;
            }
            return this.DateEdit.Properties.TouchUIMinuteIncrement;
        }

        /// <summary>
        /// Base resize handling runs first; then the handler's SetDate is called so it works with
        /// the new size.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            base.Handler.SetDate();
        }

        /// <summary>
        /// The query is made for the month view and starts as not disabled; without a form no date
        /// is disabled.
        /// </summary>
        public override bool RaiseDisableCalendarDate(DateTime date)
        {
            if (this.Form == null)
            {
                return false;
            }
            return this.Form.RaiseDisableCalendarDate(new DisableCalendarDateEventArgs(date, false, DateEditCalendarViewType.MonthInfo));
        }

        /// <summary>
        /// Empty when there is no editor; UpdateMaskManager then keeps its current mask manager.
        /// </summary>
        string IDateTouchCalendarControl.GetTouchCalendarMask()
        {
            DateEdit dateEdit = this.DateEdit;
            if (dateEdit == null)
            {
                return string.Empty;
            }
            return dateEdit.Properties.EditMask;
        }

        /// <summary>
        /// Explicit interface members that pass straight through to the control's own Size and
        /// Invalidate.
        /// </summary>
        Size ITouchCalendarControl.Size { get => 
                base.Size; set => 
                base.Size = value; }

        void ITouchCalendarControl.Invalidate()
        {
            base.Invalidate();
        }
    }
}
namespace CYMENEX.XtraEditors.Popup
{
    using System;
    using System.Collections.Generic;
    using CYMENEX.Data.Mask;
    using CYMENEX.Data.Mask.Internal;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraEditors.Popups;

    /// <summary>
    /// Handler that holds the selected date within the editor's limits, sets each picker's item
    /// range and builds the time pickers.
    /// </summary>
    public class DateEditTouchCalendarHandler : TouchCalendarHandler
    {
        /// <summary>
        /// Short-time mask manager, created on first use by TimeFormats and kept afterwards.
        /// </summary>
        DateTimeMaskManager timeMaskManager;
        /// <summary>
        /// Position in Providers of the first time picker, or -1 when none has been added; reset by
        /// InitializeItemsControl and AddCustomProviders.
        /// </summary>
        int firstTimeProviderIndex = -1;

        public DateEditTouchCalendarHandler(IDateTouchCalendarControl calendar) : base(calendar)
        {
            this.IsTimeProviderAdded = false;
        }

        public IDateTouchCalendarControl Calendar => 
            base.Calendar as IDateTouchCalendarControl;

        /// <summary>
        /// True when a minimum is set or the maximum is not DateTime.MinValue, the value that
        /// stands for no upper limit elsewhere in this handler.
        /// </summary>
        protected override bool ShouldUpdatePanels =>
            (this.Calendar.GetMinValue() != DateTime.MinValue) || (this.Calendar.GetMaxValue() != DateTime.MinValue);

        /// <summary>
        /// Steps forward one day at a time from the selected date up to the maximum, taking the
        /// first date SelectEnabledDate accepts; if none is accepted, it steps backward down to the
        /// minimum. With a selection on the 10th, a maximum of the 11th and both those days
        /// refused, the forward pass tries the 10th and 11th, and the backward pass then tries the
        /// 10th and the 9th.
        /// </summary>
        protected override void CheckSelectedDate()
        {
            DateTime minValue = this.Calendar.GetMinValue();
            DateTime maxValue = this.Calendar.GetMaxValue();
            if (maxValue == DateTime.MinValue)
            {
                maxValue = DateTime.MaxValue;
            }
            DateTime selectedDate = this.SelectedDate;
            // The second condition stops one day short of DateTime.MaxValue so that AddDays cannot
            // throw ArgumentOutOfRangeException.
            while ((selectedDate <= maxValue) && (selectedDate < DateTime.MaxValue.AddDays(-1.0)))
            {
                if (this.SelectEnabledDate(selectedDate))
                {
                    return;
                }
                selectedDate = selectedDate.AddDays(1.0);
            }
            DateTime previousDate = this.SelectedDate;
            // The same guard at the lower end of the DateTime range.
            while ((previousDate >= minValue) && (previousDate >= DateTime.MinValue.AddDays(1.0)))
            {
                if (this.SelectEnabledDate(previousDate))
                {
                    return;
                }
                previousDate = previousDate.AddDays(-1.0);
            }
        }

        /// <summary>
        /// Returns the first selectable 1-based item per picker, or -1 for other providers. With a
        /// minimum on the 15th of the selected month, days start at 15; a minimum in an earlier
        /// month gives 1.
        /// </summary>
        protected override int GetStartItemIndex(BaseCalendarItemsProvider provider)
        {
            DateTime minValue = this.Calendar.GetMinValue();
            if (provider is DaysItemsProvider)
            {
                return ((minValue <= new DateTime(this.SelectedDate.Year, this.SelectedDate.Month, 1)) ? 1 : minValue.Day);
            }
            if (provider is MonthItemsProvider)
            {
                return ((minValue <= new DateTime(this.SelectedDate.Year, 1, 1)) ? 1 : minValue.Month);
            }
            if (!(provider is YearItemsProvider))
            {
                return -1;
            }
            // Year 1 is the floor.
            return ((minValue.Year > 1) ? minValue.Year : 1);
        }

        /// <summary>
        /// Mirror of GetStartItemIndex for the upper bound. In a 30-day month with a maximum on the
        /// 20th, days end at 20; a maximum at or after the last day gives 30. Years are capped at
        /// 9999, and other providers return -1.
        /// </summary>
        protected override int GetLastItemIndex(BaseCalendarItemsProvider provider)
        {
            DateTime maxValue = this.Calendar.GetMaxValue();
            if (maxValue == DateTime.MinValue)
            {
                maxValue = DateTime.MaxValue;
            }
            if (provider is DaysItemsProvider)
            {
                int num = DateTime.DaysInMonth(this.SelectedDate.Year, this.SelectedDate.Month);
                // The comparison uses midnight of the month's last day, so a maximum anywhere on
                // that day counts as covering it.
                return ((maxValue >= new DateTime(this.SelectedDate.Year, this.SelectedDate.Month, DateTime.DaysInMonth(this.SelectedDate.Year, this.SelectedDate.Month))) ? num : maxValue.Day);
            }
            if (provider is MonthItemsProvider)
            {
                // Any maximum on or after the first of December of the selected year allows all 12
                // months.
                return ((maxValue >= new DateTime(this.SelectedDate.Year, 12, 1)) ? 12 : maxValue.Month);
            }
            if (!(provider is YearItemsProvider))
            {
                return -1;
            }
            return ((maxValue.Year < 9999) ? maxValue.Year : 9999);
        }

        protected internal override int GetSecondIncrement() => 
            this.Calendar.GetSecondIncrement();

        protected internal override int GetMinuteIncrement() => 
            this.Calendar.GetMinuteIncrement();

        /// <summary>
        /// The date change is reported only after the pick container says it is ready.
        /// </summary>
        protected internal override void CheckContainer()
        {
            if (this.PickContainer.IsReady)
            {
                this.OnDateChanged();
            }
        }

        public override bool ShowTime() => 
            this.Calendar.ShowTime();

        /// <summary>
        /// A custom mask manager is built only for a nonempty EditMask, using the calendar's
        /// preferred culture; otherwise the existing MaskManager stays in place.
        /// </summary>
        public override void UpdateMaskManager()
        {
            string calendarMask = this.Calendar.GetTouchCalendarMask();
            if (!string.Equals(calendarMask, string.Empty))
            {
                base.MaskManager = new DateTimeMaskManager(calendarMask, true, CalendarControlBase.GetPreferredCulture(), false, default(bool?), default(DateTime?));
            }
        }

        protected bool IsTimeProviderAdded { get; set; }

        /// <summary>
        /// Time elements are skipped unless time is shown. An AM/PM picker in right-to-left layout
        /// is inserted at the first time picker's position, and any other picker is appended.
        /// TotalProviders counts only pickers actually created.
        /// </summary>
        public override void AddNewProvider(DateTimeMaskFormatElementEditable editableFormat)
        {
            if (this.ShowTime() || !this.IsTimeProvider(editableFormat))
            {
                IItemsProvider provider = this.CreateNewProvider(editableFormat);
                if (provider != null)
                {
                    if (this.ShouldInsertProvider(provider))
                    {
                        base.Providers.Insert(this.firstTimeProviderIndex, provider);
                    }
                    else
                    {
                        base.Providers.Add(provider);
                    }
                    if (this.IsTimeProvider(editableFormat))
                    {
                        if (this.firstTimeProviderIndex == -1)
                        {
                            // Set only when a first time picker is recorded; Count - 1 is the
                            // position of the picker just appended.
                            this.firstTimeProviderIndex = base.Providers.Count - 1;
                        }
                        this.IsTimeProviderAdded = true;
                    }
                    base.TotalProviders++;
                }
            }
        }

        /// <summary>
        /// True only for an AM/PM picker, in right-to-left layout, once a time picker exists.
        /// </summary>
        protected virtual bool ShouldInsertProvider(IItemsProvider provider) => 
            (provider is MeridiemItemsProvider) && ((this.firstTimeProviderIndex != -1) && this.Calendar.IsRightToLeft);

        /// <summary>
        /// Both trackers are cleared before the base rebuilds the pickers, so an index left from an
        /// earlier build is not reused.
        /// </summary>
        protected override void InitializeItemsControl()
        {
            this.firstTimeProviderIndex = -1;
            this.IsTimeProviderAdded = false;
            base.InitializeItemsControl();
        }

        /// <summary>
        /// When time is shown but the edit mask supplied no time element, the time pickers are
        /// taken from the culture's short time pattern.
        /// </summary>
        protected override void AddCustomProviders()
        {
            if (this.ShowTime() && !this.IsTimeProviderAdded)
            {
                this.firstTimeProviderIndex = -1;
                foreach (DateTimeMaskFormatElement element in this.TimeFormats)
                {
                    DateTimeMaskFormatElementEditable editableFormat = element as DateTimeMaskFormatElementEditable;
                    if ((editableFormat != null) && this.IsTimeProvider(editableFormat))
                    {
                        this.AddNewProvider(editableFormat);
                    }
                }
            }
        }

        private IEnumerable<DateTimeMaskFormatElement> TimeFormats
        {
            get
            {
                if (this.timeMaskManager == null)
                {
                    // "t" is the standard .NET short time format specifier, resolved with the
                    // calendar's preferred culture.
                    this.timeMaskManager = new DateTimeMaskManager("t", true, CalendarControlBase.GetPreferredCulture(), false, default(bool?), default(DateTime?));
                }
                return DateTimeMaskManagerHelper.GetFormatInfo(this.timeMaskManager);
            }
        }

        /// <summary>
        /// AM/PM, 12-hour, 24-hour, minute and second elements count as time elements; every other
        /// format element does not.
        /// </summary>
        protected virtual bool IsTimeProvider(DateTimeMaskFormatElementEditable editableFormat)
        {
            if (editableFormat is DateTimeMaskFormatElement_AmPm)
            {
                return true;
            }
            if (editableFormat is DateTimeMaskFormatElement_h12)
            {
                return true;
            }
            if (editableFormat is DateTimeMaskFormatElement_H24)
            {
                return true;
            }
            if (editableFormat is DateTimeMaskFormatElement_Min)
            {
                return true;
            }
            if (editableFormat is DateTimeMaskFormatElement_s)
            {
                return true;
            }
            return false;
        }
    }
}
namespace CYMENEX.XtraEditors.Popup
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Hidden from the designer toolbox; it adds nothing to PopupDateEditForm.
    /// </summary>
    [ToolboxItem(false)]
    public class VistaPopupDateEditForm : PopupDateEditForm
    {
        public VistaPopupDateEditForm(DateEdit ownerEdit) : base(ownerEdit)
        {
        }
    }
}
