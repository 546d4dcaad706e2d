/*
 * Sets out the contracts the collection editor uses for its item list and its property grid, plus
 * the delegates and action enum shared by collection-change notifications. The item list shows a
 * data source in configurable columns, tracks single or multiple selection, and raises events for
 * double-clicks, selection changes, row deletion and custom cell drawing. The property grid edits
 * the selected objects, can show an events tab and reports property value and selection changes.
 * ICollectionEventsProvider lets a party raise changing and changed notifications and supply
 * display text for a field of an element.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Native;
using CYMENEX.Utils.Internal;
using CYMENEX.Utils.Menu;
using CYMENEX.Utils.Design.Internal;
using CYMENEX.XtraEditors.Menu;
using CYMENEX.Data;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Repository;
namespace CYMENEX.Utils.Design {
	public interface ICollectionEditorItemList {
		Control Control { get; }
		ImageList ImageList { get; set; }
		object SelectedItem { get; set; }
		object[] SelectedItems { get; set; }
		bool MultiSelectionMode { get; set; }
		object DataSource { get; set; }
		bool ShowHeader { get; set; }
		bool ShowLines { get; set; }
		void BeginUpdate();
		void EndUpdate();
		void Update();
		void AddColumn(CollectionEditorItemListColumn column);
		void AdjustColumnWidth(int columnIndex);
		void ClearColumns();
		event EventHandler ItemDoubleClick;
		event EventHandler SelectedItemChanged;
		event EventHandler SelectedItemsChanged;
		event RowDeletedEventHandler RowDeleted;
		event RowDeletingEventHandler RowDeleting;
		event MultiColumnListBoxCustomDrawCellEventHandler CustomDrawCell;
	}
	public interface ICollectionEditorPropertyGrid {
		object[] SelectedObjects { get; set; }
		ISite Site { get; set; }
		Control Control { get; }
		bool AllowEventsTab { get; set; }
		void ShowTabEvents(bool visible);
		string PropertySort { get; set; }
		event EventHandler<CollectionEditorPropertyValueChangedEventArgs> PropertyValueChanged;
		event System.EventHandler SelectedObjectsChanged;
	}
}
namespace CYMENEX.Utils.Design.Internal {
	#region CollectionAction
	/// <summary>
	/// The three kinds of collection change: adding, removing or reordering elements; Add is value
	/// 0.
	/// </summary>
	public enum CollectionAction { Add, Remove, Reorder }
	#endregion
	#region CollectionChangingEventHandler, CollectionChangedEventHandler, PropertyItemChangedEventHandler, CustomDisplayTextEventHandler
	public delegate void CollectionChangingEventHandler(object sender, CollectionChangingEventArgs e);
	public delegate void CollectionChangedEventHandler(object sender, CollectionChangedEventArgs e);
	public delegate void PropertyItemChangedEventHandler(object sender, PropertyItemChangedEventArgs e);
	public delegate void QueryCustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);
	public delegate void QueryNewItemEventHandler(object sender, QueryNewItemEventArgs e);
	/// <summary>
	/// Despite its event-like name this is a delegate type, taking SelectedItemChangedEventArgs.
	/// </summary>
	public delegate void SelectedItemChanged(object sender, SelectedItemChangedEventArgs e);
	#endregion
	#region ICollectionEventsProvider
	public interface ICollectionEventsProvider {
		void RaiseCollectionChanging(CollectionChangingEventArgs args);
		void RaiseCollectionChanged(CollectionChangedEventArgs args);
		/// <summary>
		/// Returns the text to show for the named field of one collection element.
		/// </summary>
		string GetCustomDisplayText(object element, string fieldName);
	}
	#endregion
}
