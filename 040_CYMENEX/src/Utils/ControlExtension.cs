/*
 * Lets outside code call the non-public GetState, SetState and GetStyle instance methods of a
 * Windows Forms Control. On first use, each public method builds a small dynamic method that
 * forwards its arguments straight to the hidden Control method. It caches the resulting delegate
 * in a static field and invokes that delegate on every later call.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Reflection.Emit;
using System.ComponentModel;
namespace CYMENEX.Utils
{
	[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
	public static class ControlExtension
	{
		static readonly Type ControlType = typeof(Control);
		/// <summary>
		/// Cached delegates, null until the matching public method is first called; once set, they
		/// are reused for every control.
		/// </summary>
		static Func<Control, int, bool> _getState;
		static Action<Control, int, bool> _setState;
		static Func<Control, ControlStyles, bool> _getStyle;
		public static bool GetState(Control control, int flag)
		{
			if (_getState == null)
				_getState = EmitAccessorCall<int>("GetState");
			return _getState(control, flag);
		}
		public static void SetState(Control control, int flag, bool value)
		{
			if (_setState == null)
				_setState = EmitMutatorCall<int>("SetState");
			_setState(control, flag, value);
		}
		public static bool GetStyle(Control control, ControlStyles flag)
		{
			if (_getStyle == null)
				_getStyle = EmitAccessorCall<ControlStyles>("GetStyle");
			return _getStyle(control, flag);
		}
		static Func<Control, TValue, bool> EmitAccessorCall<TValue>(string methodName) where TValue : struct
		{
			var getter = ControlType.GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Instance);
			// The final true argument lets the dynamic method skip visibility checks, which is
			// what permits a direct call to a non-public Control member. The (Control, TValue) to
			// bool signature matches the wrapped method.
			var dm = new DynamicMethod("__accessor_" + methodName,
				MethodAttributes.Public | MethodAttributes.Static, CallingConventions.Standard,
				typeof(bool), new Type[] { ControlType, typeof(TValue) }, typeof(ControlExtension).Module, true);
			var il = dm.GetILGenerator();
			// Pushes the control as the instance and the flag as the single argument, then calls
			// the looked-up method and returns its bool.
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_1);
			il.Emit(OpCodes.Call, getter);
			il.Emit(OpCodes.Ret);
			return dm.CreateDelegate(typeof(Func<Control, TValue, bool>)) as Func<Control, TValue, bool>;
		}
		static Action<Control, TValue, bool> EmitMutatorCall<TValue>(string methodName) where TValue : struct
		{
			var setter = ControlType.GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Instance);
			var dm = new DynamicMethod("__mutator_" + methodName,
				MethodAttributes.Public | MethodAttributes.Static, CallingConventions.Standard,
				typeof(void), new Type[] { ControlType, typeof(TValue), typeof(bool) }, typeof(ControlExtension).Module, true);
			var il = dm.GetILGenerator();
			// Same forwarding as the accessor, with the bool value as a third argument and no
			// return value.
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_1);
			il.Emit(OpCodes.Ldarg_2);
			il.Emit(OpCodes.Call, setter);
			il.Emit(OpCodes.Ret);
			return dm.CreateDelegate(typeof(Action<Control, TValue, bool>)) as Action<Control, TValue, bool>;
		}
	}
}
