/*
 * Abstract strategy that lets border layout work along either axis: a subclass supplies the near
 * and far border side accessors, a cell's model index in the primary direction, whether that
 * cell's container is visible, and the primary and secondary page grids with their offset for one
 * direction. Two shared instances are created once and returned by the Horizontal and Vertical
 * properties.
 */
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	#region BorderDirectionBase (abstract class)
	public abstract class BorderDirectionBase {
		static readonly BorderDirectionBase horizontal = new HorizontalBorderDirection();
		static readonly BorderDirectionBase vertical = new VerticalBorderDirection();
		public abstract BorderSideAccessor NearPrimaryBorderAccessor { get; }
		public abstract BorderSideAccessor FarPrimaryBorderAccessor { get; }
		public abstract BorderSideAccessor NearSecondaryBorderAccessor { get; }
		public abstract BorderSideAccessor FarSecondaryBorderAccessor { get; }
		public abstract int GetPrimaryDirectionModelIndex(ICell cell);
		public abstract bool IsPrimaryContainerVisible(ICell cell);
		public abstract PageGrid GetPrimaryGrid(Page page);
		public abstract PageGrid GetSecondaryGrid(Page page);
		public abstract int GetGridOffset(Page page);
		public static BorderDirectionBase Horizontal { get { return horizontal; } }
		public static BorderDirectionBase Vertical { get { return vertical; } }
	}
	#endregion
}
