/*
 * Keeps the base calendar style, but gives navigation arrows the same back colors as pressed and
 * highlighted day cells. The header is painted with the classic-new header painter.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using System.Drawing.Text;
using CYMENEX.Utils.Layout;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraEditors.Controls {
    public class ClassicNewPaintStyle : CalendarPaintStyle {
        private AppearanceObject pressedArrowAppearance, highlighArrowAppearance;
        public ClassicNewPaintStyle(CalendarViewInfoBase viewInfo) : base(viewInfo) { }
        public override AppearanceObject PressedArrowAppearance {
            get {
                // The appearance is cloned once on first read and then cached. The arrow keeps the
                // pressed day-cell back color seen at that moment, and later changes to
                // PressedDayCellAppearance do not reach it.
                if(pressedArrowAppearance == null) {
                    pressedArrowAppearance = (AppearanceObject)base.PressedArrowAppearance.Clone();
                    pressedArrowAppearance.BackColor = PressedDayCellAppearance.BackColor;
                }
                return pressedArrowAppearance;
            }
        }
        public override AppearanceObject HighlightArrowAppearance {
            get {
                // The hover arrow uses the same lazy clone, seeded from HighlightDayCellAppearance
                // on first read.
                if(highlighArrowAppearance == null) {
                    highlighArrowAppearance = (AppearanceObject)base.HighlightArrowAppearance.Clone();
                    highlighArrowAppearance.BackColor = HighlightDayCellAppearance.BackColor;
                }
                return highlighArrowAppearance;
            }
        }
        protected internal override Drawing.CalendarHeaderObjectPainter HeaderPainter { get { return new Drawing.ClassicNewCalendarHeaderObjectPainter(); } }
    }
}
