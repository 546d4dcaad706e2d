/*
 * Holds the selected SvgImageItems of an owning SvgImageBox. Each add, insert, remove or clear
 * first raises Changing, whose handler can cancel it or swap the item; Changed follows the change.
 * Nested BeginUpdate/EndUpdate calls defer Changed to the outermost EndUpdate and wrap an owner
 * update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.XtraEditors {
	public class SvgImageSelection : CYMENEX.Utils.DXCollectionBase<SvgImageItem> {
		SvgImageBox owner;
		internal event SvgImageSelectionChangingEventHandler Changing;
		internal event EventHandler Changed;
		public SvgImageSelection(SvgImageBox owner) {
			this.owner = owner;
		}
		public SvgImageItem this[int index] { get { return GetItem(index); } }
		bool raiseChangedOnEndUpdate;
		bool selectionIsChangingOnUpdate;
		int updateLockCount;
		internal bool UpdateLocked { get { return updateLockCount > 0; } }
		internal void BeginUpdate() {
			owner.BeginUpdate();
			updateLockCount++;
		}
		internal void EndUpdate() {
			try {
				if(updateLockCount <= 0) return;
				updateLockCount--;
				if(updateLockCount > 0) return;
				if(raiseChangedOnEndUpdate) RaiseChanged();
				raiseChangedOnEndUpdate = false;
			}
			finally {
				// The owner gets false if Changing fired while locked; that flag resets only after
				// the outermost lock ends.
				owner.EndUpdate(!selectionIsChangingOnUpdate);
				if(!UpdateLocked) selectionIsChangingOnUpdate = false;
			}
		}
		public override void AddRange(ICollection collection) {
			BeginUpdate();
			base.AddRange(collection);
			EndUpdate();
		}
		protected override int AddCore(SvgImageItem value) {
			// A cancelled add returns -1; Changed fires only if Count actually grew.
			if(RaiseChanging(ref value, SvgImageSelectionChangeAction.Select)) return -1;
			int count = Count;
			int result = base.AddCore(value);
			if(Count > count) RaiseChanged();
			return result;
		}
		protected override void InsertCore(int index, SvgImageItem value) {
			if(RaiseChanging(ref value, SvgImageSelectionChangeAction.Select)) return;
			base.InsertCore(index, value);
			RaiseChanged();
		}
		protected override bool RemoveAtCore(int index) {
			SvgImageItem item = GetItem(index);
			if(RaiseChanging(ref item, SvgImageSelectionChangeAction.Unselect)) return false;
			// The handler may swap the item, so its index is found again; an absent item makes
			// removal fail.
			index = IndexOf(item);
			bool result = index >= 0 ? base.RemoveAtCore(index) : false;
			if(result) RaiseChanged();
			return result;
		}
		protected override bool OnClear() {
			SvgImageItem item = null;
			return !RaiseChanging(ref item, SvgImageSelectionChangeAction.Clear);
		}
		protected override void OnClearComplete() {
			base.OnClearComplete();
			RaiseChanged();
		}
		bool RaiseChanging(ref SvgImageItem item, SvgImageSelectionChangeAction action) {
			if(UpdateLocked) selectionIsChangingOnUpdate = true;
			SvgImageSelectionChangingEventArgs args = new SvgImageSelectionChangingEventArgs(item, action);
			owner.BeginUpdate();
			if(Changing != null) Changing(this, args);
			// Copied back so a handler's replacement item is what gets added or removed.
			item = args.Item;
			owner.EndUpdate();
			return args.Cancel;
		}
		void RaiseChanged() {
			if(UpdateLocked) {
				raiseChangedOnEndUpdate = true;
				return;
			}
			if(Changed != null) Changed(this, EventArgs.Empty);
		}
	}
}
