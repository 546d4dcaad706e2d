/*
 * Defines a group separator for the scheduler's tab area that has only left and right borders. It
 * reports its own hit-test type and skin element and does not raise custom-draw events.
 */
using CYMENEX.Skins;
using CYMENEX.XtraPrinting.Native;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Serializing.XtraSerializer;
using CYMENEX.Utils.Serializing;

namespace CYMENEX.XtraScheduler.Drawing {
	public class TabAreaSeparator : GroupSeparator {
		public TabAreaSeparator(BaseHeaderAppearance appearance)
			: base(appearance) {
			// Vertical borders only; the top and bottom edges stay open.
			HasLeftBorder = true;
			HasRightBorder = true;
			HasTopBorder = false;
			HasBottomBorder = false;
		}  
		internal bool IsTop { get; set; }
		public override SchedulerHitTest HitTestType { get { return SchedulerHitTest.TabAreaSeparator; } }
		protected override SchedulerHeader CreateCloneInstance() {
			// The clone is built from the same appearance through the constructor, so it gets the
			// same border settings.
			return new TabAreaSeparator(Appearance);
		}
		protected internal override bool RaiseCustomDrawEvent(GraphicsCache cache, ISupportCustomDraw customDrawProvider, DefaultDrawDelegate defaultDrawDelegate) {
			// Returns false without calling the custom-draw provider or the default-draw delegate.
			return false;
		}
		protected internal override string CalcActualSkinElementName(bool hideSelection) {
			// Uses the same skin element whatever the value of hideSelection.
			return SchedulerSkins.SkinTabAreaSeparator;
		}
	}
}
