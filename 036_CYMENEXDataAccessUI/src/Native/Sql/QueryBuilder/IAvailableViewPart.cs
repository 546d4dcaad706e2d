/*
 * View part that lists available items: it binds to an AvailableItemData.List, exposes the
 * selected item, and raises events to add, remove or select a table.
 */
using System;
using System.ComponentModel;
using CYMENEX.DataAccess.Native.Sql.QueryBuilder;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
	public interface IAvailableViewPart : IViewPart, ISupportInitialize {
		event EventHandler<TableEventArgs> RemoveTable;
		event EventHandler<TableEventArgs> AddTable;
		event EventHandler<TableSelectedEventArgs> SelectTable;
		AvailableItemData.List DataSource { get; set; }
		AvailableItemData Selected { get; }
	}
}
