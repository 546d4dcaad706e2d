/*
 * Defines plain data holders for layout: inputs that place an item in a grid cell or give it a
 * linear weight or fixed pixel size, and outputs that give each item's computed rectangles and the
 * separators between neighbouring items. A size of -1 marks an extent that is not fixed. Grid
 * results also carry one Limits entry per row and per column, and the array lengths serve as the
 * row and column counts.
 */
namespace CYMENEX.Charts.Native {
    using CYMENEX.Utils;
    using System;
    using System.Collections.Generic;

    public class LayoutItem
    {
        /// <summary>
        /// Unlike index, this can be replaced after construction through the Bounds setter.
        /// </summary>
        private CYMENEX.Utils.DXRectangle bounds;
        private readonly int index;

        public int Index =>
            this.index;

        public CYMENEX.Utils.DXRectangle Bounds
        {
            get => 
                this.bounds;
            set => 
                this.bounds = value;
        }

        public LayoutItem(int index, CYMENEX.Utils.DXRectangle bounds)
        {
            this.index = index;
            this.bounds = bounds;
        }
    }

    public class GridLayoutItem : LayoutItem
    {
        private readonly bool isFixedHorizontal;
        private readonly bool isFixedVertical;

        public bool FixedHorizontal =>
            this.isFixedHorizontal;

        public bool FixedVertical =>
            this.isFixedVertical;

        /// <summary>
        /// Reports -1 when the width is not fixed; otherwise the current Bounds width, so a fixed
        /// item 120 pixels wide gives 120.
        /// </summary>
        public int HorizontalSizeInPixels =>
            this.isFixedHorizontal ? base.Bounds.Width : -1;

        public int VerticalSizeInPixels =>
            this.isFixedVertical ? base.Bounds.Height : -1;

        /// <summary>
        /// The vertical flag comes before the horizontal one; both default to fixed.
        /// </summary>
        public GridLayoutItem(int index, CYMENEX.Utils.DXRectangle bounds, bool isFixedVertical = true, bool isFixedHorizontal = true) : base(index, bounds)
        {
            this.isFixedHorizontal = isFixedHorizontal;
            this.isFixedVertical = isFixedVertical;
        }
    }

    /// <summary>
    /// Names the cell an item starts in and how many rows and columns it covers; VisibleInLayout
    /// defaults to true.
    /// </summary>
    public class GridLayoutInfo : IGridLayoutItem
    {
        private readonly int gridRow;
        private readonly int gridColumn;
        private readonly int rowSpan;
        private readonly int columnSpan;
        private readonly bool visible;

        public int Row =>
            this.gridRow;

        public int Column =>
            this.gridColumn;

        public int RowSpan =>
            this.rowSpan;

        public int ColumnSpan =>
            this.columnSpan;

        public bool VisibleInLayout =>
            this.visible;

        public GridLayoutInfo(int gridRow, int gridColumn, int rowSpan, int columnSpan, bool visible = true)
        {
            this.gridRow = gridRow;
            this.gridColumn = gridColumn;
            this.rowSpan = rowSpan;
            this.columnSpan = columnSpan;
            this.visible = visible;
        }
    }

    public class LinearLayoutInfo : ILinearLayoutItem
    {
        private readonly LayoutItem owner;
        private readonly double weight;
        private readonly bool canBeResized;
        private int size;

        /// <summary>
        /// With no definition the result has weight 1 and size -1. A fixed definition keeps its
        /// pixel size with weight 1, e.g. Fixed with 80 pixels gives (1.0, 80); a non-fixed one
        /// keeps its weight with size -1. canBeResized is always true here.
        /// </summary>
        public static LinearLayoutInfo Create(ILinearLayoutItem definition, LayoutItem owner = null) => 
            (definition == null) ? new LinearLayoutInfo(1.0, -1, true, owner) : new LinearLayoutInfo(definition.Fixed ? 1.0 : definition.Weight, definition.Fixed ? definition.SizeInPixels : -1, true, owner);

        /// <summary>
        /// Only fixed-size items report resizable; a proportional item returns false even when
        /// built with canBeResized true.
        /// </summary>
        public bool CanBeResized =>
            this.FixedSize && this.canBeResized;

        /// <summary>
        /// Any non-negative size, including 0, counts as fixed.
        /// </summary>
        public bool FixedSize =>
            this.size >= 0;

        public double Weight =>
            this.weight;

        /// <summary>
        /// Because FixedSize reads this field, setting a negative value makes the item proportional
        /// and a non-negative one makes it fixed.
        /// </summary>
        public int SizeInPixels
        {
            get => 
                this.size;
            set => 
                this.size = value;
        }

        public LinearLayoutInfo(double weight, int size, bool canBeResized = true, LayoutItem owner = null)
        {
            this.owner = owner;
            this.weight = weight;
            this.size = size;
            this.canBeResized = canBeResized;
        }

        /// <summary>
        /// These explicit members expose the same values, so a LinearLayoutInfo can itself be
        /// passed to Create as a definition.
        /// </summary>
        bool ILinearLayoutItem.Fixed =>
            this.FixedSize;

        double ILinearLayoutItem.Weight =>
            this.Weight;

        int ILinearLayoutItem.SizeInPixels =>
            this.SizeInPixels;
    }

    public class LayoutInfo
    {
        public readonly CYMENEX.Utils.DXRectangle OuterBounds;
        public readonly CYMENEX.Utils.DXRectangle OuterBoundsWithItemsDistance;
        public readonly CYMENEX.Utils.DXRectangle MappingBounds;
        public readonly int LinearSizeInPixels;

        public LayoutInfo(CYMENEX.Utils.DXRectangle outerBounds, CYMENEX.Utils.DXRectangle outerBoundsWithItemsDistance, CYMENEX.Utils.DXRectangle mappingBounds, int linearSizeInPixels)
        {
            this.OuterBounds = outerBounds;
            this.OuterBoundsWithItemsDistance = outerBoundsWithItemsDistance;
            this.MappingBounds = mappingBounds;
            this.LinearSizeInPixels = linearSizeInPixels;
        }
    }

    /// <summary>
    /// Both lists are kept as passed, so later changes to them show through this object.
    /// </summary>
    public class LayoutInfoList
    {
        public readonly List<LayoutInfo> List;
        public readonly List<SeparatorInfo> Separators;

        public LayoutInfoList(List<LayoutInfo> list, List<SeparatorInfo> separators)
        {
            this.List = list;
            this.Separators = separators;
        }
    }

    public class GridLayoutInfoList : LayoutInfoList
    {
        public readonly Limits[] RowsSizes;
        public readonly Limits[] ColumnsSizes;

        /// <summary>
        /// Both counts read array lengths, so the arrays must not be null.
        /// </summary>
        public int RowsCount =>
            this.RowsSizes.Length;

        public int ColumnsCount =>
            this.ColumnsSizes.Length;

        public GridLayoutInfoList(List<LayoutInfo> layoutInfos, Limits[] rowsSizes, Limits[] columnsSizes, List<SeparatorInfo> separators) : base(layoutInfos, separators)
        {
            this.RowsSizes = rowsSizes;
            this.ColumnsSizes = columnsSizes;
        }
    }

    /// <summary>
    /// Row and Column stay 0 until SetRowColumn is called; apart from them only Bounds can change
    /// after construction, and only within the assembly.
    /// </summary>
    public class SeparatorInfo
    {
        public SeparatorInfo(CYMENEX.Utils.DXRectangle bounds, int item1Index, int item2Index, bool isVerticalRelation)
        {
            this.Bounds = bounds;
            this.Item1Index = item1Index;
            this.Item2Index = item2Index;
            this.IsVerticalRelation = isVerticalRelation;
        }

        internal void SetRowColumn(int row, int column)
        {
            this.Row = row;
            this.Column = column;
        }

        public DXRectangle Bounds { get; internal set; }

        public bool IsVerticalRelation { get; private set; }

        public int Row { get; private set; }

        public int Column { get; private set; }

        public int Item1Index { get; private set; }

        public int Item2Index { get; private set; }
    }
}
