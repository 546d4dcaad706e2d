/*
 * Lets layout code choose horizontal or vertical segment geometry once and then call GetBounds
 * uniformly, without branching on orientation. Both orientations are stateless shared singletons,
 * and each override only forwards to the matching BorderLineBox method. The gridIndex argument is
 * the segment's position on the cross axis: a row grid index for horizontal segments and a column
 * grid index for vertical ones.
 */
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	#region BorderLineBoxBoundsAccessor
	public abstract class BorderLineBoxBoundsAccessor {
		static readonly HorizontalBorderLineBoxBoundsAccessor horizontal = new HorizontalBorderLineBoxBoundsAccessor();
		static readonly VerticalBorderLineBoxBoundsAccessor vertical = new VerticalBorderLineBoxBoundsAccessor();
		public static HorizontalBorderLineBoxBoundsAccessor Horizontal { get { return horizontal; } }
		public static VerticalBorderLineBoxBoundsAccessor Vertical { get { return vertical; } }
		/// <summary>
		/// gridIndex is the cross-axis grid position. It may equal the grid's Count to place the
		/// line after the last item.
		/// </summary>
		public abstract Rectangle GetBounds(BorderLineBox box, PageGrid gridColumns, PageGrid gridRows, int gridIndex, Dictionary<CYMENEX.Export.Xl.XlBorderLineStyle, int> lineThicknessTable);
	}
	#endregion
	#region HorizontalBorderLineBoxBoundsAccessor
	public class HorizontalBorderLineBoxBoundsAccessor : BorderLineBoxBoundsAccessor {
		public override Rectangle GetBounds(BorderLineBox box, PageGrid gridColumns, PageGrid gridRows, int gridIndex, Dictionary<CYMENEX.Export.Xl.XlBorderLineStyle, int> lineThicknessTable) {
			return box.GetHorizontalBounds(gridColumns, gridRows, gridIndex, lineThicknessTable);
		}
	}
	#endregion
	#region VerticalBorderLineBoxBoundsAccessor
	public class VerticalBorderLineBoxBoundsAccessor : BorderLineBoxBoundsAccessor {
		public override Rectangle GetBounds(BorderLineBox box, PageGrid gridColumns, PageGrid gridRows, int gridIndex, Dictionary<CYMENEX.Export.Xl.XlBorderLineStyle, int> lineThicknessTable) {
			return box.GetVerticalBounds(gridColumns, gridRows, gridIndex, lineThicknessTable);
		}
	}
	#endregion
}
