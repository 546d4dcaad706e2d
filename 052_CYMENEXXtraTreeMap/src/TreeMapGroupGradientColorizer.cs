/*
 * Mixes each item's group color from the palette with a single gradient color, keeping the group
 * color's portion between Min and Max. All settings live in a GroupGradientColorizerBehavior made
 * by the factory override. Legend items come from the palette colorizer's shared static builder.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using CYMENEX.XtraTreeMap.Native;
using CYMENEX.Utils.Serializing;
using CYMENEX.TreeMap;

namespace CYMENEX.XtraTreeMap {
	public class TreeMapGroupGradientColorizer : TreeMapPaletteColorizerBase {
		/// <summary>
		/// Default for Max. The same constant feeds both the DefaultValue attribute and the
		/// behavior's constructor, so the designer's default matches the initial value.
		/// </summary>
		const double defaultMax = 0.9;
		GroupGradientColorizerBehavior GroupGradientColorizerBehavior {
			get { return (GroupGradientColorizerBehavior)Behavior; }
		}
		/// <summary>
		/// Unlike Max, Min's default of 0.5 appears only in the attribute and is not passed to the
		/// behavior here.
		/// </summary>
		[Description("Gets or sets the value indicating the minimum portion of the group color in the color mixed for a tree map item.")]
		[XtraSerializableProperty, DefaultValue(0.5)]
		public double Min {
			get { return GroupGradientColorizerBehavior.Min; }
			set { GroupGradientColorizerBehavior.Min = value; }
		}
		[Description("Gets or sets the value indicating the maximum portion of the group color in the color mixed for a tree map item.")]
		[XtraSerializableProperty, DefaultValue(defaultMax)]
		public double Max {
			get { return GroupGradientColorizerBehavior.Max; }
			set { GroupGradientColorizerBehavior.Max = value; }
		}
		[Description("Gets or sets the color mixed with the group color for a tree map item.")]
		[XtraSerializableProperty]
		public Color GradientColor {
			get { return GroupGradientColorizerBehavior.GradientColor; }
			set { GroupGradientColorizerBehavior.GradientColor = value; }
		}
		public TreeMapGroupGradientColorizer() : base() { }
		/// <summary>
		/// The component model finds these private methods by name to decide persistence and reset
		/// for GradientColor.
		/// </summary>
		bool ShouldSerializeGradientColor() {
			return GroupGradientColorizerBehavior.ShouldSerializeGradientColor();
		}
		void ResetGradientColor() {
			GroupGradientColorizerBehavior.ResetGradientColor();
		}
		protected override ColorizerBehavior CreateColorizerBehavior() {
			return new GroupGradientColorizerBehavior(this, defaultMax);
		}
		protected override TreeMapElement CreateColorizer() {
			return new TreeMapGroupGradientColorizer();
		}
		/// <summary>
		/// Reuses the palette colorizer's legend builder with varyColorInGroup false, and
		/// GradientColor is passed on to each legend item's brush source.
		/// </summary>
		protected override List<ILegendItem> CreateLegendItems(IEnumerable<ILegendSourceItem> sourceItems) {
			return TreeMapPaletteColorizer.CreatePaletteColorizerLegendItems(GroupGradientColorizerBehavior, false, sourceItems, GradientColor);
		}
		/// <summary>
		/// Min, Max and GradientColor are copied through the behavior only from another
		/// TreeMapGroupGradientColorizer; the palette settings are copied by the base Assign.
		/// </summary>
		public override void Assign(TreeMapElement obj) {
			base.Assign(obj);
			TreeMapGroupGradientColorizer c = obj as TreeMapGroupGradientColorizer;
			if(c != null)
				GroupGradientColorizerBehavior.Assign(c.GroupGradientColorizerBehavior);
		}
	}
}
