/*
 * Search key matching the grid item whose half-open span from Near up to Far contains a
 * coordinate. With Near 10 and Far 15, positions 10 to 14 give 0, 9 gives 1 and 15 gives -1.
 */
using System;
namespace CYMENEX.SyvoRia.PrintLayoutEngine
{
	public class PageGridItemPositionComparable : IComparable<PageGridItem>
	{
		readonly int position;
		public PageGridItemPositionComparable(int position)
		{
			this.position = position;
		}
		public int CompareTo(PageGridItem other)
		{
			if (position < other.Near)
				return 1;
			else if (position < other.Far)
				return 0;
			return -1;
		}
	}
}
