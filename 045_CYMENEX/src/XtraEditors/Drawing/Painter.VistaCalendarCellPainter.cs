/*
 * Declares a cell painter for the Vista calendar that adds no members, so cells paint exactly as
 * the base CalendarCellPainter paints them.
 */
namespace CYMENEX.XtraEditors.Drawing {
	using System.Drawing.Drawing2D;
	using CYMENEX.Utils;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.XtraEditors.Calendar;
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.XtraEditors;
	using CYMENEX.XtraEditors.Drawing;
	using CYMENEX.Skins;
	using CYMENEX.Skins.Helpers;
	public class VistaCalendarCellPainter : CYMENEX.XtraEditors.Calendar.CalendarCellPainter {
	}
}
