/*
 * Holds a scheduler's paint styles and finds them by name. Each style is disposed when it leaves
 * the collection, whether it is removed singly or cleared. Disposing the collection clears it and
 * marks it disposed.
 */
namespace CYMENEX.XtraScheduler.Drawing {
	using System;
	using System.ComponentModel;
	using CYMENEX.Utils;
	using CYMENEX.Data.Utils;


	public class SchedulerPaintStyleCollection : DXCollection<SchedulerPaintStyle>, IDisposable {
		#region Fields
		bool isDisposed;
		#endregion
		public SchedulerPaintStyle this[string name] {
			get {
				// Scans from the end, so when two styles share a name the one added later wins;
				// returns null when no name matches.
				for (int i = this.Count - 1; i >= 0; i--) {
					if (this[i].Name == name)
						return this[i];
				}
				return null;
			}
		}
		#region IsDisposed
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal bool IsDisposed { get { return isDisposed; } }
		#endregion
		protected override void OnRemoveComplete(int index, SchedulerPaintStyle value) {
			value.Dispose();
			base.OnRemoveComplete(index, value);
		}
		/// <summary>
		/// Styles are disposed while they are still in the list, before base.OnClear empties it.
		/// </summary>
		protected override bool OnClear() {
			int count = Count;
			for (int i = 0; i < count; i++) {
				this[i].Dispose();
			}
			return base.OnClear();
		}
		#region IDisposable
		protected virtual void Dispose(bool disposing) {
			if (disposing) {
				Clear();
			}
			this.isDisposed = true;
		}
		public void Dispose() {
			Dispose(true);
		}
		#endregion
	}
}
