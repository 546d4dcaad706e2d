/*
 * Abstracts the two grid orientations so layout code can work in terms of a primary axis and a
 * secondary, cross axis. In the vertical helper the primary axis is rows (top, bottom, height) and
 * the secondary axis is columns; the horizontal helper swaps them. CreateInstance picks a helper
 * from a direction, and GetVerticalValue and GetHorizontalValue turn a (primary, secondary) pair
 * back into a row and a column.
 */
namespace CYMENEX.Charts.Native
{
    using System.Collections.Generic;
    using CYMENEX.Utils;

    /// <summary>
    /// Most members read an item or rectangle along the primary axis; GetLeft and GetRight read the
    /// cross axis.
    /// </summary>
    public abstract class LayoutCalculatorHelper
    {
        public abstract int GetStartValue(DXRectangle bounds);
        public abstract int GetEndValue(DXRectangle bounds);
        public abstract int GetLength(DXRectangle bounds);
        public abstract int GetLeft(DXRectangle bounds);
        public abstract int GetRight(DXRectangle bounds);
        /// <summary>
        /// Returns a rectangle whose primary-axis start and length are replaced while its
        /// cross-axis position and size are kept.
        /// </summary>
        public abstract DXRectangle CreateNewBounds(DXRectangle oldBounds, int start, int length);
        public abstract int GetFixedSize(GridLayoutItem item);
        public abstract bool IsFixed(GridLayoutItem item);
        public abstract IList<ILinearLayoutItem> GetPrimaryDefinitionCollection(IGridLayoutOptions options);
        /// <summary>
        /// Overload for callers that hold the definition lists directly instead of options; it only
        /// selects one of the two lists.
        /// </summary>
        public abstract IList<ILinearLayoutItem> GetPrimaryDefinitionCollection(IList<ILinearLayoutItem> rowDefinitions, IList<ILinearLayoutItem> columnDefinitions);
        public abstract IList<ILinearLayoutItem> GetSecondaryDefinitionCollection(IGridLayoutOptions options);
        public abstract int GetPrimaryGridIndex(IGridLayoutItem options);
        public abstract int GetSecondaryGridIndex(IGridLayoutItem options);
        public abstract int GetPrimaryGridSpan(IGridLayoutItem options);
        public abstract int GetSecondaryGridSpan(IGridLayoutItem options);
        /// <summary>
        /// Map a (primary, secondary) pair to a row and a column. The vertical helper passes the
        /// values through and the horizontal one swaps them, so (2, 5) becomes row 5, column 2.
        /// </summary>
        public abstract int GetVerticalValue(int primaryValue, int secondaryValue);
        public abstract int GetHorizontalValue(int primaryValue, int secondaryValue);
        
        /// <summary>
        /// Any direction other than the two handled values yields null.
        /// </summary>
        public static LayoutCalculatorHelper CreateInstance(LayoutDirectionNative direction)
        {
            switch (direction) 
            { 
                case LayoutDirectionNative.Vertical:
                    return new VerticalLayoutCalculatorHelper();
                case LayoutDirectionNative.Horizontal:
                    return new HorizontalLayoutCalculatorHelper();
            }
            return null;
        }
    }

    public class VerticalLayoutCalculatorHelper : LayoutCalculatorHelper
    {
        public override int GetStartValue(DXRectangle bounds) => bounds.Top;
        public override int GetEndValue(DXRectangle bounds) => bounds.Bottom;
        public override int GetLength(DXRectangle bounds) => bounds.Height;
        public override int GetLeft(DXRectangle bounds) => bounds.Left;
        public override int GetRight(DXRectangle bounds) => bounds.Right;
        /// <summary>
        /// Keeps the horizontal extent and sets the vertical start and height.
        /// </summary>
        public override DXRectangle CreateNewBounds(DXRectangle oldBounds, int start, int length) => new DXRectangle(oldBounds.Left, start, oldBounds.Width, length);
        public override int GetFixedSize(GridLayoutItem item) => item.VerticalSizeInPixels;
        public override bool IsFixed(GridLayoutItem item) => item.FixedVertical;
        public override IList<ILinearLayoutItem> GetPrimaryDefinitionCollection(IGridLayoutOptions options) => options.RowDefinitions;
        public override IList<ILinearLayoutItem> GetPrimaryDefinitionCollection(IList<ILinearLayoutItem> rowDefinitions, IList<ILinearLayoutItem> columnDefinitions) => rowDefinitions;
        public override IList<ILinearLayoutItem> GetSecondaryDefinitionCollection(IGridLayoutOptions options) => options.ColumnDefinitions;
        public override int GetPrimaryGridIndex(IGridLayoutItem options) => options.Row;
        public override int GetSecondaryGridIndex(IGridLayoutItem options) => options.Column;
        public override int GetPrimaryGridSpan(IGridLayoutItem options) => options.RowSpan;
        public override int GetSecondaryGridSpan(IGridLayoutItem options) => options.ColumnSpan;
        public override int GetVerticalValue(int primaryValue, int secondaryValue) => primaryValue;
        public override int GetHorizontalValue(int primaryValue, int secondaryValue) => secondaryValue;
    }

    public class HorizontalLayoutCalculatorHelper : LayoutCalculatorHelper
    {
        public override int GetStartValue(DXRectangle bounds) => bounds.Left;
        public override int GetEndValue(DXRectangle bounds) => bounds.Right;
        public override int GetLength(DXRectangle bounds) => bounds.Width;
        /// <summary>
        /// The cross axis of the horizontal direction is vertical, so left and right read Top and
        /// Bottom here.
        /// </summary>
        public override int GetLeft(DXRectangle bounds) => bounds.Top;
        public override int GetRight(DXRectangle bounds) => bounds.Bottom;
        /// <summary>
        /// Keeps the vertical extent and sets the horizontal start and width.
        /// </summary>
        public override DXRectangle CreateNewBounds(DXRectangle oldBounds, int start, int length) => new DXRectangle(start, oldBounds.Top, length, oldBounds.Height);
        public override int GetFixedSize(GridLayoutItem item) => item.HorizontalSizeInPixels;
        public override bool IsFixed(GridLayoutItem item) => item.FixedHorizontal;
        public override IList<ILinearLayoutItem> GetPrimaryDefinitionCollection(IGridLayoutOptions options) => options.ColumnDefinitions;
        public override IList<ILinearLayoutItem> GetPrimaryDefinitionCollection(IList<ILinearLayoutItem> rowDefinitions, IList<ILinearLayoutItem> columnDefinitions) => columnDefinitions;
        public override IList<ILinearLayoutItem> GetSecondaryDefinitionCollection(IGridLayoutOptions options) => options.RowDefinitions;
        public override int GetPrimaryGridIndex(IGridLayoutItem options) => options.Column;
        public override int GetSecondaryGridIndex(IGridLayoutItem options) => options.Row;
        public override int GetPrimaryGridSpan(IGridLayoutItem options) => options.ColumnSpan;
        public override int GetSecondaryGridSpan(IGridLayoutItem options) => options.RowSpan;
        public override int GetVerticalValue(int primaryValue, int secondaryValue) => secondaryValue;
        public override int GetHorizontalValue(int primaryValue, int secondaryValue) => primaryValue;
    }
}
