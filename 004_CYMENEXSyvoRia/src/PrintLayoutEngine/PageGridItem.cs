/*
 * One column or row slot of a page grid: its position in the grid, its model index, and its start
 * coordinate and size. Far is derived as Near plus Extent and never stored, so changing Near or
 * Extent moves it. Being a struct, a modified copy leaves the grid's own element unchanged.
 */
using System.Diagnostics;
namespace CYMENEX.SyvoRia.PrintLayoutEngine
{
	[DebuggerDisplay("Extent = {Extent} Near={Near} Far={Far} Index={Index} ModelIndex={ModelIndex}")]
	public struct PageGridItem {
		int near;
		int extent;
		int index;
		int modelIndex;
		public PageGridItem(int index, int modelIndex, int near, int extent) {
			this.index = index;
			this.modelIndex = modelIndex;
			this.near = near;
			this.extent = extent;
		}
		public int Near { 
			[DebuggerStepThrough]
			get { return near; } 
			set { near = value; } 
		}
		public int Extent { 
			[DebuggerStepThrough]
			get { return extent; } 
			set { extent = value; } 
		}
		/// <summary>
		/// Exclusive end: Near 10 and Extent 5 give Far 15, the first coordinate past the slot.
		/// </summary>
		public int Far { 
			[DebuggerStepThrough]
			get { return near + extent; } 
		}
		public int Index { 
			[DebuggerStepThrough]
			get { return index; } 
			set { index = value; } 
		}
		public int ModelIndex { 
			[DebuggerStepThrough]
			get { return modelIndex; } 
			set { modelIndex = value; } 
		}
	}
}
