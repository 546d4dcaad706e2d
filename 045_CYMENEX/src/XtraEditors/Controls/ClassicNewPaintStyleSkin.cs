/*
 * Classic-new calendar style built on the skin style: a bold header font, its own header painter,
 * arrow appearances that borrow the day-cell back colors, and header fore colors read from the
 * skin header element. The arrow appearances are cloned once and cached; the header colors fall
 * back to the base value when no skin info exists.
 */
using System.Drawing;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors.Controls {
	public class ClassicNewPaintStyleSkin : CalendarPaintStyleSkin {
		public ClassicNewPaintStyleSkin(CalendarViewInfoBase viewInfo)
			: base(viewInfo) {
		}
		protected internal override CalendarHeaderObjectPainter HeaderPainter {
			// Returns a new painter instance on every get.
			get { return new ClassicNewCalendarHeaderObjectPainter(); }
		}
		protected override Font CreateHeaderFont() {
			return new Font(base.CreateHeaderFont(), FontStyle.Bold);
		}
		AppearanceObject pressedArrowAppearance;
		public override AppearanceObject PressedArrowAppearance {
			get {
				if(pressedArrowAppearance == null) {
					// Cloned so the base appearance is not changed; built once and cached, so
					// later changes to the base arrow or pressed-cell colors are not picked up.
					pressedArrowAppearance = (AppearanceObject)base.PressedArrowAppearance.Clone();
					pressedArrowAppearance.BackColor = PressedDayCellAppearance.BackColor;
				}
				return pressedArrowAppearance;
			}
		}
		AppearanceObject highlighArrowAppearance;
		public override AppearanceObject HighlightArrowAppearance {
			get {
				if(highlighArrowAppearance == null) {
					highlighArrowAppearance = (AppearanceObject)base.HighlightArrowAppearance.Clone();
					highlighArrowAppearance.BackColor = HighlightDayCellAppearance.BackColor;
				}
				return highlighArrowAppearance;
			}
		}
		protected virtual Color GetHeaderForeColorCore(ObjectState state) {
			// The state argument is not read here, so normal, pressed and hot header colors all
			// come out as the element's single fore color.
			SkinElementInfo info = ViewInfo.Header.GetBackgroundInfo();
			if(info != null) {
				return info.Element.Color.GetForeColor();
			}
			return base.CalendarHeaderForeColor;
		}
		protected override Color CalendarHeaderForeColor {
			get {
				return GetHeaderForeColorCore(ObjectState.Normal);
			}
		}
		protected override Color HeaderForeColor {
			get {
				return GetHeaderForeColorCore(ObjectState.Normal);
			}
		}
		protected override Color HeaderForeColorPressed {
			get {
				return GetHeaderForeColorCore(ObjectState.Pressed);
			}
		}
		protected override Color HeaderForeColorHighlight {
			get {
				return GetHeaderForeColorCore(ObjectState.Hot);
			}
		}
	}
}
