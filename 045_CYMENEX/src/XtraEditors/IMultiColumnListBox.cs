/*
 * Multi-column list box contract: hosted control, image list, lookup edit properties, filter
 * prefix and glyph skinning, with events for double clicks, selection changes, row deletion and
 * cell drawing.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Data;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors {
	public interface IMultiColumnListBox {
		Control MultiColumnListBox { get; }
		ImageList ImageList { get; set; }
		RepositoryItemLookUpEdit Properties { get; }
		void Update();
		/// <summary>
		/// Selection comes both as one item and as an array, and each has its own change event.
		/// </summary>
		object SelectedItem { get; set; }
		object[] SelectedItems { get; set; }
		bool MultiSelectionMode { get; set; }
		event EventHandler ItemDoubleClick;
		event EventHandler SelectedItemChanged;
		event EventHandler SelectedItemsChanged;
		event RowDeletedEventHandler RowDeleted;
		event RowDeletingEventHandler RowDeleting;
		event MultiColumnListBoxCustomDrawCellEventHandler CustomDrawCell;
		string FilterPrefix { get; set; }
		DefaultBoolean AllowGlyphSkinning { get; set; }
	}
}
