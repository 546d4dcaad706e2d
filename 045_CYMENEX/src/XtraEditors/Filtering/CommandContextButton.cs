/*
 * Provides a left-aligned context button that opens a popup menu of command items and hides itself
 * unless every item is enabled. Callers add items by command name through AddItem. Each item
 * reports its changes back so the button recomputes its visibility. ShowMenu opens the menu at the
 * clicked item's location.
 */
using System.ComponentModel;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Menu;
using System.Windows.Forms;
using CYMENEX.Utils.Filtering.Internal;
using CYMENEX.Utils.Svg;
using CYMENEX.Utils;
using System.Drawing;

namespace CYMENEX.XtraEditors.Filtering {
	[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
	public class CommandContextButton : OverflowContextButton {
		DXPopupMenu resetMenu;
		public CommandContextButton(string name) {
			this.resetMenu = new DXPopupMenu();
			BeginUpdate();
			this.Name = name;
			this.ImageOptions.SvgImageSize = new Size(13, 13);
			this.Alignment = ContextItemAlignment.MiddleLeft;
			EndUpdate();
		}
		public void UpdateImage() {
			BeginUpdate();
			this.ImageOptions.SvgImage = GetSvgImage();
			EndUpdate();
		}
		SvgImage GetSvgImage() {
			// A button without a collection owner falls back to the left-to-right image.
			bool rtl = CollectionOwner != null && CollectionOwner.IsRightToLeft;
			return FilterUIEditorTemplateContainer.CommandSvgImages[rtl ? "ResetContextButtonRtl" : "ResetContextButton"];
		}
		public DXMenuItem AddItem(string commandName) {
			// Each item keeps a reference to this button so that its changes can refresh the
			// button's visibility.
			CommandMenuItem menuItem = new CommandMenuItem(commandName, this);
			resetMenu.Items.Add(menuItem);
			return menuItem;
		}
		public void ShowMenu(UserLookAndFeel lookAndFeel, Control control, ContextItemClickEventArgs e) {
			IDXMenuManager menuManager = MenuManagerHelper.GetMenuManager(lookAndFeel, control);
			resetMenu.Show(menuManager, control, e.ItemInfo.Bounds.Location);
		}
		/// <summary>
		/// The copy gets the same name but a new, empty menu, so it stays hidden until items are
		/// added to it.
		/// </summary>
		protected override ContextItem Create() {
			return new CommandContextButton(Name);
		}
		public void UpdateVisibility() {
			this.Visibility = AreAllItemsEnabled() ? ContextItemVisibility.Visible : ContextItemVisibility.Hidden;
		}
		/// <summary>
		/// An empty menu counts as not enabled, so a button with no items is hidden.
		/// </summary>
		bool AreAllItemsEnabled() {
			if(resetMenu.Items.Count == 0)
				return false;
			foreach(CommandMenuItem item in resetMenu.Items) {
				if(!item.Enabled)
					return false;
			}
			return true;
		}
	}
	sealed class CommandMenuItem : DXMenuItem {
		readonly CommandContextButton owner;
		public CommandMenuItem(string commandName, CommandContextButton owner) {
			this.owner = owner;
			this.Caption = GetCaption(commandName);
		}
		string GetCaption(string nameCommand) {
			switch(nameCommand) {
				case "ResetCommand":
					return FilteringLocalizer.GetString(FilteringLocalizerStringId.ElementElements_EqualsFilteringCriteriaName);
				case "ResetAllCommand":
					return FilteringLocalizer.GetString(FilteringLocalizerStringId.ElementElements_NotEqualsFilteringCriteriaName);
				default:
					// Any other command name gets an empty caption.
					return string.Empty;
			}
		}
		protected override void OnChanged() {
			base.OnChanged();
			// Enabling or disabling any item re-checks the owner button's visibility.
			owner.UpdateVisibility();
		}
	}
}
