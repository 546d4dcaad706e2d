/*
 * Batches option change notifications. Each change passes from OnChanged to OnOptionsChanged,
 * which raises OptionsChanged at once or, while an update is locked, records the property name.
 * EndUpdate then raises one event carrying every recorded name, while CancelUpdate discards them.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;

namespace CYMENEX.IxriVik {
	#region RichEditAnnotationOptionsBase
		[ComVisibleAttribute(false)]
	public abstract class RichEditAnnotationOptionsBase : RichEditNotificationOptions {
		/// <summary>
		/// A set, so a property changed several times within one update is reported once; the order
		/// of names in the batched event is not defined.
		/// </summary>
		readonly HashSet<string> deferredChanges = new HashSet<string>();

		protected RichEditAnnotationOptionsBase() {
		}

		protected void OnOptionsChanged(string name) {
			if (IsLockUpdate)
				deferredChanges.Add(name);
			else
				RaiseOptionsChanged(new PropertyChangedEventArgs(name));
		}

		void RaiseOptionsChanged(PropertyChangedEventArgs e) {
			OptionsChanged?.Invoke(this, e);
		}
		public override void BeginUpdate() {
			base.BeginUpdate();
		}
		public override void EndUpdate() {
			base.EndUpdate();
			// Checked after base.EndUpdate, so the event fires only when that call leaves no
			// update lock in place.
			if (!IsLockUpdate) {
				if (deferredChanges.Count > 0)
					RaiseOptionsChanged(new PropertyChangedEventArgs(deferredChanges.ToArray()));
				deferredChanges.Clear();
			}
		}
		public override void CancelUpdate() {
			base.CancelUpdate();
			if (!IsLockUpdate)
				deferredChanges.Clear();
		}

		protected internal override void OnChanged<T>(string name, T oldValue, T newValue) {
			base.OnChanged<T>(name, oldValue, newValue);
			OnOptionsChanged(name);
		}

		internal event EventHandler<PropertyChangedEventArgs> OptionsChanged;

		#region PropertyChangedEventArgs
		internal class PropertyChangedEventArgs : EventArgs {
			public PropertyChangedEventArgs(params string[] names) {
				Names = names;
			}
			public string[] Names { get; }
		}
		#endregion
	}

	#endregion
}
