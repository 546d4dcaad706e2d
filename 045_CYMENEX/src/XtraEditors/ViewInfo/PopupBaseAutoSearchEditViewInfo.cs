/*
 * On each update from the editor, the owner editor's auto-search text is copied into
 * MatchedString. The match is cleared when the view is disabled or the text is empty. Without an
 * owner editor only the base update runs. The thread-safe function check holds only for this exact
 * type.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Native;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.Utils;
using CYMENEX.Skins;

namespace CYMENEX.XtraEditors.ViewInfo {
	public class PopupBaseAutoSearchEditViewInfo : PopupBaseEditViewInfo {
		public PopupBaseAutoSearchEditViewInfo(RepositoryItem item) : base(item) { }
		public new PopupBaseAutoSearchEdit OwnerEdit { get { return base.OwnerEdit as PopupBaseAutoSearchEdit; } }
		protected override void UpdateFromEditor() {
			base.UpdateFromEditor();
			if(OwnerEdit == null) return;
			string newSearchText = OwnerEdit.AutoSearchText;
			if(!this.Enabled || newSearchText.Length == 0) {
				ClearMatchedText();
				return;
			}
			MatchedString = newSearchText;
		}
		protected override bool IsTryGetThreadSafeFuncValid {
			get {
				return typeof(PopupBaseAutoSearchEditViewInfo) == this.GetType();
			}
		}
	}
}
