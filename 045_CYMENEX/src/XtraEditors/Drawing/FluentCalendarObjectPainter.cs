/*
 * Inherits all drawing from CalendarObjectPainter unchanged; FluentCalendarPainter returns an
 * instance of it from GetCalendarPainter to paint each month block.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Popup;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Utils.DirectXPaint;
using CYMENEX.Skins;

namespace CYMENEX.XtraEditors.Drawing
{
    #region FluentCalendarObjectPainter
    public class FluentCalendarObjectPainter : CalendarObjectPainter
    {
    }
    #endregion
}
