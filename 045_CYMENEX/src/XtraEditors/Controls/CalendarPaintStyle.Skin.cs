/*
 * Supplies calendar colors from the active skin and falls back to the base paint style's colors
 * when the skin does not define them. Most lookups go through GetCellColor. It returns the
 * caller's default unless the look-and-feel is in skin mode, and then reads a named skin color, so
 * each property tries the skin color first and the base color second. Button fore colors come from
 * the calendar button element, or else the generic editor button element, and an empty color means
 * fall back. The two Vista variants change only day-cell text alignment, and the skinned one also
 * takes its header hover text color from the editor button element.
 */
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.Skins.Info;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Utils.Layout;

namespace CYMENEX.XtraEditors.Controls {
    public class CalendarPaintStyleSkin : CalendarPaintStyle {
        public CalendarPaintStyleSkin(CalendarViewInfoBase viewInfo) : base(viewInfo) { }
        protected internal override CalendarCellPainter DayCellPainter { get { return new SkinCalendarCellPainter(); } }
        public override Color TodayFrameColor {
            get { return GetCellColor(EditorsSkins.SkinCalendarTodayFrameColor, base.TodayFrameColor); }
        }
        /// <summary>
        /// Both separators share one skin color and fall back to SystemColors.ControlLight rather
        /// than to the base property.
        /// </summary>
        public override Color WeekNumbersSeparatorColor {
            get { Color res = SystemColors.ControlLight; return GetCellColor(EditorsSkins.SkinCalendarSeparatorColor, res); }
        }
        public override Color WeekDaySeparatorColor {
            get { Color res = SystemColors.ControlLight; return GetCellColor(EditorsSkins.SkinCalendarSeparatorColor, res); }
        }
        /// <summary>
        /// Unlike GetCellColor, this reads the skin's property table without checking ActiveStyle,
        /// passing the base background as the lookup's fallback.
        /// </summary>
        public override Color GetBackgroundColor() {
            Color res = base.GetBackgroundColor();
            return EditorsSkins.GetSkin(LookAndFeel).Properties.GetColor(EditorsSkins.OptCalendarBackColor, res);
        }
        /// <summary>
        /// In any style other than Skin this returns defaultColor untouched. In skin mode it looks
        /// the name up in the skin's color table, passing defaultColor as that lookup's fallback.
        /// </summary>
        protected internal virtual Color GetCellColor(string name, Color defaultColor) {
            if(LookAndFeel.ActiveStyle != ActiveLookAndFeelStyle.Skin) return defaultColor;
            return EditorsSkins.GetSkin(LookAndFeel).Colors.GetColor(name, defaultColor);
        }
        /// <summary>
        /// Reads only the generic editor button element. Color.Empty tells callers the skin has no
        /// such element, so they can fall back.
        /// </summary>
        protected virtual Color GetButtonForeColorCore(ObjectState state) {
            SkinElement el = EditorsSkins.GetSkin(LookAndFeel)[EditorsSkins.SkinEditorButton];
            if(el != null)
                return el.GetForeColor(state, false);
            return Color.Empty;
        }
        protected virtual Color GetCalendarButtonForeColor(ObjectState state) {
            Skin skin = EditorsSkins.GetSkin(LookAndFeel);
            // The calendar-specific element wins, and the editor button element is used only when
            // the skin lacks it. The result is Color.Empty when neither element exists.
            SkinElement el = skin[EditorsSkins.SkinCalendarButton] ?? skin[EditorsSkins.SkinEditorButton];
            if(el != null)
                return el.GetForeColor(state, true);
            return Color.Empty;
        }
        /// <summary>
        /// An empty result means no button element was found, so the base color is used; the hot
        /// and pressed variants below follow the same rule. These lookups are not gated on
        /// ActiveStyle.
        /// </summary>
        protected override Color ButtonForeColor {
            get {
                Color res = GetCalendarButtonForeColor(ObjectState.Normal);
                if(res != Color.Empty) return res;
                return base.ButtonForeColor;
            }
        }
        protected override Color ButtonForeColorHighlight {
            get {
                Color res = GetCalendarButtonForeColor(ObjectState.Hot);
                if(res != Color.Empty) return res;
                return base.ButtonForeColorHighlight;
            }
        }
        protected override Color ButtonForeColorPressed {
            get {
                Color res = GetCalendarButtonForeColor(ObjectState.Pressed);
                if(res != Color.Empty) return res;
                return base.ButtonForeColorPressed;
            }
        }
        /// <summary>
        /// With DirectComposition enabled, the header is transparent in every state. Otherwise
        /// normal, hot and pressed headers all share one skin header color, defaulting to
        /// SystemColors.ButtonFace.
        /// </summary>
        protected override Color HeaderBackColor {
            get {
                if(Calendar.DirectCompositionEnabled) return Color.Transparent;
                return EditorsSkins.GetSkin(LookAndFeel).Colors.GetColor(EditorsSkins.SkinCalendarHeaderColor, SystemColors.ButtonFace);
            }
        }
        protected override Color HeaderBackColorHighlight {
            get {
                if(Calendar.DirectCompositionEnabled) return Color.Transparent;
                return EditorsSkins.GetSkin(LookAndFeel).Colors.GetColor(EditorsSkins.SkinCalendarHeaderColor, SystemColors.ButtonFace);
            }
        }
        protected override Color HeaderBackColorPressed {
            get {
                if(Calendar.DirectCompositionEnabled) return Color.Transparent;
                return EditorsSkins.GetSkin(LookAndFeel).Colors.GetColor(EditorsSkins.SkinCalendarHeaderColor, SystemColors.ButtonFace);
            }
        }
        protected SkinElement GetCellElement(string elementName) { return EditorsSkins.GetSkin(LookAndFeel)[elementName]; }
        /// <summary>
        /// Maps a cell state to the element's fore color. Normal, highlighted, pressed and selected
        /// use the element's own colors. Selected-hot, selected-pressed, inactive and disabled read
        /// named properties that fall back to defaultColor. Outside skin mode, or when the element
        /// is missing, defaultColor is returned unchanged.
        /// </summary>
        protected Color GetCellColor(string elementName, FluentCalendarCellState state, Color defaultColor) {
            if(LookAndFeel.ActiveStyle != ActiveLookAndFeelStyle.Skin) return defaultColor;
            SkinElement el = GetCellElement(elementName);
            if(el == null) return defaultColor;
            switch(state) {
                case FluentCalendarCellState.Normal: return el.Color.GetForeColor();
                case FluentCalendarCellState.Highlighted: return el.GetForeColor(ObjectState.Hot, false);
                case FluentCalendarCellState.Pressed: return el.GetForeColor(ObjectState.Pressed, false);
                case FluentCalendarCellState.Selected: return el.GetForeColor(ObjectState.Selected, false);
                case FluentCalendarCellState.SelectedHighlighted: return el.Properties.GetColor("ForeColorSelectedHot", defaultColor);
                case FluentCalendarCellState.SelectedPressed: return el.Properties.GetColor("ForeColorSelectedPressed", defaultColor);
                case FluentCalendarCellState.Inactive: return el.Properties.GetColor("ForeColorInactive", defaultColor);
                case FluentCalendarCellState.Disabled: return el.Properties.GetColor("ForeColorDisabled", defaultColor);
            }
            // Reached only for a state value outside the listed cases, and gives the normal fore
            // color.
            return el.Color.GetForeColor();
        }
        protected override Color DayCellForeColor {
            get { return GetCellColor(EditorsSkins.SkinCalendarNormalCellColor, base.DayCellForeColor); }
        }
        protected override Color DayCellForeColorHighlight {
            get { return GetCellColor(EditorsSkins.SkinCalendarHighlightedCellColor, base.DayCellForeColorHighlight); }
        }
        protected override Color DayCellForeColorPressed {
            get { return GetCellColor(EditorsSkins.SkinCalendarPressedCellColor, base.DayCellForeColorHighlight); }
        }
        protected override Color DayCellForeColorSelected {
            // Falls back to this class's DayCellForeColorHighlight, not the base one. The chain is
            // the skin selected color, then the skin highlighted color, then the base highlight
            // color. For example, a skin that defines only the highlighted color gives selected
            // cells that color.
            get { return GetCellColor(EditorsSkins.SkinCalendarSelectedCellColor, DayCellForeColorHighlight); }
        }
        protected override Color DayCellForeColorDisabled {
            get { return GetCellColor(EditorsSkins.SkinCalendarDisabledCellColor, base.DayCellForeColorDisabled); }
        }
        protected override Color DayCellForeColorInactive {
            get { return GetCellColor(EditorsSkins.SkinCalendarInactiveCellColor, base.DayCellForeColorInactive); }
        }
        protected override Color DayCellSpecialForeColor {
            get { return GetCellColor(EditorsSkins.SkinCalendarSpecialCellColor, base.DayCellSpecialForeColor); }
        }
        protected override Color DayCellSpecialForeColorHighlight {
            get { return GetCellColor(EditorsSkins.SkinCalendarHighlightedSpecialCellColor, base.DayCellSpecialForeColorHighlight); }
        }
        protected override Color DayCellSpecialForeColorPressed {
            get { return GetCellColor(EditorsSkins.SkinCalendarPressedSpecialCellColor, base.DayCellSpecialForeColorPressed); }
        }
        protected override Color DayCellSpecialForeColorSelected {
            get { return GetCellColor(EditorsSkins.SkinCalendarSelectedSpecialCellColor, base.DayCellSpecialForeColorSelected); }
        }
        protected override Color DayCellSpecialForeColorInactive {
            get { return GetCellColor(EditorsSkins.SkinCalendarInactiveSpecialCellColor, base.DayCellSpecialForeColorInactive); }
        }
        protected override Color DayCellSpecialForeColorDisabled {
            get { return GetCellColor(EditorsSkins.SkinCalendarDisabledSpecialCellColor, base.DayCellSpecialForeColorDisabled); }
        }
        protected override Color DayCellForeColorToday {
            get { return GetCellColor(EditorsSkins.SkinCalendarTodayCellColor, base.DayCellForeColorToday); }
        }
        protected override Color DayCellForeColorHoliday {
            get { return GetCellColor(EditorsSkins.SkinCalendarHolidayCellColor, base.DayCellForeColorHoliday); }
        }
        protected override Color WeekDayForeColor {
            get {
                // A two-step chain: the week-day skin color wins, else the normal cell color, else
                // the base week-day color. Outside skin mode both calls return the base value.
                Color res = GetCellColor(EditorsSkins.SkinCalendarNormalCellColor, base.WeekDayForeColor);
                return GetCellColor(EditorsSkins.SkinCalendarWeekDayForeColor, res);
            }
        }
        protected override Color WeekNumberForeColor {
            get {
                Color res = GetCellColor(EditorsSkins.SkinCalendarNormalCellColor, base.WeekNumberForeColor);
                // Week numbers use the same chain, trying the week-number skin color first.
                return GetCellColor(EditorsSkins.SkinCalendarWeekNumberForeColor, res);
            }
        }
        protected override Color HeaderForeColor {
            get {
                // Looks up the color by this literal name instead of an EditorsSkins constant.
                return GetCellColor("VistaDateEditHeaderForeColor", base.HeaderForeColor);
            }
        }
    }
    /// <summary>
    /// Unskinned Vista style: only day-cell text alignment differs from the base style.
    /// </summary>
    public class VistaCalendarPaintStyle : CalendarPaintStyle {
        public VistaCalendarPaintStyle(CalendarViewInfoBase viewInfo) : base(viewInfo) { }
        /// <summary>
        /// The MonthInfo view aligns cell text to the far edge, YearsGroupInfo aligns it to the
        /// near edge, and every other view centers it.
        /// </summary>
        protected override HorzAlignment DayCellTextAlignment {
            get {
                if(Calendar.View == DateEditCalendarViewType.MonthInfo)
                    return HorzAlignment.Far;
                if(Calendar.View == DateEditCalendarViewType.YearsGroupInfo)
                    return HorzAlignment.Near;
                return HorzAlignment.Center;
            }
        }
    }
    /// <summary>
    /// Derives from the skin style rather than from VistaCalendarPaintStyle. The alignment rule is
    /// therefore repeated below, and the two copies must be changed together.
    /// </summary>
    public class VistaCalendarPaintStyleSkin : CalendarPaintStyleSkin {
        public VistaCalendarPaintStyleSkin(CalendarViewInfoBase viewInfo) : base(viewInfo) { }
        protected override HorzAlignment DayCellTextAlignment {
            get {
                if(Calendar.View == DateEditCalendarViewType.MonthInfo)
                    return HorzAlignment.Far;
                if(Calendar.View == DateEditCalendarViewType.YearsGroupInfo)
                    return HorzAlignment.Near;
                return HorzAlignment.Center;
            }
        }
        protected override Color HeaderForeColorHighlight {
            get {
                // Hover header text takes the editor button's hot fore color, not the calendar
                // button's. If the skin has no editor button element, the base color is used.
                Color res = GetButtonForeColorCore(ObjectState.Hot);
                if(!res.IsEmpty) return res;
                return base.HeaderForeColorHighlight;
            }
        }
    }
}
