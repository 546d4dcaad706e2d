/*
 * Paints calendar day cells with skins. SkinCalendarCellPainter supplies the skin button element
 * for selected, hot or today cells and draws the today marker from a skin color. When the skin has
 * no such color, it falls back to the paint style's today color or to the button element's image.
 * SkinFluentCalendarCellPainter picks a cell skin element by today or special state and draws it
 * with an optional light effect that follows the mouse. When that element is SVG and defines
 * RadialPadding, it is drawn as a circle centered on the cell text. Both hook into the base
 * DrawObject sequence through overrides.
 */
using System;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Skins;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Diagnostics;
using CYMENEX.Utils.Svg.Extensions;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Sparkline;
namespace CYMENEX.XtraEditors.Calendar {
	public class SkinFluentCalendarCellPainter : SkinCalendarCellPainter {
		protected override void DrawTodayFrame(CalendarCellObjectInfoArgs info, CustomDrawDayNumberCellEventArgs e) {
			// When TodayFrameColor is empty no frame is drawn, and today is then shown through the
			// cell element chosen in GetCellElementInfo.
			if (e.ViewInfo.CalendarInfo.TodayFrameColor.IsEmpty) return;
			base.DrawTodayFrame(info, e);
		}
		public override SkinElementInfo GetButtonElementInfo(CalendarCellObjectInfoArgs info) {
			// Plain cells get no button element, so CreateCellEventArgs hands the custom-draw
			// event a null element for them.
			if(info.ViewInfo.State == ObjectState.Normal && !info.ViewInfo.Selected && !info.ViewInfo.Today) return null;
			var el = new SkinElementInfo(info.ViewInfo.ViewInfo.CalendarInfo.ButtonElement, info.ViewInfo.Bounds);
			if(info.ViewInfo.Selected && info.ViewInfo.Calendar.HighlightSelection) {
				el.ImageIndex = 1;
			}
			// The checks run in order, so a pressed cell ends with image 2 even if it is also
			// selected or hot; other cells keep the element's default image.
			if(info.ViewInfo.State == ObjectState.Hot) {
				el.ImageIndex = 1;
			}
			if(info.ViewInfo.State == ObjectState.Pressed) {
				el.ImageIndex = 2;
			}
			el.Cache = info.Cache;
			return el;
		}
		/// <summary>
		/// Prefers the today element (when HighlightTodayCell is on), then the special-day element,
		/// and falls back to the plain cell element when the skin lacks the chosen one.
		/// </summary>
		protected SkinElementInfo GetCellElementInfo(CalendarCellObjectInfoArgs info, out bool isRadialElement) {
			var cell = (FluentCalendarCellViewInfo)info.ViewInfo;
			var lookAndFeel = cell.CalendarInfo.LookAndFeel.ActiveLookAndFeel;
			SkinElement el = null;
			isRadialElement = false;
			if (cell.Today && cell.CalendarInfo.HighlightTodayCell) {
				el = EditorsSkins.GetSkin(lookAndFeel)[EditorsSkins.SkinFluentCalendarCellToday];
			}
			else if (cell.IsSpecial) {
				el = EditorsSkins.GetSkin(lookAndFeel)[EditorsSkins.SkinFluentCalendarCellSpecial];
			}
			if (el == null) el = EditorsSkins.GetSkin(lookAndFeel)[EditorsSkins.SkinFluentCalendarCell];
			if (el != null) {
				// Element properties and image are read at the cache's scale factor for the rest
				// of this block.
				using (SafeForcedSkinElementDpiChange.Create(el, info.Cache?.ScaleFactor))
				{
					var radialPadding = el.Properties.GetInteger("RadialPadding", -1);
					var elBounds = info.Bounds;
					// Radial mode needs a non-negative RadialPadding and an SVG image. Example:
					// MaxCellTextSize 21x16 gives halves 10 and 8 (integer division),
					// sqrt(164)=12.81, plus 0.5 plus padding 2 gives 15.
					if (radialPadding >= 0 && el.Image != null && el.Image.HasSvgImage) {
						int minCellRadius = el.Properties.GetInteger("MinRadius", -1);
						var textBounds = cell.TextBounds;
						var cellSize = cell.CalendarInfo.MaxCellTextSize;
						var halfHeight = cellSize.Height / 2;
						var halfWidth = cellSize.Width / 2;
						int cellRadius = (int)Math.Max(
							minCellRadius,
							Math.Sqrt(halfWidth * halfWidth + halfHeight * halfHeight) + 0.5 + radialPadding
						);
						// Clamps the radius so the circle fits inside the cell; a 28x40 cell
						// limits it to 14.
						var maxRadius = Math.Min(info.Bounds.Width, info.Bounds.Height) / 2;
						if(maxRadius < cellRadius) {
							cellRadius = maxRadius;
						}
						var cellCenterX = (int)(textBounds.X + textBounds.Width / 2.0f);
						var cellCenterY = (int)(textBounds.Y + textBounds.Height / 2.0f);
						elBounds = new Rectangle(cellCenterX - cellRadius,
												 cellCenterY - cellRadius,
												 cellRadius * 2,
												 cellRadius * 2);
						isRadialElement = true;
					}
					// The cell background state enum value selects the element image.
					return new SkinElementInfo(el, elBounds) { ImageIndex = (int)cell.GetCellBackgroundState() };
				}
			}
			// With no skin element at all, non-normal states fall back to the common
			// highlighted-item element over the full cell; normal cells get nothing.
			if (cell.GetCellBackgroundState() != FluentCalendarCellState.Normal) {
				return new SkinElementInfo(CommonSkins.GetSkin(lookAndFeel)[CommonSkins.SkinHighlightedItem], info.Bounds);
			}
			return null;
		}
		/// <summary>
		/// Lighting needs the calendar's light option, a cell that is not today, and a Normal or
		/// Highlighted background state.
		/// </summary>
		protected bool AllowLightEffect(CalendarCellObjectInfoArgs info) {
			var cell = (FluentCalendarCellViewInfo)info.ViewInfo;
			bool canLight = info.ViewInfo.Calendar.IsLightEnabled;
			if (!canLight) return canLight;
			var cellState = cell.GetCellBackgroundState();
			canLight &= !cell.Today;
			if (!canLight) return canLight;
			canLight &= (cellState == FluentCalendarCellState.Normal || cellState == FluentCalendarCellState.Highlighted);
			return canLight;
		}
		protected void DrawSkinedCellBackground(CalendarCellObjectInfoArgs info) {
			bool isRadialElement;
			var el = GetCellElementInfo(info, out isRadialElement);
			if (el == null) return;
			el.AllowSolidColor = false;
			if (AllowLightEffect(info)) {
				el.AllowLighting = true;
				el.LightPoint = info.CalendarInfo.MousePosition;
				el.LightImageIndex = GetLightImageIndex(info);
				el.LightState = GetLightState(info);
				el.AllowSolidColor = false;
			}
			// RenderSvgToBitmap receives only the element, size and image index, so the lighting
			// settings above take effect only on the ObjectPainter path. The bitmap is drawn
			// unscaled at the circle's location and disposed after use.
			if (isRadialElement) {
				using (var bmp = SvgSkinExtensions.RenderSvgToBitmap(el.Element, el.Bounds.Size, el.ImageIndex))
					info.Cache.DrawImageUnscaled(bmp, el.Bounds.Location);
			}
			else {
				ObjectPainter.DrawObject(info.Cache, SkinElementPainter.Default, el);
			}
		}
		/// <summary>
		/// Highlighted cells light as Hot; every other state lights as Normal.
		/// </summary>
		protected virtual ObjectState GetLightState(CalendarCellObjectInfoArgs info) {
			if (((FluentCalendarCellViewInfo)info.ViewInfo).GetCellBackgroundState() == FluentCalendarCellState.Highlighted)
				return ObjectState.Hot;
			return ObjectState.Normal;
		}
		protected virtual int GetLightImageIndex(CalendarCellObjectInfoArgs info) {
			return 1;
		}
		/// <summary>
		/// The cell image is painted after the skin element so it stays on top of it.
		/// </summary>
		protected override void DrawCellBackground(CalendarCellObjectInfoArgs info, CustomDrawDayNumberCellEventArgs e) {
			DrawSkinedCellBackground(info);
			var cell = info.ViewInfo;
			if (cell.Image != null) info.Cache.DrawImage(cell.Image, cell.ImageBounds);
		}
	}
	public class SkinCalendarCellPainter : CalendarCellPainter {
		public override SkinElementInfo GetButtonElementInfo(CalendarCellObjectInfoArgs info) {
			// Unlike the Fluent painter, hot or pressed state does not change the image index
			// here; only a highlighted selection does.
			if(info.ViewInfo.State == ObjectState.Normal && !info.ViewInfo.Selected && !info.ViewInfo.Today) return null;
			SkinElementInfo el = new SkinElementInfo(info.ViewInfo.ViewInfo.CalendarInfo.ButtonElement, info.ViewInfo.Bounds);
			if(info.ViewInfo.Selected && info.ViewInfo.Calendar.HighlightSelection) {
				el.ImageIndex = 1;
			}
			el.Cache = info.Cache;
			return el;
		}
		protected override void DrawTodayFrame(CalendarCellObjectInfoArgs info, CustomDrawDayNumberCellEventArgs e) {
			// A skin-defined today back color takes priority over every other today style.
			Color todayColor = EditorsSkins.GetSkin(info.ViewInfo.CalendarInfo.LookAndFeel.ActiveLookAndFeel).Colors.GetColor(EditorsSkins.SkinCalendarTodayCellBackColor, Color.Empty);
			if(todayColor != Color.Empty) {
				// With DirectComposition the color becomes a frame; otherwise it fills the whole
				// cell, and the background is then painted over that fill.
				if (info.Calendar.DirectCompositionEnabled) {
					DrawCellFrame(info, e, todayColor);
				}
				else {
				info.Cache.FillRectangle(todayColor, info.ViewInfo.Bounds);
			}
				return;
			}
			if (info.Calendar.DirectCompositionEnabled) {
				DrawCellFrame(info, e, info.ViewInfo.ViewInfo.CalendarInfo.PaintStyle.TodayCellAppearance.ForeColor);
			}
			else {
			// Today cells always get a non-null element from GetButtonElementInfo, and DrawObject
			// calls this method only for today cells.
			SkinElementInfo el = GetButtonElementInfo(info);
			el.ImageIndex = 1;
			ObjectPainter.DrawObject(info.Cache, SkinElementPainter.Default, el);
		}
		}
	}
}
