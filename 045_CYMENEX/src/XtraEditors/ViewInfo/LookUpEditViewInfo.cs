/*
 * Keeps the display state of a lookup editor. Assigning EditValue runs inside the owner editor's
 * display-text-valid lock, which a finally block releases. Updating from the editor turns on
 * substring match highlighting when the item filters with Contains. A bulk-scope factory builds
 * the data adapter's find-value index cache for a batch of values and destroys it when the
 * returned scope is disposed.
 */
using System;
using System.Drawing.Design;
using CYMENEX.Data;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.Data.Helpers;
using CYMENEX.Data.Native;
using CYMENEX.Data.Utils;
using CYMENEX.Printing.Core.Native;
using CYMENEX.Sparkline.Core;
using CYMENEX.Utils;
using CYMENEX.Utils.Gesture;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Svg;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Designer;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Filtering;
using CYMENEX.XtraEditors.ListControls;
using CYMENEX.XtraEditors.Native;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.XtraEditors.Repository;
using System.Security.Cryptography;
using CYMENEX.Utils.Editors;
using CYMENEX.Utils.Drawing;
namespace CYMENEX.XtraEditors.ViewInfo {
	public class LookUpEditViewInfo : LookUpEditBaseViewInfo {
		public LookUpEditViewInfo(RepositoryItem item)
			: base(item) {
		}
		public new LookUpEdit OwnerEdit {
			get { return base.OwnerEdit as LookUpEdit; }
		}
		public new RepositoryItemLookUpEdit Item {
			get { return base.Item as RepositoryItemLookUpEdit; }
		}
		public override object EditValue {
			get { return base.EditValue; }
			set {
				// Records whether this setter took the lock, so the finally block releases only a
				// lock it acquired, even when the base setter throws.
				bool ourLockValidDisplayText = false;
				if(OwnerEdit != null) {
					OwnerEdit.LockIsDisplayTextValid();
					ourLockValidDisplayText = true;
				}
				try {
					base.EditValue = value;
				}
				finally {
					if(OwnerEdit != null && ourLockValidDisplayText) {
						OwnerEdit.UnlockIsDisplayTextValid();
					}
				}
			}
		}
		protected override void UpdateFromEditor() {
			base.UpdateFromEditor();
			if(this.Item != null) {
				this.MatchedStringUseContains = this.Item.GetFilterFunction() == FunctionOperatorType.Contains;
			}
		}
		public override Func<object[], IDisposable> GetBeginGetDisplayTextsBulkScope() {
			// Without an item there is no data adapter, so no bulk scope is offered.
			if(this.Item == null)
				return null;
			return (values) => {
				var capturedDataAdapter = this.Item.DataAdapter;
				capturedDataAdapter.EnsureFindValueIndexCache(values);
				return DisposableHelper.Wrap(() => {
					capturedDataAdapter.DestroyFindValueIndexCache();
				});
			};
		}
	}
}
