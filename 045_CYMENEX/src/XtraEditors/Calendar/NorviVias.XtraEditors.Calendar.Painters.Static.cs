/*
 * Draws calendar controls without skins. CalendarCellPainter paints one day cell. It first tries
 * an animation frame, then builds event args whose default-draw delegate paints the today frame,
 * background, text, context items and disabled strike line. Custom-draw subscribers may replace
 * that default. FluentCalendarCellPainter changes the border and background for Fluent cells.
 * CalendarObjectPainterBase draws the header, weekday abbreviations, day cells, grid lines and
 * week numbers, skipping cells outside the clip, and passes each day cell to the paint style's
 * DayCellPainter. CalendarHeaderHelper picks header and arrow-button painters by the active
 * look-and-feel style.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Diagnostics;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.Skins;
using CYMENEX.XtraEditors.Calendar;
using System.Windows.Forms.VisualStyles;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Sparkline;
namespace CYMENEX.XtraEditors.Calendar {
	public class FluentCalendarCellPainter : CalendarCellPainter {
		/// <summary>
		/// Scaled by DrawCellFrame for the frame width, and used unscaled to inset the today
		/// background.
		/// </summary>
		protected override int BorderThickness {
			get {
				return 2;
			}
		}
		protected override void DrawCellBackground(CalendarCellObjectInfoArgs info, CustomDrawDayNumberCellEventArgs e) {
			var cell = (FluentCalendarCellViewInfo)info.ViewInfo;
			var appearance = cell.Appearance;
			var bounds = cell.Bounds;
			cell.GetCellBackgroundState();
			// The fill is inset by twice the thickness on every side, so a 40x40 cell is filled at
			// 32x32, leaving room for the frame drawn below.
			if (cell.Today && cell.CalendarInfo.HighlightTodayCell && appearance.Options.UseBorderColor) {
				bounds.Inflate(-BorderThickness * 2, -BorderThickness * 2);
			}
			// A single solid fill is used when there is no second gradient color and no image;
			// otherwise the appearance draws its own gradient or image.
			if (appearance.BackColor2.IsEmpty && appearance.Image == null)
				info.Cache.FillRectangle(appearance.BackColor, bounds);
			else
				appearance.DrawBackground(info.Cache, bounds);
			if (appearance.Options.UseBorderColor) {
				DrawCellFrame(info, e, appearance.BorderColor);
			}
			if (cell.Image != null) info.Cache.DrawImage(cell.Image, cell.ImageBounds);
		}
	}
	public class CalendarCellPainter : ObjectPainter {
		protected virtual void RaiseCustomDrawDayNumberCell(CalendarCellObjectInfoArgs info, CustomDrawDayNumberCellEventArgs e) {
			info.Calendar.RaiseCustomDrawDayNumberCell(e);
		}
		public virtual SkinElementInfo GetButtonElementInfo(CalendarCellObjectInfoArgs info) {
			return null;
		}
		protected virtual CustomDrawDayNumberCellEventArgs CreateCellEventArgs(CalendarCellObjectInfoArgs info) {
			// Passes the button element from GetButtonElementInfo (null in this class) so
			// custom-draw handlers can reuse it.
			return new CustomDrawDayNumberCellEventArgs(info.Cache, info.ViewInfo, GetButtonElementInfo(info));
		}
		public override void DrawObject(ObjectInfoArgs e) {
			CalendarCellObjectInfoArgs info = e as CalendarCellObjectInfoArgs;
			// A drawn animation frame replaces the whole cell paint for this pass.
			if (DrawAnimationFrame(info)) return;
			CustomDrawDayNumberCellEventArgs ee = CreateCellEventArgs(info);
			// The default steps are deferred in a delegate so a handler can call DefaultDraw
			// itself. The today frame goes first, with the background over it, and the strike line
			// for disabled cells goes last so it lies on top.
			ee.SetDefaultDraw((x) => {
				if (info.ViewInfo.Today && info.ViewInfo.CalendarInfo.HighlightTodayCell) DrawTodayFrame(info, ee);
				DrawCellBackground(info, ee);
				DrawCellForeground(info, ee);
				DrawContextItems(info, ee);
				if (info.ViewInfo.IsDisabled) {
					DrawDisabledLine(info, ee);
				}
			});
			// The event is raised only when someone subscribes; setting Handled suppresses all
			// default drawing.
			if (info.Calendar.HasRaiseCustomDrawDayNumberCellSubscribers) {
				RaiseCustomDrawDayNumberCell(info, ee);
				if (ee.Handled) return;
			}
			ee.DefaultDraw();
		}
		protected virtual void DrawContextItems(CalendarCellObjectInfoArgs info, CustomDrawDayNumberCellEventArgs ee) {
			if (info.ViewInfo.ContextItems.Count == 0)
				return;
			var painter = new ContextItemCollectionPainter();
			painter.Draw(new ContextItemCollectionInfoArgs(info.ViewInfo.ContextButtonsViewInfo, info.Cache, info.ViewInfo.Bounds));
		}
		protected virtual void DrawDisabledLine(CalendarCellObjectInfoArgs info, CustomDrawDayNumberCellEventArgs e) {
			// Strikes the cell with a scaled one-pixel line in the fore color across its vertical
			// middle.
			info.Cache.DrawLine(info.Cache.GetPen(info.ViewInfo.Appearance.ForeColor, info.ViewInfo.CalendarInfo.ScaleInteger(1)),
				new Point(info.ViewInfo.Bounds.X, info.ViewInfo.Bounds.Y + info.ViewInfo.Bounds.Height / 2),
				new Point(info.ViewInfo.Bounds.Right, info.ViewInfo.Bounds.Y + info.ViewInfo.Bounds.Height / 2));
		}
		protected virtual void DrawCellForeground(CalendarCellObjectInfoArgs info, CustomDrawDayNumberCellEventArgs e) {
			AppearanceObject appearance = info.ViewInfo.Appearance;
			info.Cache.DrawString(info.ViewInfo.Text, appearance.Font, appearance.ForeColor, info.ViewInfo.TextBounds, appearance.GetStringFormatInfo());
			// The description is drawn only when non-empty, using its own appearance and bounds.
			if (!string.IsNullOrEmpty(info.ViewInfo.Description)) {
				appearance = info.ViewInfo.DescriptionAppearance;
				info.Cache.DrawString(info.ViewInfo.Description, appearance.Font, appearance.ForeColor, info.ViewInfo.DescriptionBounds, appearance.GetStringFormatInfo());
			}
		}
		protected virtual int BorderThickness {
			get { return 1; }
		}
		/// <summary>
		/// Builds the frame from four filled strips inside the bounds inset by 1. Example: a 40x40
		/// cell at the origin with thickness 2 gives top (1,1,38,2), bottom at y 37, left
		/// (1,3,2,34) and right at x 37, so the corners are filled once.
		/// </summary>
		protected virtual void DrawCellFrame(CalendarCellObjectInfoArgs info, CustomDrawDayNumberCellEventArgs e, Color frameColor) {
			if (frameColor.IsEmpty) return;
			int borderThickness = ScaleUtils.ScaleValue(BorderThickness);
			Color br = frameColor;
			Rectangle bounds = info.Bounds;
			bounds.Inflate(-1, -1);
			Rectangle topBorder = new Rectangle(bounds.X, bounds.Y, bounds.Width, borderThickness);
			info.Cache.FillRectangle(br, topBorder);
			topBorder.Y = bounds.Bottom - borderThickness;
			info.Cache.FillRectangle(br, topBorder);
			topBorder = new Rectangle(bounds.X, bounds.Y + borderThickness, borderThickness, bounds.Height - 2 * borderThickness);
			info.Cache.FillRectangle(br, topBorder);
			topBorder.X = bounds.Right - borderThickness;
			info.Cache.FillRectangle(br, topBorder);
		}
		protected virtual void DrawCellBackground(CalendarCellObjectInfoArgs info, CustomDrawDayNumberCellEventArgs e) {
			CalendarCellViewInfo cell = info.ViewInfo;
			AppearanceObject appearance = cell.Appearance;
			if(appearance.BackColor2.IsEmpty && appearance.Image == null)
				info.Cache.FillRectangle(appearance.BackColor, cell.Bounds);
			else
				appearance.DrawBackground(info.Cache, cell.Bounds);
			// The border is a scaled one-pixel rectangle over the full cell bounds.
			if(appearance.Options.UseBorderColor) {
				info.Cache.DrawRectangle(cell.Bounds, appearance.BorderColor, cell.CalendarInfo.ScaleInteger(1));
			}
			if(cell.Image != null) info.Cache.DrawImage(cell.Image, cell.ImageBounds);
		}
		protected virtual bool DrawAnimationFrame(CalendarCellObjectInfoArgs info) {
			// Animation frames are skipped while LockAnimation is non-zero.
			if (info.CalendarInfo.CalendarInfo.LockAnimation != 0) return false;
			// A missing or disposed animation is cleared so later passes skip it quickly.
			if (info.ViewInfo.CellAnimation == null ||
				info.ViewInfo.CellAnimation.IsDisposed) {
				info.ViewInfo.CellAnimation = null;
				return false;
			}
			// False means no frame was drawn, and DrawObject goes on with normal painting.
			return XtraAnimator.Current.DrawFrame(info.Cache, info.ViewInfo.CellAnimation);
		}
		protected virtual void DrawTodayFrame(CalendarCellObjectInfoArgs info, CustomDrawDayNumberCellEventArgs e) {
			DrawCellFrame(info, e, info.ViewInfo.CalendarInfo.TodayFrameColor);
		}
	}
	public class CalendarObjectPainterBase : StyleObjectPainter {
		public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e) {
			var args = e as CalendarControlObjectInfoArgs;
			// The minimum bounds are the view info's best size placed at the origin.
			return new Rectangle(Point.Empty, args.ViewInfo.CalcBestSize(e.Cache));
		}
		public override Rectangle CalcObjectBounds(ObjectInfoArgs e) {
			var args = e as CalendarControlObjectInfoArgs;
			// Laying out the calendar within its current bounds is a side effect of this bounds
			// query.
			args.ViewInfo.LayoutCalendar(args.ViewInfo.Bounds);
			return args.ViewInfo.Bounds;
		}
		public virtual void DrawBackground(CalendarControlInfoArgs e, Rectangle bounds) {
			e.ViewInfo.PaintAppearance.FillRectangle(e.Cache, bounds);
		}
		public override Rectangle GetObjectClientRectangle(ObjectInfoArgs e) {
			return e.Bounds;
		}
		public override Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e, Rectangle client) {
			return client;
		}
		public override void DrawObject(ObjectInfoArgs e) {
			CalendarControlObjectInfoArgs info = (CalendarControlObjectInfoArgs)e;
			// With no day cells nothing is drawn, including the header.
			if (info.ViewInfo.DayCells.Count == 0) return;
			if (info.ViewInfo.ShowHeader) DrawHeader(info);
			DrawContent(info);
		}
		protected virtual void DrawContent(CalendarControlObjectInfoArgs e) {
			// Grid lines are drawn after the day cells so they stay visible over cell backgrounds;
			// week numbers appear only in the Default view.
			DrawWeekdaysAbbreviation(e);
			DrawWeekdaysAbbreviationSeparator(e);
			DrawDayCells(e);
			DrawCellLines(e);
			DrawCalendarUnderline(e);
			if (e.Calendar.View == CalendarView.Default) {
				DrawWeekNumbers(e);
				DrawWeekNumbersSeparator(e);
			}
		}
		protected virtual void DrawCellLines(CalendarControlObjectInfoArgs e) {
			if (!e.Calendar.DrawCellLines) return;
			// The <= bound gives RowCount+1 lines including both outer edges, so 6 rows yield 7
			// lines spaced one cell height apart.
			for (int i = 0; i <= e.ViewInfo.RowCount; i++) {
				e.Cache.DrawLine(e.Cache.GetPen(e.CalendarInfo.PaintStyle.WeekNumbersSeparatorColor, e.CalendarInfo.ScaleInteger(1)),
					new Point(e.ViewInfo.DayCellsBounds.X, e.ViewInfo.DayCellsBounds.Y + i * e.ViewInfo.ActualCellSize.Height),
					new Point(e.ViewInfo.DayCellsBounds.Right, e.ViewInfo.DayCellsBounds.Y + i * e.ViewInfo.ActualCellSize.Height));
			}
			for (int j = 0; j <= e.ViewInfo.ColumnCount; j++) {
				e.Cache.DrawLine(e.Cache.GetPen(e.CalendarInfo.PaintStyle.WeekNumbersSeparatorColor, e.CalendarInfo.ScaleInteger(1)),
					new Point(e.ViewInfo.DayCellsBounds.X + j * e.ViewInfo.ActualCellSize.Width, e.ViewInfo.DayCellsBounds.Y),
					new Point(e.ViewInfo.DayCellsBounds.X + j * e.ViewInfo.ActualCellSize.Width, e.ViewInfo.DayCellsBounds.Bottom));
			}
		}
		protected virtual void DrawHeader(CalendarControlObjectInfoArgs e) {
		}
		protected virtual void DrawHeaderButton(CalendarControlObjectInfoArgs e) {
		}
		protected virtual void DrawWeekNumbersSeparator(CalendarControlObjectInfoArgs e) {
			CalendarObjectViewInfoBase info = e.ViewInfo;
			// Skipped when cell lines are on, because the grid already draws a line there.
			if (!info.ShowWeekNumbers || info.Calendar.DrawCellLines) return;
			e.Cache.DrawLine(e.Cache.GetPen(info.WeekNumbersSeparatorColor, e.ViewInfo.CalendarInfo.ScaleInteger(1)),
				info.WeekNumbersSeparatorStartPoint, info.WeekNumbersSeparatorEndPoint);
		}
		protected virtual void DrawWeekdaysAbbreviationSeparator(CalendarControlObjectInfoArgs e) {
			CalendarObjectViewInfoBase info = e.ViewInfo;
			// The weekday separator is drawn only with cell lines on and in the Default view.
			if (!info.DrawCellLines) return;
			if (info.View != CalendarView.Default) return;
			e.Cache.DrawLine(e.Cache.GetPen(info.WeekDaysSeparatorColor, e.ViewInfo.CalendarInfo.ScaleInteger(1)),
				info.WeekDaysSeparatorStartPoint, info.WeekDaysSeparatorEndPoint);
		}
		protected void DrawWeekNumbers(CalendarControlObjectInfoArgs e) {
			GraphicsClip clip = e.Cache.ClipInfo;
			int cellsCount = e.ViewInfo.WeekNumberCells.Count;
			for (int i = 0; i < cellsCount; i++) {
				CalendarCellViewInfo cell = e.ViewInfo.WeekNumberCells[i];
				// Cells outside the current clip are skipped.
				if (!clip.CanDraw(cell.Bounds)) continue;
				DrawWeekNumberCell(e, cell);
			}
		}
		protected virtual void DrawWeekDayAbbreviation(CalendarControlObjectInfoArgs e, CalendarCellViewInfo cell) {
			cell.Appearance.DrawString(e.Cache, cell.Text, cell.Bounds);
		}
		protected virtual void DrawWeekdaysAbbreviation(CalendarControlObjectInfoArgs e) {
			GraphicsClip clip = e.Cache.ClipInfo;
			foreach (CalendarCellViewInfo cell in e.ViewInfo.WeekAbbreviationCells) {
				if (!clip.CanDraw(cell.Bounds)) continue;
				DrawWeekDayAbbreviation(e, cell);
			}
		}
		protected virtual void DrawWeekNumbersLine(CalendarControlObjectInfoArgs e) {
		}
		protected virtual void DrawCalendarUnderline(CalendarControlObjectInfoArgs e) {
		}
		protected virtual void DrawUnderline(CalendarControlObjectInfoArgs info, int y) {
		}
		protected virtual void DrawLine(CalendarControlObjectInfoArgs info, Rectangle r) {
		}
		protected virtual void DrawDayCells(CalendarControlObjectInfoArgs e) {
			GraphicsClip clip = e.Cache.ClipInfo;
			int cellsCount = e.ViewInfo.DayCells.Count;
			// A single args object is reused for all cells; only its ViewInfo changes, so the cell
			// painter sees just the cell currently assigned.
			CalendarCellObjectInfoArgs info = new CalendarCellObjectInfoArgs(e.Cache, e, null);
			for (int i = 0; i < cellsCount; i++) {
				CalendarCellViewInfo cell = e.ViewInfo.DayCells[i];
				if (!clip.CanDraw(cell.Bounds)) continue;
				info.ViewInfo = cell;
				DrawDayCell(info);
			}
		}
		protected virtual void DrawDayCell(CalendarCellObjectInfoArgs info) {
			// The paint style decides which cell painter is used, for example the skin or Fluent
			// variant.
			info.PaintStyle.DayCellPainter.DrawObject(info);
		}
		protected virtual void DrawWeekNumberCell(CalendarControlObjectInfoArgs e, CalendarCellViewInfo cell) {
			e.Cache.DrawString(cell.Text, cell.Appearance.Font, cell.Appearance.ForeColor, cell.Bounds, cell.Appearance.GetStringFormatInfo());
		}
	}
}
namespace CYMENEX.XtraEditors.Calendar {
	public static class CalendarHeaderHelper {
		/// <summary>
		/// Only the Skin style gets the skin header painter; every other style uses the plain
		/// header painter.
		/// </summary>
		public static ObjectPainter GetPainter(UserLookAndFeel lookAndFeel) {
			if (lookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Skin)
				return new CalendarHeaderSkinPainer(lookAndFeel);
			return new CalendarHeaderPainter();
		}
		/// <summary>
		/// Each listed style maps to its own button painter, and any other style falls back to the
		/// Windows XP painter.
		/// </summary>
		public static ObjectPainter GetArrowButtonPainter(UserLookAndFeel lookAndFeel) {
			if (lookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Flat)
				return new XtraEditors.Drawing.EditorButtonPainter(new XtraTab.Drawing.FlatTabHeaderButtonPainter());
			if (lookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Office2003)
				return new XtraEditors.Drawing.EditorButtonPainter(new XtraTab.Drawing.Office2003TabHeaderButtonPainter());
			if (lookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Skin)
				return new SkinCalendarNavigationButtonPainter(lookAndFeel);
			if (lookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.UltraFlat)
				return XtraEditors.Controls.EditorButtonHelper.GetPainter(BorderStyles.UltraFlat);
			if (lookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Style3D)
				return XtraEditors.Controls.EditorButtonHelper.GetPainter(BorderStyles.Style3D);
			return XtraEditors.Controls.EditorButtonHelper.GetWindowsXPPainter();
		}
	}
}
