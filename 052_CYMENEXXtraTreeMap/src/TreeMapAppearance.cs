using System.ComponentModel;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraTreeMap.Native;

namespace CYMENEX.XtraTreeMap {
    /// <summary>
    /// Contains visual settings applied to the tree map and its elements.
    /// </summary>
    public class TreeMapAppearance : TreeMapElement {
        /// <summary>
        /// The four styles are created once per owner and never replaced; Assign copies values into
        /// them.
        /// </summary>
        readonly TreeMapItemLeafStyle leafStyle;
        readonly TreeMapItemGroupStyle groupStyle;
        readonly TreeMapItemLeafStyle highlightedLeafStyle;
        readonly TreeMapItemLeafStyle selectedLeafStyle;

        /// <summary>
        /// Returns the style that applies to treemap leaves.
        /// </summary>
        /// <value>
        /// A <see cref="TreeMapItemLeafStyle"/> object that specifies the appearance settings for leaves of the treemap.
        /// </value>
        [Description("Returns the style that applies to treemap leaves."), Category("Appearance")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TreeMapItemLeafStyle LeafStyle { get { return leafStyle; } }
        /// <summary>
        ///     Returns the style of treemap groups.
        /// </summary>
        /// <value>
        ///     A <see cref="TreeMapItemGroupStyle"/> object.
        /// </value>
        [Description("Returns the style of treemap groups.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TreeMapItemGroupStyle GroupStyle { get { return groupStyle; } }
        /// <summary>
        /// Returns a style used to specify the appearance of highlighted treemap leaves.
        /// </summary>
        /// <value>
        /// A <see cref="TreeMapItemLeafStyle"/> object.
        /// </value>
        [Description("Returns a style used to specify the appearance of highlighted treemap leaves.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TreeMapItemLeafStyle HighlightedLeafStyle { get { return highlightedLeafStyle; } }
        /// <summary>
        /// Returns the style that applies to selected treemap leaves.
        /// </summary>
        /// <value>A <see cref="TreeMapItemLeafStyle"/> object that specifies the appearance settings for selected leaves of the treemap.</value>
        [Description("Returns the style that applies to selected treemap leaves.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TreeMapItemLeafStyle SelectedLeafStyle { get { return selectedLeafStyle; } }
        /// <summary>
        /// Used only by CreateObjectForClone; the styles are created without an owner and Assign fills them in.
        /// </summary>
        TreeMapAppearance() {
            leafStyle = ElementHelper.CreateTreeMapElement<TreeMapItemLeafStyle>(null);
            groupStyle = ElementHelper.CreateTreeMapElement<TreeMapItemGroupStyle>(null);
            highlightedLeafStyle = ElementHelper.CreateTreeMapElement<TreeMapItemLeafStyle>(null);
            selectedLeafStyle = ElementHelper.CreateTreeMapElement<TreeMapItemLeafStyle>(null);
        }

        internal TreeMapAppearance(HierarchicalElement owner) : base(owner) {
            leafStyle = ElementHelper.CreateTreeMapElement<TreeMapItemLeafStyle>(owner);
            groupStyle = ElementHelper.CreateTreeMapElement<TreeMapItemGroupStyle>(owner);
            highlightedLeafStyle = ElementHelper.CreateTreeMapElement<TreeMapItemLeafStyle>(owner);
            // Highlighted and selected leaves differ from plain leaves by a hatch fill that reads
            // its hatch from the owner when needed; the owner must implement IAppearanceProvider
            // or this cast throws.
            highlightedLeafStyle.FillStyle = new HatchFillStyle((IAppearanceProvider)owner, (provider) => provider.HighlightedItemHatch);
            selectedLeafStyle = ElementHelper.CreateTreeMapElement<TreeMapItemLeafStyle>(owner);
            selectedLeafStyle.FillStyle = new HatchFillStyle((IAppearanceProvider)owner, (provider) => provider.SelectedItemHatch);
        }
        protected override TreeMapElement CreateObjectForClone() {
            return new TreeMapAppearance();
        }
        /// <summary>
        /// The appearance is saved when any of its four styles differs from its defaults.
        /// </summary>
        protected internal override bool ShouldSerialize() {
            return leafStyle.ShouldSerialize() || groupStyle.ShouldSerialize() || highlightedLeafStyle.ShouldSerialize() || selectedLeafStyle.ShouldSerialize() || base.ShouldSerialize();
        }
        public override void Assign(TreeMapElement obj) {
            base.Assign(obj);
            TreeMapAppearance appearance = obj as TreeMapAppearance;
            if(appearance == null)
                return;
            // Copies style by style into the existing instances.
            leafStyle.Assign(appearance.leafStyle);
            groupStyle.Assign(appearance.groupStyle);
            highlightedLeafStyle.Assign(appearance.highlightedLeafStyle);
            selectedLeafStyle.Assign(appearance.selectedLeafStyle);
        }
    }
}
