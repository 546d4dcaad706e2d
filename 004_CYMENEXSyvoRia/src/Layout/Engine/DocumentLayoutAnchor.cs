/*
 * Holds a cell position plus two flags that say whether it aligns to the far horizontal or
 * vertical side.
 */
using System.Diagnostics;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout.Engine
{
	[DebuggerDisplay("Pos = {CellPosition} HorizontalFarAlign={HorizontalFarAlign} VerticalFarAlign={VerticalFarAlign}")]
	public class DocumentLayoutAnchor
	{
		public CellPosition CellPosition { get; set; }
		public bool HorizontalFarAlign { get; set; }
		public bool VerticalFarAlign { get; set; }
	}
}
