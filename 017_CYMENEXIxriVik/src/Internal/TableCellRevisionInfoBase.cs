/*
 * Abstract base for revisions on cells Start to End of a single table row. It keeps the cell
 * interval and derives the run range from the Start cell's first paragraph to the End cell's last
 * paragraph.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;

namespace CYMENEX.IxriVik.Internal
{
	public abstract class TableCellRevisionInfoBase : ParagraphBasedRevisionInfo
	{
		protected TableCellRevisionInfoBase(PieceTable pieceTable, string author, DateTime? dateTime, SingleTableRowCellInterval cellInterval)
			: base(pieceTable, author, dateTime)
		{
			CellInterval = cellInterval;
		}
		#region Properties
		internal SingleTableRowCellInterval CellInterval { get; }
		#endregion
		protected override RunInfo CalculateRange()
		{
			return GetRangeCore(new ParagraphInterval(CellInterval.TableRow.Cells[CellInterval.Start].StartParagraphIndex, CellInterval.TableRow.Cells[CellInterval.End].EndParagraphIndex));
		}
	}
}
