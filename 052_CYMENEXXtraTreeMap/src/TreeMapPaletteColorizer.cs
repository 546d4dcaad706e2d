/*
 * Colors items from a palette, either one color per group or with colors varying within a group;
 * ColorizeGroups is mapped onto the behavior's VaryColorInGroup flag. It also hosts the static
 * legend builder that the group-gradient colorizer reuses.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.TreeMap;
using CYMENEX.XtraTreeMap.Native;
using CYMENEX.Utils.Serializing;
using System.Drawing;
using CYMENEX.Drawing;

namespace CYMENEX.XtraTreeMap {
	public class TreeMapPaletteColorizer : TreeMapPaletteColorizerBase {
		/// <summary>
		/// Delegates to the behavior's CreateLegendItems and passes a lambda that wraps each legend
		/// item in a brush source built with gradientColor. This class passes Color.Empty, and the
		/// group-gradient colorizer passes its GradientColor.
		/// </summary>
		internal static List<ILegendItem> CreatePaletteColorizerLegendItems(
			ColorizerBehavior colorizerBehavior, bool varyColorInGroup, IEnumerable<ILegendSourceItem> sourceItems, Color gradientColor) {
			return colorizerBehavior.CreateLegendItems(sourceItems, varyColorInGroup,
				item => WinLegendItemCreator.CreateLegendItemBrushSource(item, gradientColor));
		}
		PaletteColorizerBehavior PaletteColorizerBehavior {
			get { return (PaletteColorizerBehavior)Behavior; }
		}
		[Description("Gets or sets a value indicating whether or not tree map items should be colorized by groups.")]
		[XtraSerializableProperty]
		public bool ColorizeGroups {
			// ColorizeGroups is the inverse of the behavior's VaryColorInGroup flag.
			get { return !PaletteColorizerBehavior.VaryColorInGroup; }
			set { PaletteColorizerBehavior.VaryColorInGroup = !value; }
		}
		/// <summary>
		/// Persistence and reset of ColorizeGroups go to the behavior's VaryColorInGroup members,
		/// because both properties share one stored value.
		/// </summary>
		bool ShouldSerializeColorizeGroups() {
			return PaletteColorizerBehavior.ShouldSerializeVaryColorInGroup();
		}
		void ResetColorizeGroups() {
			PaletteColorizerBehavior.ResetVaryColorInGroup();
		}
		public TreeMapPaletteColorizer() : base() { }
		/// <summary>
		/// Whether to serialize is decided by the PaletteColorizerBehavior reached through this
		/// class's own cast.
		/// </summary>
		protected internal override bool ShouldSerialize() {
			return PaletteColorizerBehavior.ShouldSerialize();
		}
		protected override ColorizerBehavior CreateColorizerBehavior() {
			// The behavior starts with VaryColorInGroup true, so ColorizeGroups starts false.
			return new PaletteColorizerBehavior(this, true);
		}
		protected override TreeMapElement CreateColorizer() {
			return new TreeMapPaletteColorizer();
		}
		/// <summary>
		/// Passing !ColorizeGroups hands the builder the VaryColorInGroup value; for example, with
		/// ColorizeGroups true the builder gets false.
		/// </summary>
		protected override List<ILegendItem> CreateLegendItems(IEnumerable<ILegendSourceItem> sourceItems) {
			return CreatePaletteColorizerLegendItems(PaletteColorizerBehavior, 
				!ColorizeGroups, sourceItems, Color.Empty);
		}
		public override void Assign(TreeMapElement obj) {
			base.Assign(obj);
			TreeMapPaletteColorizer c = obj as TreeMapPaletteColorizer;
			if(c != null)
				PaletteColorizerBehavior.Assign(c.PaletteColorizerBehavior);
		}
	}
}
