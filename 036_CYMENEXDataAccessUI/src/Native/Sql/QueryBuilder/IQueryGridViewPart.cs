/*
 * Grid view part bound to a QueryGridItemData.List, with drag-over highlighting, a row position
 * calculated from x and y, a column lookup refresh, and events for editing an expression or
 * batch-selecting columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.DataAccess.Native.Sql.QueryBuilder;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
	public interface IQueryGridViewPart : IViewPart, ISupportInitialize {
		void HighlightDragOver(int x, int y);
		int CalculateRowPosition(int x, int y);
		void ClearHighlighting();
		void RefreshColumnLookUp(IEnumerable<ColumnLookUpDataItem> data);

		QueryGridItemData.List DataSource { get; set; }
		bool Enabled { get; set; }
		bool SqlNotSupported { get; set; }

		event EventHandler<ExpressionEditorEventArgs> EditExpression;
		event EventHandler<BatchAddColumnsEventArgs> BatchSelectColumns;
	}
}
