/*
 * Fluent calendar style layered on the classic-new style: most appearance defaults and cell colors
 * first look up a Fluent-specific skin element or color, and fall back to the inherited value when
 * the look and feel is not a skin or the element is missing. The header uses the default font
 * aligned to the near side, arrows are drawn half-transparent, and the today frame color is empty.
 * Day-cell fore colors pair a Fluent cell element with a cell state; the selected, pressed and
 * today appearance defaults start from the base default and have the matching element applied on
 * top.
 */
using System.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors.Controls {
	public class FluentPaintStyleSkin : ClassicNewPaintStyleSkin {
		public FluentPaintStyleSkin(CalendarViewInfoBase viewInfo)
			: base(viewInfo) {
		}
		protected internal override CalendarHeaderObjectPainter HeaderPainter {
			get { return new FluentCalendarHeaderObjectPainter(); }
		}
		/// <summary>
		/// Like the other painter getters here, creates a new instance on each access.
		/// </summary>
		protected internal override ObjectPainter NavigationButtonPainter { get { return new FluentNavigationButtonPainter(); } }
		public override AppearanceObject ArrowAppearance {
			get {
				AppearanceObject app = base.ArrowAppearance;
				// Alpha 128 of 255 gives about half opacity; the object from base.ArrowAppearance
				// is changed in place before being returned.
				app.ForeColor = Color.FromArgb(128, app.ForeColor);
				return app;
			}
		}
		public override Color TodayFrameColor { get { return Color.Empty; } }
		protected AppearanceDefault CreateButtonAppearance(ObjectState state) {
			AppearanceDefault app = new AppearanceDefault();
			// A null result tells the appearance getters below to use the base default; the
			// AppearanceDefault allocated above is then discarded.
			if(ViewInfo.LookAndFeel.ActiveStyle != ActiveLookAndFeelStyle.Skin) return null;
			SkinElement element = EditorsSkins.GetSkin(ViewInfo.LookAndFeel)[EditorsSkins.SkinFluentCalendarButton];
			if(element == null) return null;
			element.Apply(app);
			// Apply fills the defaults, then ForeColor is replaced by the element's color for the
			// given state.
			app.ForeColor = element.GetForeColor(state, false);
			return app;
		}
		protected AppearanceDefault CreateHeaderAppearance(ObjectState state) {
			AppearanceDefault app = new AppearanceDefault();
			if(ViewInfo.LookAndFeel.ActiveStyle != ActiveLookAndFeelStyle.Skin) return null;
			SkinElement element = EditorsSkins.GetSkin(ViewInfo.LookAndFeel)[EditorsSkins.SkinFluentCalendarHeader];
			if(element == null) return null;
			element.Apply(app);
			// Normal reads the element's plain fore color; hot and pressed use the state lookup.
			if(state == ObjectState.Normal)
				app.ForeColor = element.Color.GetForeColor();
			else
				app.ForeColor = element.GetForeColor(state, false);
			return app;
		}
		/// <summary>
		/// Each button and header default tries the Fluent skin element for its state and falls
		/// back to the base default when that returns null.
		/// </summary>
		protected internal override AppearanceDefault ButtonAppearanceDefault {
			get {
				AppearanceDefault res = CreateButtonAppearance(ObjectState.Normal);
				if(res != null)
					return res;
				return base.ButtonAppearanceDefault;
			}
		}
		protected internal override AppearanceDefault HighlightButtonAppearanceDefault {
			get {
				AppearanceDefault res = CreateButtonAppearance(ObjectState.Hot);
				if(res != null)
					return res;
				return base.HighlightButtonAppearanceDefault;
			}
		}
		protected internal override AppearanceDefault PressedButtonAppearanceDefault {
			get {
				AppearanceDefault res = CreateButtonAppearance(ObjectState.Pressed);
				if(res != null)
					return res;
				return base.PressedButtonAppearanceDefault;
			}
		}
		protected internal override AppearanceDefault HeaderAppearanceDefault {
			get {
				AppearanceDefault res = CreateHeaderAppearance(ObjectState.Normal);
				if(res != null)
					return res;
				return base.HeaderAppearanceDefault;
			}
		}
		protected internal override AppearanceDefault HighlightHeaderAppearanceDefault {
			get {
				AppearanceDefault res = CreateHeaderAppearance(ObjectState.Hot);
				if(res != null)
					return res;
				return base.HighlightHeaderAppearanceDefault;
			}
		}
		protected internal override AppearanceDefault PressedHeaderAppearanceDefault {
			get {
				AppearanceDefault res = CreateHeaderAppearance(ObjectState.Pressed);
				if(res != null)
					return res;
				return base.PressedHeaderAppearanceDefault;
			}
		}
		protected internal override EditorButtonPainter ButtonPainter {
			get { return new SkinFluentEditorButtonPainter(Calendar.LookAndFeel.ActiveLookAndFeel); }
		}
		/// <summary>
		/// Not a skin: defaultColor is returned unchanged. Otherwise for name "X", "X" is looked up
		/// with defaultColor as fallback, then "FluentX" with that result as fallback, so a Fluent
		/// color wins over the plain one, which wins over the default.
		/// </summary>
		protected internal override Color GetCellColor(string name, Color defaultColor) {
			if(LookAndFeel.ActiveStyle != ActiveLookAndFeelStyle.Skin) return defaultColor;
			string fluentName = "Fluent" + name;
			Color baseFluentColor = EditorsSkins.GetSkin(LookAndFeel).Colors.GetColor(name, defaultColor);
			return EditorsSkins.GetSkin(LookAndFeel).Colors.GetColor(fluentName, baseFluentColor);
		}
		public override Color GetBackgroundColor() {
			Color res = base.GetBackgroundColor();
			// Uses the Fluent back color option when the skin defines it, else the inherited
			// background; no ActiveStyle check is made here.
			return EditorsSkins.GetSkin(LookAndFeel).Colors.GetColor(EditorsSkins.OptFluentCalendarBackColor, res);
		}
		protected internal override CalendarCellPainter DayCellPainter {
			get {
				return new SkinFluentCalendarCellPainter();
			}
		}
		protected override HorzAlignment HeaderTextAlignment {
			get {
				return HorzAlignment.Near;
			}
		}
		protected override Font CreateHeaderFont() {
			// Replaces the bold header font of the classic-new style with the plain default font.
			return AppearanceObject.DefaultFont;
		}
		protected internal override AppearanceDefault CalendarHeaderAppearanceDefault {
			get {
				// The base default is changed in place by Apply when the Fluent header element
				// exists, and returned as is when it does not.
				AppearanceDefault res = base.CalendarHeaderAppearanceDefault;
				SkinElement element = EditorsSkins.GetSkin(LookAndFeel)[EditorsSkins.SkinFluentCalendarHeader];
				if(element == null) 
					return res;
				element.Apply(res);
				return res;
			}
		}
		protected override Font CreateCalendarHeaderFont() {
			return AppearanceObject.DefaultFont;
		}
		/// <summary>
		/// The element fills an AppearanceDefault, and the font is read back through a new
		/// AppearanceObject; without the element the inherited day-cell font is used.
		/// </summary>
		protected override Font CreateDayCellFont() {
			AppearanceDefault app = new AppearanceDefault();
			SkinElement element = EditorsSkins.GetSkin(LookAndFeel)[EditorsSkins.SkinFluentCalendarCell];
			if(element == null) return base.CreateDayCellFont();
			element.Apply(app);
			return new AppearanceObject(app).Font;
		}
		/// <summary>
		/// Each day-cell fore color pairs a Fluent cell element with a state and passes the
		/// inherited color as the fallback.
		/// </summary>
		protected override Color DayCellForeColor {
			get {
				return GetCellColor(EditorsSkins.SkinFluentCalendarCell, FluentCalendarCellState.Normal, base.DayCellForeColor); 
			}
		}
		protected override Color DayCellForeColorHighlight {
			get {
				return GetCellColor(EditorsSkins.SkinFluentCalendarCell, FluentCalendarCellState.Highlighted, base.DayCellForeColorHighlight);
			}
		}
		protected override Color DayCellForeColorPressed {
			get {
				return GetCellColor(EditorsSkins.SkinFluentCalendarCell, FluentCalendarCellState.Pressed, base.DayCellForeColorHighlight);
			}
		}
		protected override Color DayCellForeColorSelected {
			get {
				// The fallback is this class's DayCellForeColorHighlight, so a skin without a
				// selected color gives the Fluent highlighted color.
				return GetCellColor(EditorsSkins.SkinFluentCalendarCell, FluentCalendarCellState.Selected, DayCellForeColorHighlight);
			}
		}
		protected override Color DayCellForeColorDisabled {
			get {
				return GetCellColor(EditorsSkins.SkinFluentCalendarCell, FluentCalendarCellState.Disabled, base.DayCellForeColorDisabled);
			}
		}
		protected override Color DayCellForeColorInactive {
			get {
				return GetCellColor(EditorsSkins.SkinFluentCalendarCell, FluentCalendarCellState.Inactive, base.DayCellForeColorInactive);
			}
		}
		/// <summary>
		/// Special cells use their own Fluent element with the same state set as ordinary cells.
		/// </summary>
		protected override Color DayCellSpecialForeColor {
			get {
				return GetCellColor(EditorsSkins.SkinFluentCalendarCellSpecial, FluentCalendarCellState.Normal, base.DayCellSpecialForeColor);
			}
		}
		protected override Color DayCellSpecialForeColorHighlight {
			get {
				return GetCellColor(EditorsSkins.SkinFluentCalendarCellSpecial, FluentCalendarCellState.Highlighted, base.DayCellSpecialForeColorHighlight);
			}
		}
		protected override Color DayCellSpecialForeColorPressed {
			get {
				return GetCellColor(EditorsSkins.SkinFluentCalendarCellSpecial, FluentCalendarCellState.Pressed, base.DayCellSpecialForeColorPressed);
			}
		}
		protected override Color DayCellSpecialForeColorSelected {
			get {
				return GetCellColor(EditorsSkins.SkinFluentCalendarCellSpecial, FluentCalendarCellState.Selected, base.DayCellSpecialForeColorSelected);
			}
		}
		protected override Color DayCellSpecialForeColorInactive {
			get {
				return GetCellColor(EditorsSkins.SkinFluentCalendarCellSpecial, FluentCalendarCellState.Inactive, base.DayCellSpecialForeColorInactive);
			}
		}
		protected override Color DayCellSpecialForeColorDisabled {
			get {
				return GetCellColor(EditorsSkins.SkinFluentCalendarCellSpecial, FluentCalendarCellState.Disabled, base.DayCellSpecialForeColorDisabled);
			}
		}
		/// <summary>
		/// Today and holiday colors look up only the Normal state.
		/// </summary>
		protected override Color DayCellForeColorToday {
			get {
				return GetCellColor(EditorsSkins.SkinFluentCalendarCellToday, FluentCalendarCellState.Normal, base.DayCellForeColorToday);
			}
		}
		protected override Color DayCellForeColorHoliday {
			get {
				return GetCellColor(EditorsSkins.SkinFluentCalendarCellHoliday, FluentCalendarCellState.Normal, base.DayCellForeColorHoliday);
			}
		}
		/// <summary>
		/// Leaves the appearance untouched when the element is missing; otherwise the font is reset
		/// to the default before Apply, so the base default's font does not carry over.
		/// </summary>
		protected void ApplySkin(AppearanceDefault app, string element, FluentCalendarCellState state) { 
			SkinElement skinElement = GetCellElement(element);
			if(skinElement == null) return;
			app.Font = AppearanceObject.DefaultFont;
			skinElement.Apply(app);
			// Normal state seeds ForeColor from the element's plain color; every state then
			// refines it through the state lookup, with the current ForeColor as fallback.
			if(state == FluentCalendarCellState.Normal)
				app.ForeColor = skinElement.Color.GetForeColor();
			app.ForeColor = GetCellColor(element, state, app.ForeColor);
		}
		/// <summary>
		/// The selected, pressed and today overrides below follow one pattern: take the base
		/// default and apply the Fluent element matching the cell kind and state.
		/// </summary>
		protected internal override AppearanceDefault HighlightSelectedDayCellAppearanceDefault {
			get {
				AppearanceDefault res = base.HighlightSelectedDayCellAppearanceDefault;
				ApplySkin(res, EditorsSkins.SkinFluentCalendarCell, FluentCalendarCellState.SelectedHighlighted);
				return res;
			} 
		}
		protected internal override AppearanceDefault PressedSelectedDayCellAppearanceDefault {
			get {
				AppearanceDefault res = base.PressedSelectedDayCellAppearanceDefault;
				ApplySkin(res, EditorsSkins.SkinFluentCalendarCell, FluentCalendarCellState.SelectedPressed);
				return res;
			}
		}
		protected internal override AppearanceDefault HighlightSelectedDayCellSpecialAppearanceDefault {
			get {
				AppearanceDefault res = base.HighlightSelectedDayCellSpecialAppearanceDefault;
				ApplySkin(res, EditorsSkins.SkinFluentCalendarCellSpecial, FluentCalendarCellState.SelectedHighlighted);
				return res;
			}
		}
		protected internal override AppearanceDefault PressedSelectedDayCellSpecialAppearanceDefault {
			get {
				AppearanceDefault res = base.PressedSelectedDayCellSpecialAppearanceDefault;
				ApplySkin(res, EditorsSkins.SkinFluentCalendarCellSpecial, FluentCalendarCellState.SelectedPressed);
				return res;
			}
		}
		protected internal override AppearanceDefault HighlightSelectedTodayCellAppearanceDefault {
			get {
				AppearanceDefault res = base.HighlightSelectedTodayCellAppearanceDefault;
				ApplySkin(res, EditorsSkins.SkinFluentCalendarCellToday, FluentCalendarCellState.SelectedHighlighted);
				return res;
			}
		}
		protected internal override AppearanceDefault PressedSelectedTodayCellAppearanceDefault {
			get {
				AppearanceDefault res = base.PressedSelectedTodayCellAppearanceDefault;
				ApplySkin(res, EditorsSkins.SkinFluentCalendarCellToday, FluentCalendarCellState.SelectedPressed);
				return res;
			}
		}
		protected internal override AppearanceDefault HighlightTodayCellAppearanceDefault {
			get {
				AppearanceDefault res = base.HighlightTodayCellAppearanceDefault;
				ApplySkin(res, EditorsSkins.SkinFluentCalendarCellToday, FluentCalendarCellState.Highlighted);
				return res;
			}
		}
		protected internal override AppearanceDefault PressedTodayCellAppearanceDefault {
			get {
				AppearanceDefault res = base.PressedTodayCellAppearanceDefault;
				ApplySkin(res, EditorsSkins.SkinFluentCalendarCellToday, FluentCalendarCellState.Pressed);
				return res;
			}
		}
		/// <summary>
		/// Selected today cells use the today element with the Selected state.
		/// </summary>
		protected internal override AppearanceDefault SelectedTodayCellAppearanceDefault {
			get {
				AppearanceDefault res = base.SelectedTodayCellAppearanceDefault;
				ApplySkin(res, EditorsSkins.SkinFluentCalendarCellToday, FluentCalendarCellState.Selected);
				return res;
			}
		}
	}
}
