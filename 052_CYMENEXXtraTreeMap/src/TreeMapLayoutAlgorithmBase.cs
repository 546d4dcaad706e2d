/*
 * Shared base for treemap layout algorithm settings, sitting between the treemap element model and
 * the layout engine. A subclass supplies a clone factory and an engine algorithm built from its
 * settings. Calculate sorts the incoming items and hands them to that engine algorithm together
 * with the available width and height. Changing a layout setting raises LayoutAlgorithmChanged and
 * then a Layout update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.Utils.Serializing;
using CYMENEX.TreeMap;
using CYMENEX.TreeMap.Native;
using CYMENEX.XtraTreeMap.Native;
namespace CYMENEX.XtraTreeMap
{
    public class LayoutAlgorithmChangedEventArgs : EventArgs
    {
        public LayoutAlgorithmChangedEventArgs()
        {
        }
    }
    public abstract class TreeMapLayoutAlgorithmBase : TreeMapElement, ITreeMapLayoutAlgorithm
    {
        TreeMapLayoutDirection direction;
        protected abstract LayoutAlgorithmBase GetLayoutAlgorithm();
        protected abstract TreeMapElement CreateLayoutAlgorithm();
        public event LayoutAlgorithmChangedEventHandler LayoutAlgorithmChanged;
        [System.ComponentModel.Description("Gets or sets the layout fill direction used by the algorithm.")]
        [XtraSerializableProperty]
        [DefaultValue(TreeMapLayoutDirection.TopLeftToBottomRight)]
        public TreeMapLayoutDirection Direction
        {
            get { return direction; }
            set
            {
                if (direction != value)
                {
                    ApplyPropertyChanging();
                    direction = value;
                    RaiseLayoutAlgorithmChanged();
                }
            }
        }
        /// <summary>
        /// Serializes the runtime class name, for example TreeMapStripedLayoutAlgorithm for a
        /// striped algorithm instance.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NonTestableProperty]
        [XtraSerializableProperty]
        public string TypeNameSerializable { get { return GetType().Name; } }
        protected void RaiseLayoutAlgorithmChanged()
        {
            // Subscribers hear of the change before ProcessChanged requests a Layout update.
            if (LayoutAlgorithmChanged != null)
                LayoutAlgorithmChanged(this, new LayoutAlgorithmChangedEventArgs());
            ProcessChanged(UpdateType.Layout);
        }
        protected override TreeMapElement CreateObjectForClone()
        {
            return CreateLayoutAlgorithm();
        }
        void ITreeMapLayoutAlgorithm.Calculate(IEnumerable<ITreeMapItemLayout> items, double width, double height, int groupLevel)
        {
            Calculate(items, width, height, groupLevel);
        }
        protected virtual void Calculate(IEnumerable<ITreeMapItemLayout> items, double width, double height, int groupLevel)
        {
            // Items are copied into a new list, so sorting leaves the caller's sequence untouched;
            // groupLevel is not used here, but overrides receive it.
            List<ITreeMapItemLayout> sortedItems = new List<ITreeMapItemLayout>(items);
            sortedItems.Sort(new TreeMapLayoutItemComparer());
            GetLayoutAlgorithm().Calculate(sortedItems, width, height);
        }
        public override void Assign(TreeMapElement obj)
        {
            base.Assign(obj);
            TreeMapLayoutAlgorithmBase algorithm = obj as TreeMapLayoutAlgorithmBase;
            // Direction goes through its setter, so copying a different value raises
            // LayoutAlgorithmChanged.
            if (algorithm != null)
                Direction = algorithm.Direction;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            TreeMapLayoutAlgorithmBase algorithm = obj as TreeMapLayoutAlgorithmBase;
            // Equal only for the same runtime type and the same Direction; subclasses add their
            // own settings on top of this check.
            return algorithm != null && algorithm.GetType().Equals(GetType()) && Direction == algorithm.Direction;
        }
    }
}
