using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using CYMENEX.Utils.Helpers;

namespace CYMENEX.XtraEditors {
	/// <summary>
	/// Allow to manipulate Application.OpenForms in scenarios allowing multithread access.
	/// Provides limited .Net4.5 ThreadSafe OpenForms feature emulation on NET40.
	/// </summary>
	[System.ComponentModel.Browsable(false)]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public static class OpenFormsGuard {
		/// <summary>
		/// Accessor to the private static sync root of FormCollection; it is built once, when the
		/// type is initialized.
		/// </summary>
		private static readonly Func<object> syncRootAccessor = EmitSyncRootAccessor();
		
		private static Func<object> EmitSyncRootAccessor() {
			FieldInfo staticFieldInfo = NativeField<FormCollection>.EnsureStatic("CollectionSyncRoot", "CollectionSyncRoot");
			// Last argument true skips visibility checks, so the emitted method can read the
			// non-public field.
			var method = new DynamicMethod("__get_" + "CollectionSyncRoot", MethodAttributes.Static | MethodAttributes.Public, CallingConventions.Standard, typeof(object), EmptyArray<Type>.Instance, typeof(OpenFormsGuard).Module, true);
			return NativeField<FormCollection>.EmitStaticFieldAccessor<object>(staticFieldInfo, method);
		}

		/// <summary>
		/// Get all open forms emulation
		/// </summary>
		/// <returns>All forms from FormCollection.</returns>
		public static Form[] AllForms() {
			// Locks on the same root WinForms uses when forms are added or removed, so the count
			// and the items read here stay consistent.
			lock(syncRootAccessor.Invoke()) {
				FormCollection openForms = Application.OpenForms;
				// Returns a snapshot copy; later open or close calls do not change it.
				Form[] frms = new Form[openForms.Count];
				for(int i = 0; i < openForms.Count; ++i) frms[i] = openForms[i];
				return frms;
			}
		}
		/// <summary>
		/// Get all open forms count emulation
		/// </summary>
		public static int AllFormsCount { get { lock(syncRootAccessor.Invoke()) return Application.OpenForms.Count; } }

	}
}
