/*
 * Selection view part bound to a SelectionItemData.List, with an Enabled flag and a Rebuild
 * method. It does not change tables, relations or columns itself. Each user action is raised as an
 * event whose arguments carry the table, column, relation or message involved, and the subscriber
 * acts on it.
 */
using CYMENEX.DataAccess.Native.Sql.QueryBuilder;
using CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder;
using System;
using System.ComponentModel;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
	public interface ISelectionViewPart : IViewPart, ISupportInitialize {
		void Rebuild();
		event EventHandler<TableEventArgs> AddTable;
		event EventHandler<TableEventArgs> RemoveTable;
		event EventHandler<TableEventArgs> EditJoin;
		/// <summary>
		/// AddTableWithFK takes ColumnEventArgs rather than TableEventArgs, so its handler receives
		/// a column rather than a table.
		/// </summary>
		event EventHandler<ColumnEventArgs> AddTableWithFK;
		event EventHandler<RelationEventArgs> AddRelation;
		event EventHandler<RelationEventArgs> RemoveRelation;
		event EventHandler<RelationEventArgs> EditRelation;
		event EventHandler<RelationEventArgs> ReverseRelation;
		event EventHandler<AddColumnEventArgs> SelectColumn;
		event EventHandler<ColumnEventArgs> DeselectColumn;
		event EventHandler<TableSetSelectedEventArgs> TableSetSelected;
		event EventHandler<AddAllColumnsEventArgs> SelectAllColumns;
		event EventHandler<ColumnEventArgs> ChangeSortedAsc;
		event EventHandler<ColumnEventArgs> ChangeSortedDesc;
		event EventHandler<ColumnEventArgs> ChangeGroupedBy;
		/// <summary>
		/// Errors reach the host through this event, carried in a ShowMessageEventArgs.
		/// </summary>
		event EventHandler<ShowMessageEventArgs> ShowError;
		event EventHandler<TableEventArgs> SelectTable;

		bool Enabled { get; set; }
		SelectionItemData.List DataSource { get; set; }
	}
}
