/*
 * Declares a generic calculator over preliminary objects of type T. Setup takes an object and the
 * preliminary layout. The other members enumerate objects, derive bounds and clip indexes from
 * column and row grids and their offsets, add boxes to page content, and supply a page range
 * builder for T.
 */
using System.Collections.Generic;
using System.Drawing;

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	#region IPageSetComplexCellBoxCalculator<T>
	public interface IPageSetComplexCellBoxCalculator<T> {
		void Setup(T preliminaryObj, PreliminaryDocumentLayout preliminaryLayout);
		ClipGridIndexes TryCreateClipBounds(T preliminaryObj, PageGridOffset columnOffset, PageGridOffset rowOffset, PageGrid columnGrid, PageGrid rowGrid);
		Rectangle CreateBounds(T preliminaryObj, PreliminaryPageSetGrid gridColumns, PreliminaryPageSetGrid gridRows, PageGridOffset columnOffset, PageGridOffset rowOffset);
		IEnumerable<T> GetPreliminaryEnumerable(PreliminaryDocumentLayout preliminaryLayout);
		void AddPageSetBox(T preliminaryObj, Rectangle bounds, ClipGridIndexes clipGridBounds, PageContent pageSetContent);
		PageRangeBuilderBase<T> CreatePageRangeBuilder();
	}
	#endregion
}
