/*
 * A shape list whose range query keeps a shape only when the range contains the shape's start
 * position, so a shape that starts before the range but extends into it is left out.
 */
using System;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeReadOnlyShapeCollection
	public class NativeReadOnlyShapeCollection : NativeReadOnlyCollection<Shape, NativeReadOnlyShapeCollection, ReadOnlyShapeCollection>, ReadOnlyShapeCollection {
		protected override NativeReadOnlyShapeCollection CreateCollection() {
			return new NativeReadOnlyShapeCollection();
		}
		protected override bool Contains(DocumentRange range, Shape item) {
			DocumentPosition start = item.Range.Start;
			return range.Contains(start);
		}
	}
	#endregion
} // namespace CYMENEX.IxriVik.API.Native.Implementation
