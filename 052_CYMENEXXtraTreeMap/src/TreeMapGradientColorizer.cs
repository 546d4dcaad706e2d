/*
 * Colors TreeMap items along a gradient between a start and an end color. The class creates a
 * GradientColorizerBehavior through the base factory and forwards both color properties, copying,
 * and the serialization and reset checks to it.
 */
using System.ComponentModel;
using System.Drawing;
using CYMENEX.XtraTreeMap.Native;
using CYMENEX.Utils.Serializing;

namespace CYMENEX.XtraTreeMap {
	public class TreeMapGradientColorizer : TreeMapColorizerBase {
		/// <summary>
		/// The cast relies on CreateColorizerBehavior returning a GradientColorizerBehavior. A
		/// subclass that overrides the factory with another behavior type would make every property
		/// here throw.
		/// </summary>
		GradientColorizerBehavior GradientColorizerBehavior {
			get { return (GradientColorizerBehavior)Behavior; }
		}
		[Description("Gets or sets the start color of the gradient used to color tree map items.")]
		[XtraSerializableProperty]
		public Color StartColor {
			get { return GradientColorizerBehavior.StartColor; }
			set { GradientColorizerBehavior.StartColor = value; }
		} 
		[Description("Gets or sets the end color of the gradient used to color tree map items.")]
		[XtraSerializableProperty]
		public Color EndColor {
			get { return GradientColorizerBehavior.EndColor; }
			set { GradientColorizerBehavior.EndColor = value; }
		}
		public TreeMapGradientColorizer() : base() { }
		protected override ColorizerBehavior CreateColorizerBehavior() {
			return new GradientColorizerBehavior(this);
		}
		protected override TreeMapElement CreateColorizer() {
			return new TreeMapGradientColorizer();
		}
		/// <summary>
		/// Color settings are copied only from another TreeMapGradientColorizer.
		/// </summary>
		public override void Assign(TreeMapElement obj) {
			base.Assign(obj);
			TreeMapGradientColorizer colorizer = obj as TreeMapGradientColorizer;
			if(colorizer != null)
				GradientColorizerBehavior.Assign(colorizer.GradientColorizerBehavior);
		}
		/// <summary>
		/// The component model finds private ShouldSerializeX and ResetX methods by name, which
		/// lets designers decide persistence and resetting for each color separately.
		/// </summary>
		bool ShouldSerializeStartColor() {
			return GradientColorizerBehavior.ShouldSerializeStartColor();
		}
		bool ShouldSerializeEndColor() {
			return GradientColorizerBehavior.ShouldSerializeEndColor();
		}
		void ResetStartColor() {
			GradientColorizerBehavior.ResetStartColor();
		}
		void ResetEndColor() {
			GradientColorizerBehavior.ResetEndColor();
		}
	}
}
