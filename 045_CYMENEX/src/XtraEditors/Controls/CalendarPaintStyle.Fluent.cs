/*
 * Restyles the classic-new calendar with flat defaults: 12-point regular fonts, header text at the
 * near edge, fainter navigation arrows, and their own header, navigation and day-cell painters.
 * Every day-cell state default starts from the base default, clears its back color and copies the
 * fore color of its category's normal default, so only the border shows the state. Borders follow
 * one scale: light gray 230 for highlighted, darker gray 204 for pressed, opaque blue (0,120,215)
 * for selected and pressed-selected, and the same blue at alpha 120 for highlighted-selected. The
 * same five-state scheme repeats for plain, special, holiday, inactive and today cells.
 */
using System.Drawing;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Calendar;

namespace CYMENEX.XtraEditors.Controls {
    public class FluentPaintStyle : ClassicNewPaintStyle {
        public FluentPaintStyle(CalendarViewInfoBase viewInfo) : base(viewInfo) { }
        /// <summary>
        /// Both painter getters build a new instance on every read; nothing here caches them.
        /// </summary>
        protected internal override CalendarHeaderObjectPainter HeaderPainter { get { return new FluentCalendarHeaderObjectPainter(); } }
        protected internal override ObjectPainter NavigationButtonPainter { get { return new FluentNavigationButtonPainter(); } }
        public override AppearanceObject ArrowAppearance {
            // Color.FromArgb(128, c) keeps the RGB of the base color and replaces its alpha, so a
            // black arrow (255,0,0,0) becomes (128,0,0,0), about half opaque. Because the alpha is
            // replaced rather than scaled, applying this again to an already faded color still
            // gives 128. The change is made on the object the base getter returns.
            get { AppearanceObject res = base.ArrowAppearance; res.ForeColor = Color.FromArgb(128, res.ForeColor); return res; }
        }
        /// <summary>
        /// Near aligns the month and year header text to the start of the header.
        /// </summary>
        protected override HorzAlignment HeaderTextAlignment {
            get { return HorzAlignment.Near; }
        }
        /// <summary>
        /// Only the font family of the base font is used. The size is fixed at 12 points and the
        /// style is forced to regular, so bold or italic in the base font is dropped.
        /// </summary>
        protected override Font CreateHeaderFont() {
            return new Font(base.CreateHeaderFont().FontFamily, 12, FontStyle.Regular);
        }
        /// <summary>
        /// Day cell text uses the same rule: the family comes from the base day-cell font, at 12
        /// points and regular style.
        /// </summary>
        protected override Font CreateDayCellFont() {
            return new Font(base.CreateDayCellFont().FontFamily, 12, FontStyle.Regular);
        }
        protected override Font CreateCalendarHeaderFont() {
            // Takes its family from base.CreateHeaderFont, so it shares the header font's family
            // at the same fixed size.
            return new Font(base.CreateHeaderFont().FontFamily, 12, FontStyle.Regular);
        }
        protected internal override CalendarCellPainter DayCellPainter {
            get { return new FluentCalendarCellPainter(); }
        }
        /// <summary>
        /// On hover, header and navigation buttons get a light gray border (230,230,230). Their
        /// fill and text stay as the base default sets them.
        /// </summary>
        protected internal override AppearanceDefault HighlightButtonAppearanceDefault {
            get {
                AppearanceDefault res = base.HighlightButtonAppearanceDefault;
                res.BorderColor = Color.FromArgb(255, 230, 230, 230);
                return res;
            }
        }
        /// <summary>
        /// Pressed buttons get a darker gray border (204) than hovered ones (230), so a press looks
        /// like a deeper hover.
        /// </summary>
        protected internal override AppearanceDefault PressedButtonAppearanceDefault {
            get {
                AppearanceDefault res = base.PressedButtonAppearanceDefault;
                res.BorderColor = Color.FromArgb(255, 204, 204, 204);
                return res;
            }
        }
        /// <summary>
        /// Color.Empty removes the hover fill, so only the border marks the state. The fore color
        /// is read through the virtual DayCellAppearanceDefault, so overriding that property also
        /// changes the text of every plain day-cell state below.
        /// </summary>
        protected internal override AppearanceDefault HighlightDayCellAppearanceDefault {
            get {
                AppearanceDefault res = base.HighlightDayCellAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = DayCellAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(255, 230, 230, 230);
                return res;
            }
        }
        /// <summary>
        /// Pressed day cells are cleared the same way but use the darker 204 gray border.
        /// </summary>
        protected internal override AppearanceDefault PressedDayCellAppearanceDefault {
            get {
                AppearanceDefault res = base.PressedDayCellAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = DayCellAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(255, 204, 204, 204);
                return res;
            }
        }
        /// <summary>
        /// A selected cell is marked only by an opaque blue (0,120,215) border around its unchanged
        /// text color.
        /// </summary>
        protected internal override AppearanceDefault SelectedDayCellAppearanceDefault {
            get {
                AppearanceDefault res = base.SelectedDayCellAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = DayCellAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(255, 0, 120, 215);
                return res;
            }
        }
        /// <summary>
        /// Alpha 120 of 255 (about 47%) makes the border of a hovered selection a lighter blue than
        /// the plain selected one, blended over whatever lies beneath.
        /// </summary>
        protected internal override AppearanceDefault HighlightSelectedDayCellAppearanceDefault {
            get {
                AppearanceDefault res = base.HighlightSelectedDayCellAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = DayCellAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(120, 0, 120, 215);
                return res;
            }
        }
        /// <summary>
        /// Pressing a selected cell goes back to the fully opaque blue border of the selected
        /// state.
        /// </summary>
        protected internal override AppearanceDefault PressedSelectedDayCellAppearanceDefault {
            get {
                AppearanceDefault res = base.PressedSelectedDayCellAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = DayCellAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(255, 0, 120, 215);
                return res;
            }
        }
        /// <summary>
        /// Special cells repeat the day-cell scheme but take their text color from
        /// DayCellSpecialAppearanceDefault, so special dates keep their own color in every state.
        /// </summary>
        protected internal override AppearanceDefault HighlightDayCellSpecialAppearanceDefault {
            get {
                AppearanceDefault res = base.HighlightDayCellSpecialAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = DayCellSpecialAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(255, 230, 230, 230);
                return res;
            }
        }
        protected internal override AppearanceDefault PressedDayCellSpecialAppearanceDefault {
            get {
                AppearanceDefault res = base.PressedDayCellSpecialAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = DayCellSpecialAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(255, 204, 204, 204);
                return res;
            }
        }
        protected internal override AppearanceDefault SelectedDayCellSpecialAppearanceDefault {
            get {
                AppearanceDefault res = base.SelectedDayCellSpecialAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = DayCellSpecialAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(255, 0, 120, 215);
                return res;
            }
        }
        /// <summary>
        /// As with plain cells, a hovered selection on a special date uses the alpha-120 blue.
        /// </summary>
        protected internal override AppearanceDefault HighlightSelectedDayCellSpecialAppearanceDefault {
            get {
                AppearanceDefault res = base.HighlightSelectedDayCellSpecialAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = DayCellSpecialAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(120, 0, 120, 215);
                return res;
            }
        }
        protected internal override AppearanceDefault PressedSelectedDayCellSpecialAppearanceDefault {
            get {
                AppearanceDefault res = base.PressedSelectedDayCellSpecialAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = DayCellSpecialAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(255, 0, 120, 215);
                return res;
            }
        }
        /// <summary>
        /// Holiday cells follow the same border scale with text from HolidayCellAppearanceDefault,
        /// so holidays stay distinct when hovered, pressed or selected.
        /// </summary>
        protected internal override AppearanceDefault HighlightHolidayCellAppearanceDefault {
            get {
                AppearanceDefault res = base.HighlightHolidayCellAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = HolidayCellAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(255, 230, 230, 230);
                return res;
            }
        }
        protected internal override AppearanceDefault PressedHolidayCellAppearanceDefault {
            get {
                AppearanceDefault res = base.PressedHolidayCellAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = HolidayCellAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(255, 204, 204, 204);
                return res;
            }
        }
        protected internal override AppearanceDefault SelectedHolidayCellAppearanceDefault {
            get {
                AppearanceDefault res = base.SelectedHolidayCellAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = HolidayCellAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(255, 0, 120, 215);
                return res;
            }
        }
        /// <summary>
        /// Hovered selected holidays also use the translucent alpha-120 border.
        /// </summary>
        protected internal override AppearanceDefault HighlightSelectedHolidayCellAppearanceDefault {
            get {
                AppearanceDefault res = base.HighlightSelectedHolidayCellAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = HolidayCellAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(120, 0, 120, 215);
                return res;
            }
        }
        protected internal override AppearanceDefault PressedSelectedHolidayCellAppearanceDefault {
            get {
                AppearanceDefault res = base.PressedSelectedHolidayCellAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = HolidayCellAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(255, 0, 120, 215);
                return res;
            }
        }
        /// <summary>
        /// Inactive cells keep the fore color of InactiveDayCellAppearanceDefault in every state.
        /// They keep their inactive text color while still showing hover, press and selection
        /// borders.
        /// </summary>
        protected internal override AppearanceDefault InactiveHighlightDayCellAppearanceDefault {
            get {
                AppearanceDefault res = base.InactiveHighlightDayCellAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = InactiveDayCellAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(255, 230, 230, 230);
                return res;
            }
        }
        protected internal override AppearanceDefault InactivePressedDayCellAppearanceDefault {
            get {
                AppearanceDefault res = base.InactivePressedDayCellAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = InactiveDayCellAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(255, 204, 204, 204);
                return res;
            }
        }
        /// <summary>
        /// An inactive selected cell still gets the full opaque blue selection border.
        /// </summary>
        protected internal override AppearanceDefault InactiveSelectedDayCellAppearanceDefault {
            get {
                AppearanceDefault res = base.InactiveSelectedDayCellAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = InactiveDayCellAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(255, 0, 120, 215);
                return res;
            }
        }
        /// <summary>
        /// A highlighted selection among inactive cells again uses the alpha-120 blue.
        /// </summary>
        protected internal override AppearanceDefault InactiveHighlightSelectedDayCellAppearanceDefault {
            get {
                AppearanceDefault res = base.InactiveHighlightSelectedDayCellAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = InactiveDayCellAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(120, 0, 120, 215);
                return res;
            }
        }
        protected internal override AppearanceDefault InactivePressedSelectedDayCellAppearanceDefault {
            get {
                AppearanceDefault res = base.InactivePressedSelectedDayCellAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = InactiveDayCellAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(255, 0, 120, 215);
                return res;
            }
        }
        /// <summary>
        /// Today cells take their text from TodayCellAppearanceDefault, so the current date keeps
        /// its color in each state.
        /// </summary>
        protected internal override AppearanceDefault HighlightTodayCellAppearanceDefault {
            get {
                AppearanceDefault res = base.HighlightTodayCellAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = TodayCellAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(255, 230, 230, 230);
                return res;
            }
        }
        protected internal override AppearanceDefault PressedTodayCellAppearanceDefault {
            get {
                AppearanceDefault res = base.PressedTodayCellAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = TodayCellAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(255, 204, 204, 204);
                return res;
            }
        }
        protected internal override AppearanceDefault SelectedTodayCellAppearanceDefault {
            get {
                AppearanceDefault res = base.SelectedTodayCellAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = TodayCellAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(255, 0, 120, 215);
                return res;
            }
        }
        protected internal override AppearanceDefault HighlightSelectedTodayCellAppearanceDefault {
            get {
                AppearanceDefault res = base.HighlightSelectedTodayCellAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = TodayCellAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(120, 0, 120, 215);
                return res;
            }
        }
        /// <summary>
        /// Last of the five states for today cells: a pressed selection uses the opaque blue
        /// border, as in every other category.
        /// </summary>
        protected internal override AppearanceDefault PressedSelectedTodayCellAppearanceDefault {
            get {
                AppearanceDefault res = base.PressedSelectedTodayCellAppearanceDefault;
                res.BackColor = Color.Empty;
                res.ForeColor = TodayCellAppearanceDefault.ForeColor;
                res.BorderColor = Color.FromArgb(255, 0, 120, 215);
                return res;
            }
        }
    }
}
