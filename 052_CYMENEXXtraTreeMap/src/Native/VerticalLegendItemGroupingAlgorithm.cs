/*
 * The vertical variant of legend item grouping: items are measured by their height, spaced by the
 * legend's vertical indent and padded by the vertical part of the padding.
 */
using System.Collections.Generic;
using System.Drawing;

namespace CYMENEX.XtraTreeMap.Native {
	public class VerticalLegendItemGroupingAlgorithm : LegendItemGroupingAlgorithm {
		protected override int Indent { get { return Legend.VerticalIndent; } }
		public VerticalLegendItemGroupingAlgorithm(LegendBase legend, List<LegendItemViewData> itemData, Size maxSize) 
			: base(legend, itemData, maxSize) { }
		protected override int GetPadding() {
			return Padding.Vertical;
		}
		protected override int GetCharacteristicLength(Size size) {
			return size.Height;
		}
	}
}
