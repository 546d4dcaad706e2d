/*
 * Exposes a range's Locked and Hidden protection settings through accessors bound to the model
 * range. Writes run inside the owner's begin/end update pair, and a real change marks the owner's
 * protection style flag and raises the owner's change notification.
 */
using System;
using CYMENEX.Export.Xl;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region NativeRangeFormatProtectionPart
	class NativeRangeFormatProtectionPart : NativeRangeFormatPartBase, Protection {
		readonly PropertyAccessor<bool> hidden;
		readonly PropertyAccessor<bool> locked;
		public NativeRangeFormatProtectionPart(NativeRangeFormat owner)
			: base(owner) {
			this.hidden = new ProtectionHiddenPropertyAccessor(ModelRange);
			this.locked = new ProtectionLockedPropertyAccessor(ModelRange);
		}

		public bool Locked { 
			get { return GetValue(locked); }
			set { SetValue(locked, value); }
		}
		public bool Hidden {
			get { return GetValue(hidden); }
			set { SetValue(hidden, value); }
		}
		void SetValue(PropertyAccessor<bool> accessor, bool value) {
			CheckValid();
			// The owner's style flags are read before the update batch starts.
			StyleFlags styleFlags = Owner.Flags;
			Owner.BeginUpdate();
			try {
				// A false result means nothing changed, so the method returns without a change
				// notification; the finally block still closes the update batch.
				if (!accessor.SetValue(value))
					return;
				// The first protection change turns the Protection flag on, and both branches
				// raise the change notification.
				if (!styleFlags.Protection) {
					styleFlags.Protection = true;
					RaiseChanged();
				}
				else
					RaiseChanged();
			}
			finally {
				// Runs even if the accessor throws, so a BeginUpdate is never left unmatched.
				Owner.EndUpdate();
			}
		}
		bool GetValue(PropertyAccessor<bool> accessor) {
			CheckValid();
			return (accessor.GetValue());
		}
		protected void CheckValid() {
			Owner.CheckValid();
		}
		#region RaiseChanged
		void RaiseChanged() {
			Owner.RaiseChanged();
		}
		#endregion

	}
	#endregion
}
