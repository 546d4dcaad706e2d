/// <summary>
/// Contains custom drawing data related to a day number cell of a DateEdit calendar.
/// </summary>
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Html;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;

namespace CYMENEX.XtraEditors.Calendar {
    /// <summary>
    /// Carries one day cell's drawing data; most members read through to ViewInfo, so they reflect
    /// the cell as it is at the moment of reading.
    /// </summary>
    public class CustomDrawDayNumberCellEventArgs : BaseEditCustomDrawArgs {

        /// <summary>
        /// DateTime and State are copied from ViewInfo here, so later changes to ViewInfo do not
        /// show up in them, unlike the other members.
        /// </summary>
        public CustomDrawDayNumberCellEventArgs(GraphicsCache cache, CalendarCellViewInfo viewInfo, SkinElementInfo backgroundInfo) : base(cache) {
            this.ViewInfo = viewInfo;
            this.BackgroundElementInfo = backgroundInfo;
            this.DateTime = this.ViewInfo.Date;
            this.State = this.ViewInfo.State;
        }
        /// <summary>
        /// Gets access to the calendar cell view information.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public CalendarCellViewInfo ViewInfo { get; private set; }
        /// <summary>
        /// Gets the kind of calendar view used for displaying dates.
        /// </summary>
        public DateEditCalendarViewType View { get { return ViewInfo.Calendar.View; } }
        /// <summary>
        /// Gets the bounds of the current day number cell.
        /// </summary>
        public Rectangle Bounds { get { return ViewInfo.Bounds; } }
        /// <summary>
        /// Gets the content bounds of the current day number cell.
        /// </summary>
        public Rectangle ContentBounds { get { return ViewInfo.ContentBounds; } }
        /// <summary>
        /// Gets or sets the style settings used to paint the current day number cell.
        /// </summary>
        public AppearanceObject Style { get { return ViewInfo.Appearance; } set { ViewInfo.Appearance = value; } }
        /// <summary>
        /// Gets the date associated with the current day number cell.
        /// </summary>
        public DateTime DateTime { get; }
        /// <summary>
        /// Gets the date associated with the current day number cell.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public DateTime Date { get { return DateTime; } }
        /// <summary>
        /// Drops the time of day from DateTime; it shares the DateTime.Kind-free calendar date
        /// only.
        /// </summary>
        public DateOnly DateOnly { get { return DateOnly.FromDateTime(DateTime); } }
        /// <summary>
        /// Gets a value indicating whether the current day number cell is selected.
        /// </summary>
        public bool Selected { get { return ViewInfo.Selected; } }
        /// <summary>
        /// Gets a value indicating whether the current day number cell is highlighted.
        /// </summary>
        public bool Highlighted { get { return ViewInfo.IsHighlighted; } }
        /// <summary>
        /// Gets a value indicating whether the current day number cell is pressed.
        /// </summary>
        public bool IsPressed { get { return ViewInfo.IsPressed; } }
        /// <summary>
        /// Gets a value indicating whether the current day number cell is disabled.
        /// </summary>
        public bool Disabled { get { return ViewInfo.IsDisabled; } }
        /// <summary>
        /// Gets a value indicating whether the current day number cell is inactive.
        /// </summary>
        public bool Inactive { get { return !ViewInfo.IsActive; } }
        /// <summary>
        /// Gets a value indicating whether the current day is equal to today's date.
        /// </summary>
        public bool Today { get { return ViewInfo.Today; } }
        /// <summary>
        /// Gets a value indicating whether the current day number cell represents a holiday.
        /// </summary>
        public bool Holiday { get { return ViewInfo.Holiday; } }
        /// <summary>
        /// Gets a value indicating whether this is the special cell (with the skin-dependent background).
        /// </summary>
        public bool IsSpecial { get { return ViewInfo.IsSpecial; } }
        /// <summary>
        /// Gets or sets the visual appearance characteristics of the day number cell.
        /// </summary>
        public SkinElementInfo BackgroundElementInfo { get; set; }
        /// <summary>
        /// Gets or sets the object's current state.
        /// </summary>
        public ObjectState State { get; set; }
        /// <summary>
        /// Maps cell flags onto HTML root element states: Selected becomes Active and Disabled
        /// becomes Disabled, and both may be set together. Highlighted, pressed and other flags are
        /// not passed on.
        /// </summary>
        protected override DxHtmlPainterArgs ToHtmlPainterArgs() {
            DxHtmlPainterArgs args = new DxHtmlPainterArgs();
            args.Cache = Cache;
            args.Bounds = Bounds;
            args.Appearance = ViewInfo.Appearance;
            args.LookAndFeel = ViewInfo.CalendarInfo.LookAndFeel;
            // OR-ing keeps any state already set on the new args instead of replacing it.
            if (Selected) args.State = args.State | DxHtmlRootElementState.Active;
            if (Disabled) args.State = args.State | DxHtmlRootElementState.Disabled;
            return args;
        }
    }
}
