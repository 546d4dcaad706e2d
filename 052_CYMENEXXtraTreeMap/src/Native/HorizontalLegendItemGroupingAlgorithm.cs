/*
 * The horizontal variant of legend item grouping: items are measured by their width, spaced by the
 * legend's horizontal indent and padded by the horizontal part of the padding.
 */
using System.Collections.Generic;
using System.Drawing;

namespace CYMENEX.XtraTreeMap.Native {
	public class HorizontalLegendItemGroupingAlgorithm : LegendItemGroupingAlgorithm {
		protected override int Indent {get { return Legend.HorizontalIndent;} }
		public HorizontalLegendItemGroupingAlgorithm(LegendBase legend, List<LegendItemViewData> itemData, Size maxSize) 
			: base(legend, itemData, maxSize) {}
		protected override int GetPadding() {
			return Padding.Horizontal;
		}
		protected override int GetCharacteristicLength(Size size) {
			return size.Width;
		}
	}
}
