/*
 * Adds palette and legend-pattern settings to colorizers whose behavior is a
 * PaletteColorizerBehaviorBase. Both properties, their serialization decisions and copying are
 * forwarded to that behavior. Derived colorizers must supply such a behavior from
 * CreateColorizerBehavior, or every cast here throws.
 */
using System.ComponentModel;
using CYMENEX.Drawing;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraTreeMap.Native;

namespace CYMENEX.XtraTreeMap {
	#region TreeMapPaletteColorizerBase
	public abstract class TreeMapPaletteColorizerBase : TreeMapColorizerBase {
		/// <summary>
		/// Protected so derived palette colorizers can reach the shared palette state without
		/// writing their own cast.
		/// </summary>
		protected PaletteColorizerBehaviorBase PaletteColorizerBehaviorBase {
			get { return (PaletteColorizerBehaviorBase)Behavior; }
		}
		[Description("Gets or sets the palette the colorizer uses to paint items.")]
		[Editor("CYMENEX.XtraTreeMap.Design.ColorizerPaletteTypeEditor,CYMENEX.XtraTreeMap.Design, Culture=neutral", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[XtraSerializableProperty]
		public Palette Palette {
			get { return PaletteColorizerBehaviorBase.Palette; }
			set { PaletteColorizerBehaviorBase.Palette = value; }
		}
		[Description("Gets or sets the format pattern that is applied to a treemap legend item’s text.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), XtraSerializableProperty]
		public string LegendItemPattern {
			get { return PaletteColorizerBehaviorBase.LegendItemPattern; }
			set { PaletteColorizerBehaviorBase.LegendItemPattern = value; }
		}
		void ResetPalette() {
			PaletteColorizerBehaviorBase.ResetPalette();
		}
		bool ShouldSerializePalette() {
			return PaletteColorizerBehaviorBase.ShouldSerializePalette();
		}
		void ResetLegendItemPattern() {
			PaletteColorizerBehaviorBase.ResetPalette();
		}
		bool ShouldSerializeLegendItemPattern() {
			return PaletteColorizerBehaviorBase.ShouldSerializePalette();
		}
		/// <summary>
		/// The Xtra serializer writes Palette and LegendItemPattern together or not at all, based
		/// on a single behavior query; every other property name falls through to the base rule.
		/// </summary>
		protected override bool XtraShouldSerialize(string propertyName) {
			if(propertyName == "Palette" || propertyName == "LegendItemPattern")
				return PaletteColorizerBehaviorBase.XtraShouldSerialize();
			return base.XtraShouldSerialize(propertyName);
		}
		/// <summary>
		/// Whether the colorizer is serialized at all is left to the behavior.
		/// </summary>
		protected internal override bool ShouldSerialize() {
			return PaletteColorizerBehaviorBase.ShouldSerialize();
		}
		/// <summary>
		/// Palette state is copied only when the source is also palette-based; each subclass's
		/// Assign then copies its own settings.
		/// </summary>
		public override void Assign(TreeMapElement obj) {
			base.Assign(obj);
			TreeMapPaletteColorizerBase c = obj as TreeMapPaletteColorizerBase;
			if(c != null)
				PaletteColorizerBehaviorBase.Assign(c.PaletteColorizerBehaviorBase);
		}
	}
	#endregion
}
