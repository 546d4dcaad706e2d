/*
 * Adorner element for guide mode. It supplies its own view info, painter, default properties and
 * appearances, is selectable and trimmed by its parent, and is shown only while the base
 * visibility holds and the manager has guide mode enabled. Cloning builds a fresh Guide and copies
 * settings with Assign. ResetAppearances and ShouldSerializeAppearances follow the designer naming
 * pattern, so appearances are serialized only when Appearances.ShouldSerialize() agrees and the
 * guide is not being disposed.
 */
using System.ComponentModel;
namespace CYMENEX.Utils.VisualEffects {
	public class Guide : AdornerElement {
		[
		Description("Provides access to a group of AppearanceObjects that store appearance settings for this Guide."),
		Category("Appearance"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public GuideAppearances Appearances { get { return base.Appearances as GuideAppearances; } }
		void ResetAppearances() { Appearances.Reset(); }
		bool ShouldSerializeAppearances() { return !IsDisposing && Appearances.ShouldSerialize(); }
		[
		Description("Provides access to the GuideDefaultProperties object that stores settings for this Guide."),
		Category("Properties"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
        public GuideDefaultProperties Properties { get { return base.Properties as GuideDefaultProperties; } }
		protected override AdornerElementViewInfo CreateViewInfo() {
			return new GuideViewInfo(this);
		}
		protected override AdornerElementPainter CreatePainter() {
			return new GuidePainter();
		}
		protected override AdornerElementDefaultProperties CreateProperties() {
			return new GuideDefaultProperties(null);
		}
		protected override AdornerAppearanceCollection CreateAppearances() {
			return new GuideAppearances();
		}
		protected override AdornerElement CloneCore() {
			var guideClone = new Guide();
			guideClone.Assign(this);
			return guideClone;
		}
		protected override bool TrimByParentCore { get { return true; } }
		protected override bool SelectableCore { get { return true; } }
		internal override bool ActualVisibleCore { get { return base.ActualVisibleCore && managerCore.GuideModeEnabled; } }
	}
}
