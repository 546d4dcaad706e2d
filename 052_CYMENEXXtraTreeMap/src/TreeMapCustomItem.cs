/*
 * Extends TreeMapItem with its own leaf and group styles, each created on first access. The style
 * that applies depends on whether the item currently has children. When styles are applied, the
 * item's chosen style becomes the third argument to the merge. Style changes are passed on to the
 * owner when the owner also owns styles.
 */
using System.ComponentModel;
using CYMENEX.XtraTreeMap.Native;
using CYMENEX.Utils.Serializing;
namespace CYMENEX.XtraTreeMap {
    public class TreeMapCustomItem : TreeMapItem, IStyleProvider, ITreeMapStyleOwner
    {
        readonly TreeMapCustomItemStyleMerger treeMapCustomItemStyleMerger = new TreeMapCustomItemStyleMerger();
        TreeMapItemLeafStyle leafStyle;
        TreeMapItemGroupStyle groupStyle;
        /// <summary>
        /// Picks GroupStyle when the item has children and LeafStyle otherwise; returning a group
        /// style here relies on TreeMapItemGroupStyle being a TreeMapItemLeafStyle.
        /// </summary>
        TreeMapItemLeafStyle ActualStyle { get { return IsGroup ? GroupStyle : LeafStyle;  } }
        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Description("Returns the style that will be applied to the item if it is a leaf.")]
        public TreeMapItemLeafStyle LeafStyle
        {
            get
            {
                // Created on first read, which means even a plain get allocates a style.
                if(leafStyle == null)
                    leafStyle = ElementHelper.CreateTreeMapElement<TreeMapItemLeafStyle>(this);
                return leafStyle;
            }
        }
        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Description("Returns the style that will be applied to the item if it is a group.")]
        public TreeMapItemGroupStyle GroupStyle
        {
            get
            {
                if(groupStyle == null)
                    groupStyle = ElementHelper.CreateTreeMapElement<TreeMapItemGroupStyle>(this);
                return groupStyle;
            }
        }
        TreeMapItemLeafStyle IStyleProvider.LeafStyle { get { return LeafStyle; } }
        TreeMapItemGroupStyle IStyleProvider.GroupStyle { get { return GroupStyle; } }
        /// <summary>
        /// Forwards the notification to the owner only when the owner implements
        /// ITreeMapStyleOwner; otherwise it is dropped.
        /// </summary>
        void ITreeMapStyleOwner.OnStyleChanged() {
            ITreeMapStyleOwner owner = Owner as ITreeMapStyleOwner;
            if(owner != null)
                owner.OnStyleChanged();
        }
        protected internal override void ApplyStyle(TreeMapItemLeafStyle destination, TreeMapItemLeafStyle source) {
            // Reading ActualStyle creates the leaf or group style if it has not been created yet.
            treeMapCustomItemStyleMerger.Merge(destination, source, ActualStyle);
        }
    }
}
