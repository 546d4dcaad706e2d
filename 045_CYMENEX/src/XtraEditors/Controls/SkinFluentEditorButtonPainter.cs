/*
 * Paints calendar editor buttons with the fluent calendar button skin element; all other painting
 * behavior is inherited unchanged.
 */
using CYMENEX.Skins;
namespace CYMENEX.XtraEditors.Controls {
	public class SkinFluentEditorButtonPainter : CalendarEditorButtonPainter {
		public SkinFluentEditorButtonPainter(ISkinProvider provider) : base(provider) { }
		protected override string GetSkinElementName() {
			return EditorsSkins.SkinFluentCalendarButton;
		}
	}
}
