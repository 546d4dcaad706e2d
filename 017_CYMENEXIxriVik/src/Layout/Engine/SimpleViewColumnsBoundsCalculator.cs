/*
 * Column bounds for a simple view. Both population methods append the whole given bounds as one
 * rectangle and ignore column info, column count, spacing and direction, so each call adds exactly
 * one column.
 */
using CYMENEX.Data.Utils;
using CYMENEX.Office;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Model;
using System.Collections.Generic;
using System.Drawing;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class SimpleViewColumnsBoundsCalculator : ColumnsBoundsCalculator {
		public SimpleViewColumnsBoundsCalculator(DocumentModelUnitToLayoutUnitConverter unitConverter)
			: base(unitConverter) {
		}
		protected internal override void PopulateColumnsBounds(List<Rectangle> result, Rectangle bounds, ColumnInfoCollection columnInfoCollection, IDirection direction) {
			// The rectangle is appended rather than replacing the list, so any entries already in
			// result stay in front of it.
			result.Add(bounds);
		}
		protected internal override void PopulateEqualWidthColumnsBounds(List<Rectangle> result, Rectangle bounds, int columnCount, int spaceBetweenColumns, IDirection direction) {
			result.Add(bounds);
		}
	}
}
