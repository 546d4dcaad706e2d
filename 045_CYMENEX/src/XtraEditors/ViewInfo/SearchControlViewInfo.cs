/*
 * Picks which editor buttons a search control shows, based on the repository item's
 * ShowDefaultButtonsMode and on whether the current edit value is empty.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using CYMENEX.Data.Linq;
using CYMENEX.Data.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors.ViewInfo {
	public class SearchControlViewInfo : MRUEditViewInfo {
		public SearchControlViewInfo(RepositoryItem item) : base(item) { }
		public new RepositoryItemSearchControl Item { get { return base.Item as RepositoryItemSearchControl; } }
		protected override bool CanDisplayButton(EditorButton btn) {
			switch(Item.ShowDefaultButtonsMode) {
				// Always defers entirely to the base rules and skips the search-by and clear
				// checks below.
				case ShowDefaultButtonsMode.Always: return base.CanDisplayButton(btn);
				case ShowDefaultButtonsMode.AutoChangeSearchToClear:
				case ShowDefaultButtonsMode.Default:
					// With auto-apply on, the search button shows only while the value is empty;
					// every other button falls through to the checks below.
					if(btn is SearchButton && Item.AllowAutoApply)
						return Item.IsNullOrEmpty(EditValue);
					break;
			}
			if(btn is SearchByButton) return Item.HasSearchByMembers;
			if(btn is ClearButton) return !Item.IsNullOrEmpty(EditValue);
			return base.CanDisplayButton(btn);
		}
	}
}
