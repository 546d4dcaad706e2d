/*
 * Connects a flat tree view adapter to a FlatTreeViewViewModel in both directions. View-model
 * events drive adapter calls: bulk updates map to BeginUpdate/EndUpdate, icon-size changes to
 * UpdateIconSize, and replacing the item list to SetDataSource. Adapter events are queries
 * answered from the view model: expanding a node, supplying icons and property values, and
 * changing the current item or path. The controller keeps exactly one ListChanged subscription on
 * the current Items list by detaching on ItemsChanging and reattaching on ItemsChanged. The icon
 * size sent to the adapter is the view-model size scaled by the adapter's scale factor, then
 * coerced by ViewHelper.
 */
using CYMENEX.Dialogs.Core.Base.Structures;
using CYMENEX.Dialogs.Core.ComponentModel;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Preview;
using CYMENEX.Dialogs.Core.View;
using CYMENEX.Dialogs.Core.ViewModel;
using CYMENEX.Dialogs.Core.WindowsSystem;
using System;
using System.ComponentModel;

namespace CYMENEX.Dialogs.Core.Controllers
{
	public class FlatTreeViewController : BaseViewModelController<FlatTreeViewViewModel, IFlatTreeViewAdapter>
	{
		public FlatTreeViewController(IFlatTreeViewAdapter adapter)
			: base(adapter)
		{
			// Pushes an icon size to the adapter once, before any IconSizeChanged or
			// ScaleFactorChanged event has fired; nothing happens if Adapter is null.
			OnInitialIconSizeChanged();
		}

		#region BaseViewModelController overriden methods

		protected override void SubscribeViewModelEvents()
		{
			// The base subscriptions are made first, and the unsubscribe override removes this
			// class's handlers before calling the base, so teardown mirrors setup.
			base.SubscribeViewModelEvents();

			ViewModel.ItemsStartUpdate += ViewModel_ItemsStartUpdate;
			ViewModel.ItemsEndUpdate += ViewModel_ItemsEndUpdate;
			ViewModel.IconSizeChanged += ViewModel_IconSizeChanged;
			ViewModel.ItemsChanged += ViewModel_ItemsChanged;
			ViewModel.ItemsChanging += ViewModel_ItemsChanging;
		}

		protected override void UnsubscribeViewModelEvents()
		{
			ViewModel.ItemsChanged -= ViewModel_ItemsChanged;
			ViewModel.ItemsChanging -= ViewModel_ItemsChanging;
			ViewModel.IconSizeChanged -= ViewModel_IconSizeChanged;
			ViewModel.ItemsStartUpdate -= ViewModel_ItemsStartUpdate;
			ViewModel.ItemsEndUpdate -= ViewModel_ItemsEndUpdate;
			base.UnsubscribeViewModelEvents();
		}

		protected override void SubscribeAdapterEvents()
		{
			base.SubscribeAdapterEvents();

			Adapter.TryUpdateCurrentPath += Adapter_SelectedItemChanged;
			Adapter.SelectedPathChanged += Adapter_TryUpdateCurrentPath;
			Adapter.QueryItemImageEntry += Adapter_QueryItemImageEntry;
			Adapter.QueryNodeItems += Adapter_QueryExpandNode;
			Adapter.QueryItemData += Adapter_QueryItemData;
			Adapter.ScaleFactorChanged += Adapter_ScaleFactorChanged;
		}

		protected override void UnsubscribeAdapterEvents()
		{
			Adapter.ScaleFactorChanged -= Adapter_ScaleFactorChanged;
			Adapter.QueryNodeItems -= Adapter_QueryExpandNode;
			Adapter.SelectedPathChanged -= Adapter_TryUpdateCurrentPath;
			Adapter.TryUpdateCurrentPath -= Adapter_SelectedItemChanged;
			Adapter.QueryItemImageEntry -= Adapter_QueryItemImageEntry;
			Adapter.QueryItemData -= Adapter_QueryItemData;
			base.UnsubscribeAdapterEvents();
		}

		/// <summary>
		/// Both update wrappers use a null-conditional call, so with no adapter they do nothing.
		/// </summary>
		private void BeginUpdate()
		{
			Adapter?.BeginUpdate();
		}

		private void EndUpdate()
		{
			Adapter?.EndUpdate();
		}

		#endregion

		private void Items_ListChanged(object sender, ListChangedEventArgs e)
		{
			// Only structural changes (add, delete, reset, move) rebuild the adapter's data;
			// ItemChanged and property-descriptor notifications are ignored here.
			if (e.ListChangedType == ListChangedType.ItemAdded ||
				e.ListChangedType == ListChangedType.ItemDeleted ||
				e.ListChangedType == ListChangedType.Reset ||
				e.ListChangedType == ListChangedType.ItemMoved)
			{
				Adapter?.RefreshDataSource();
			}
		}

		#region Event handlers

		private void ViewModel_ItemsStartUpdate(object sender, EventArgs e)
		{
			BeginUpdate();
		}

		private void ViewModel_ItemsEndUpdate(object sender, EventArgs e)
		{
			EndUpdate();
		}

		private void ViewModel_IconSizeChanged(object sender, EventArgs e)
		{
			OnIconSizeChanged();
		}

		private void ViewModel_ItemsChanging(object sender, EventArgs e)
		{
			// Runs while the old list is still in ViewModel.Items, so the outgoing list stops
			// refreshing the adapter once it is replaced.
			if (ViewModel.Items != null)
			{
				ViewModel.Items.ListChanged -= Items_ListChanged;
			}
		}

		private void ViewModel_ItemsChanged(object sender, EventArgs e)
		{
			// A null list gets no subscription but is still passed to SetDataSource.
			if (ViewModel.Items != null)
			{
				ViewModel.Items.ListChanged += Items_ListChanged;
			}
			Adapter?.SetDataSource(ViewModel.Items);
		}

		#endregion

		protected override void DisposeManagedResources()
		{
			// The data source is cleared before base disposal, so the adapter no longer holds the
			// view model's items.
			Adapter?.SetDataSource(null);
			base.DisposeManagedResources();
		}

		private void Adapter_QueryExpandNode(object sender, QueryNodeItemsEventArgs e)
		{
			FlatTreeViewModelShellItemLink item = e.Item as FlatTreeViewModelShellItemLink;
			// Only FlatTreeViewModelShellItemLink nodes expand; for any other item e.Items is left
			// untouched.
			if (item == null)
			{
				return;
			}
			// ExpandNode runs before item.Items is read, so the returned list reflects whatever
			// the expansion did.
			ViewModel.ExpandNode(item);
			e.Items = item.Items;
		}

		private void Adapter_QueryItemImageEntry(object sender, QueryItemImageEntryEventArgs e)
		{
			// The item may be a ShellItemLink or a plain path string; any other type leaves
			// ImageEntry and IsHidden unchanged.
			ShellItemLink item = e.Item as ShellItemLink;
			if (item != null)
			{
				QueryLinkImageEntryInfo imageEntryInfo = ViewModel.QueryImageEntry(item, e.ImageSize);
				e.ImageEntry = imageEntryInfo.ImageEntry;
				e.IsHidden = imageEntryInfo.IsHidden;
				return;
			}
			string path = e.Item as string;
			if (path != null)
			{
				QueryLinkImageEntryInfo imageEntryInfo = ViewModel.QueryImageEntry(path, e.ImageSize);
				e.ImageEntry = imageEntryInfo.ImageEntry;
				e.IsHidden = imageEntryInfo.IsHidden;
				return;
			}
		}

		private void Adapter_SelectedItemChanged(object sender, SingleItemChangedEventArgs e)
		{
			ShellItemLink item = e.Item as ShellItemLink;
			// A non-link or null item passes null, clearing the current shell item.
			ViewModel.SetCurrentShellItem(item?.Item);
		}

		private void Adapter_QueryItemData(object sender, QueryItemDataEventArgs e)
		{
			// Property values come only from ShellItemLink items; for others e.Data keeps its
			// previous value.
			if (e.Item is ShellItemLink)
			{
				e.Data = ((ShellItemLink)e.Item).
							Item.
							GetPropertyValue(e.Property);
			}
		}

		private void Adapter_TryUpdateCurrentPath(object sender, TryUpdateCurrentPathEventArgs e)
		{
			// The result tells the adapter whether the view model accepted the path.
			e.Result = ViewModel.TrySetCurrentPath(e.Path);
		}

		#region Icon size changing

		private void Adapter_ScaleFactorChanged(object sender, EventArgs e)
		{
			OnIconSizeChanged();
		}

		private void OnInitialIconSizeChanged()
		{
			OnIconSizeChanged();
		}

		private void OnIconSizeChanged()
		{
			if (Adapter == null)
			{
				return;
			}
			// The scale factor is applied before coercion, so the adapter always receives a size
			// that CoerceIconSize has accepted.
			Adapter.UpdateIconSize(ViewHelper.CoerceIconSize(ViewModel.IconSize.Scale(Adapter.ScaleFactor)));
		}

		#endregion

		protected override FlatTreeViewViewModel CreateViewModelCore()
		{
			return new FlatTreeViewViewModel();
		}

		/// <summary>
		/// No extra work is needed after the view model is replaced; both hooks are intentionally
		/// empty.
		/// </summary>
		protected override void InitAfterUpdateViewModel()
		{
		}

		protected override void UnInitAfterUpdateViewModel()
		{
		}

	}
}
