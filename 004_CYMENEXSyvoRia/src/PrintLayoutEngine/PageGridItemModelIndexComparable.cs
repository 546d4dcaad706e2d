/*
 * Search key that compares a fixed model index with grid items. The sign is negated so it reports
 * the item relative to the key: positive when the item's ModelIndex is greater, negative when
 * smaller, zero on a match.
 */
using System;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.PrintLayoutEngine
{
	public class PageGridItemModelIndexComparable : IComparable<PageGridItem>
	{
		readonly int modelIndex;
		public PageGridItemModelIndexComparable(int modelIndex)
		{
			this.modelIndex = modelIndex;
		}
		public int CompareTo(PageGridItem other)
		{
			return -Comparer<int>.Default.Compare(modelIndex, other.ModelIndex);
		}
	}
}
