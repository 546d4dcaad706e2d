/*
 * Describes the read-only view of a grid that accessibility code works with: rows reached by index
 * or by hit-testing a point, the selected row, the visible row range and both scroll bars. Each
 * row exposes its cells, footers and summaries, plus a name, value, state, role and a default
 * action it can describe and perform. Each cell does the same, can return an editor's accessible
 * object and accepts selection flags. Headers expose their cells by index within a bounds
 * rectangle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
namespace CYMENEX.Accessibility {
	public interface IAccessibleGrid {
		int HeaderCount { get; }
		IAccessibleGridRow GetRow(int index);
		int RowCount { get; }
		int FindRow(int x, int y);
		int SelectedRow { get; }
		ScrollBarBase HScroll { get; }
		ScrollBarBase VScroll { get; }
		int FirstVisibleRowIndex { get; }
		int LastVisibleRowIndex { get; }
	}
	public interface IAccessibleGridHeader {
		Rectangle Bounds { get; }
		int HeaderCellCount { get; }
		IAccessibleGridHeaderCell GetHeaderCell(int index);
	}
	public interface IAccessibleGridRow {
		Rectangle Bounds { get; }
		int CellCount { get; }
		int Index { get; }
		int RowHandle { get; }
		IAccessibleGridRowCell GetCell(int index);
		string GetDefaultAction();
		void DoDefaultAction();
		string GetName();
		AccessibleStates GetState();
		string GetValue();
		bool HasFooter { get; }
		bool HasSummary { get; }
		int FooterCount { get; }
		int SummaryCount { get; }
		GridFooterPanelAccessibleObject GetFooter(int index);
		FooterCellAccessibleObject GetSummary(int index);
		AccessibleRole Role { get; }
	}
	public interface IAccessibleGridRowCell {
		Rectangle Bounds { get; }
		string GetDefaultAction();
		void DoDefaultAction();
		string GetName();
		string GetValue();
		AccessibleStates GetState();
		BaseAccessible GetEdit();
		void Select(AccessibleSelection flags);
	}
}
