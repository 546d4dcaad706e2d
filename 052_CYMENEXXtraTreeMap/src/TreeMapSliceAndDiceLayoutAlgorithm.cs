/*
 * Configures the slice-and-dice layout, which can switch direction between nested group levels.
 * Calculate first picks the mode for the level and stores it in actualLayoutMode, and only then
 * builds the SliceAndDiceAlgorithm that reads it. The level 0 call fills a two-entry table, and
 * deeper levels alternate between those entries, so level 0 must be laid out on this instance
 * before any deeper level.
 */
namespace CYMENEX.XtraTreeMap
{
    public class TreeMapSliceAndDiceLayoutAlgorithm : TreeMapLayoutAlgorithmBase
    {
        /// <summary>
        /// Maps level parity (0 or 1) to a concrete mode; filled by CalculateMode.
        /// </summary>
        readonly System.Collections.Generic.Dictionary<int, TreeMapSliceAndDiceLayoutMode> groupLevelsDirections = new System.Collections.Generic.Dictionary<int, TreeMapSliceAndDiceLayoutMode>();
        TreeMapSliceAndDiceLayoutMode layoutMode;
        TreeMapSliceAndDiceLayoutMode actualLayoutMode;
        [System.ComponentModel.Description("Gets or sets the layout mode used to arrange items using this algorithm.")]
        [CYMENEX.Utils.Serializing.XtraSerializableProperty]
        [System.ComponentModel.DefaultValue(TreeMapSliceAndDiceLayoutMode.Auto)]
        public TreeMapSliceAndDiceLayoutMode LayoutMode
        {
            get { return layoutMode; }
            set
            {
                if (layoutMode != value)
                {
                    ApplyPropertyChanging();
                    layoutMode = value;
                    RaiseLayoutAlgorithmChanged();
                }
            }
        }
        TreeMapSliceAndDiceLayoutMode GetActualLayoutMode(double width, double height, int groupLevel)
        {
            // Level 0 refreshes the table and returns LayoutMode as set; other levels read the
            // entry for their parity, so level 1 reads key 1 and level 2 reads key 0.
            if (groupLevel == 0)
            {
                CalculateMode(width, height);
                return layoutMode;
            }
            return groupLevelsDirections[groupLevel % 2];
        }
        void CalculateMode(double width, double height)
        {
            // Auto picks Vertical when the area is wider than tall and Horizontal otherwise,
            // including a square area. For example, 800 by 600 gives Vertical at even levels and
            // Horizontal at odd ones.
            if (layoutMode == TreeMapSliceAndDiceLayoutMode.Auto)
                groupLevelsDirections[0] = width > height ? TreeMapSliceAndDiceLayoutMode.Vertical : TreeMapSliceAndDiceLayoutMode.Horizontal;
            else
                groupLevelsDirections[0] = layoutMode;
            // Entry 1 is always the opposite of entry 0.
            groupLevelsDirections[1] = groupLevelsDirections[0] == TreeMapSliceAndDiceLayoutMode.Horizontal ? TreeMapSliceAndDiceLayoutMode.Vertical : TreeMapSliceAndDiceLayoutMode.Horizontal;
        }
        protected override TreeMapElement CreateLayoutAlgorithm()
        {
            return new TreeMapSliceAndDiceLayoutAlgorithm();
        }
        protected override CYMENEX.TreeMap.Native.LayoutAlgorithmBase GetLayoutAlgorithm()
        {
            return new CYMENEX.TreeMap.Native.SliceAndDiceAlgorithm(Direction, actualLayoutMode);
        }
        protected override void Calculate(System.Collections.Generic.IEnumerable<CYMENEX.TreeMap.ITreeMapItemLayout> items, double width, double height, int groupLevel)
        {
            System.Collections.Generic.List<CYMENEX.TreeMap.ITreeMapItemLayout> sortedItems = new System.Collections.Generic.List<CYMENEX.TreeMap.ITreeMapItemLayout>(items);
            sortedItems.Sort(new CYMENEX.TreeMap.Native.TreeMapLayoutItemComparer());
            // Must be assigned before GetLayoutAlgorithm, which passes actualLayoutMode to the
            // engine.
            actualLayoutMode = GetActualLayoutMode(width, height, groupLevel);
            GetLayoutAlgorithm().Calculate(sortedItems, width, height);
        }
        public override void Assign(TreeMapElement obj)
        {
            base.Assign(obj);
            TreeMapSliceAndDiceLayoutAlgorithm algorithm = obj as TreeMapSliceAndDiceLayoutAlgorithm;
            if (algorithm != null)
                LayoutMode = algorithm.LayoutMode;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            TreeMapSliceAndDiceLayoutAlgorithm algorithm = obj as TreeMapSliceAndDiceLayoutAlgorithm;
            // Also requires base equality, meaning the same type and Direction.
            return algorithm != null && algorithm.LayoutMode == LayoutMode && base.Equals(algorithm);
        }
    }
}
