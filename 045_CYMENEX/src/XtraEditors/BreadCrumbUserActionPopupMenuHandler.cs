/*
 * Fills a breadcrumb context menu with copy-address, edit-address and delete-history items. Only
 * the edit item is conditional: it appears when the editor allows editing or cannot be found. Each
 * click looks up the editor again through the creator's controller and does nothing when no editor
 * is found.
 */
using System;
using CYMENEX.Data.Utils;
using CYMENEX.Utils.Menu;
using CYMENEX.XtraEditors.Properties;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors
{
	public class BreadCrumbUserActionPopupMenuHandler
	{
		private readonly BreadCrumbPopupMenuCreatorBase menuCreator;

		public BreadCrumbUserActionPopupMenuHandler(BreadCrumbPopupMenuCreatorBase menuCreator)
		{
			this.menuCreator = menuCreator;
		}

		public void Initialize(DXPopupMenu popupMenu)
		{
			if (AllowCopyAddressItem)
			{
				popupMenu.Items.Add(CreateCopyAddressItem());
			}

			if (AllowEditAddressItem)
			{
				popupMenu.Items.Add(CreateEditAddressItem());
			}

			if (AllowDeleteHistoryItem)
			{
				popupMenu.Items.Add(CreateDeleteHistoryItem());
			}
		}

		private bool AllowCopyAddressItem
		{
			get { return true; }
		}

		private bool AllowEditAddressItem
		{
			get 
			{
				BreadCrumbEdit edit = GetEdit();
				// When no editor is found the item is still offered, and its click then does
				// nothing.
				return edit == null || edit.Properties.AllowEdit;
			}
		}

		private bool AllowDeleteHistoryItem
		{
			get { return true; }
		}

		protected virtual DXMenuItem CreateCopyAddressItem()
		{
			DXMenuItem item = new DXMenuItem() { Caption = Resources.CopyAddressCaption };
			item.Click += OnCopyAddressHandler;
			return item;
		}

		protected virtual DXMenuItem CreateEditAddressItem()
		{
			DXMenuItem item = new DXMenuItem() { Caption = Resources.EditAddressCaption };
			item.Click += EditAddressHandler;
			return item;
		}

		protected virtual DXMenuItem CreateDeleteHistoryItem()
		{
			DXMenuItem item = new DXMenuItem() { Caption = Resources.DeleteHistoryCaption };
			item.Click += DeleteHistoryHandler;
			return item;
		}
		
		protected virtual void OnCopyAddressHandler(object sender, EventArgs e)
		{
			BreadCrumbEdit edit = GetEdit();
			if (edit != null)
			{
				// Copies the editor's full Path text, not the text being typed.
				SafeClipboardWin.Instance.SetText(edit.Path);
			}
		}

		protected virtual void EditAddressHandler(object sender, EventArgs e)
		{
			BreadCrumbEdit edit = GetEdit();
			if (edit != null)
			{
				edit.EnsureEditMode();
			}
		}

		protected virtual void DeleteHistoryHandler(object sender, EventArgs e)
		{
			BreadCrumbEdit edit = GetEdit();
			if (edit != null)
			{
				// Clears the History collection held by the editor's properties.
				edit.Properties.History.Clear();
			}
		}

		protected BreadCrumbEdit GetEdit()
		{
			// The editor is reached through the creator's controller and that controller's handler
			// owner.
			return this.menuCreator.Controller.Handler.Owner;
		}
	}
}
