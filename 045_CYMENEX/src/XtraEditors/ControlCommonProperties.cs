/*
 * Lets code in this assembly call two non-public static methods of an internal Windows Forms
 * layout type. Each nested class builds a small dynamic method once, which forwards its arguments
 * to the hidden method, and stores the resulting delegate. Callers then use a plain static
 * wrapper.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using CYMENEX.Data.Internal;

namespace CYMENEX.XtraEditors {
	internal static class ControlCommonProperties {
		/// <summary>
		/// Resolved once when the outer class initializes. Both nested classes look up their target
		/// methods on this type.
		/// </summary>
		static readonly Type CommonPropertiesType = SafeTypeResolver.GetKnownType(typeof(Control).Assembly, "System.Windows.Forms.Layout.CommonProperties");

		public static class SelfAutoSizeInDefaultLayout {
			public static void SetTrue(Control control) {
				mutator(control, true);
			}

			static Action<Control, bool> EmitSetSelfAutoSizeInDefaultLayout() {
				MethodInfo processor = CommonPropertiesType.GetMethod("SetSelfAutoSizeInDefaultLayout", BindingFlags.Static | BindingFlags.NonPublic);

				// The final true tells the JIT to skip visibility checks, which lets the emitted
				// body call a non-public method of another assembly.
				DynamicMethod dm = new DynamicMethod("__call_SetSelfAutoSizeInDefaultLayout", MethodAttributes.Public | MethodAttributes.Static,
					CallingConventions.Standard, typeof(void), new Type[] { typeof(Control), typeof(bool) }, typeof(ControlCommonProperties).Module, true);
				ILGenerator ilGenerator = dm.GetILGenerator();
				// Pushes the control and then the flag, in the order the target method declares
				// its two parameters.
				ilGenerator.Emit(OpCodes.Ldarg_0);
				ilGenerator.Emit(OpCodes.Ldarg_1);
				ilGenerator.Emit(OpCodes.Call, processor);
				ilGenerator.Emit(OpCodes.Ret);
				return dm.CreateDelegate(typeof(Action<Control, bool>)) as Action<Control, bool>;
			}

			/// <summary>
			/// Built by the type initializer the first time SetTrue is used, so the reflection and
			/// emit work happens only once.
			/// </summary>
			static readonly Action<Control, bool> mutator = EmitSetSelfAutoSizeInDefaultLayout();
		}

		public static class ShouldSelfSize {
			public static bool Get(Control control) {
				return accessor(control);
			}

			static Func<Control, bool> EmitGetShouldSelfSize() {
				MethodInfo processor = CommonPropertiesType.GetMethod("ShouldSelfSize", BindingFlags.Static | BindingFlags.NonPublic);

				DynamicMethod dm = new DynamicMethod("__call_ShouldSelfSize", MethodAttributes.Public | MethodAttributes.Static,
					CallingConventions.Standard, typeof(bool), new Type[] { typeof(Control) }, typeof(ControlCommonProperties).Module, true);
				ILGenerator ilGenerator = dm.GetILGenerator();
				ilGenerator.Emit(OpCodes.Ldarg_0);
				ilGenerator.Emit(OpCodes.Call, processor);
				ilGenerator.Emit(OpCodes.Ret);
				return dm.CreateDelegate(typeof(Func<Control, bool>)) as Func<Control, bool>;
			}

			/// <summary>
			/// Created once on first use, like the setter delegate, and reused on every Get call.
			/// </summary>
			static readonly Func<Control, bool> accessor = EmitGetShouldSelfSize();
		}
	}
}
