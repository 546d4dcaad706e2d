/*
 * Infers a UITypeEditor edit style from the IL of a method. Each style has a pattern of a constant
 * load followed by ret, and TryResolve tries modal, then drop-down, then none, returning the first
 * that matches.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Reflection.Emit;
using CYMENEX.Utils.MVVM.Internal;
using static CYMENEX.Utils.MVVM.Internal.ILReader;
namespace CYMENEX.Utils.Internal {
	[DXBrowsableAttribute(false), EditorBrowsable(EditorBrowsableState.Never)]
	public static class UITypeEditorStyleResolver {
		static readonly Pattern[] modalPatterns = {
			new Pattern(
				i => i.OpCode == OpCodes.Ldc_I4_2,
				i => i.OpCode == OpCodes.Ret)
		};
		static readonly Pattern[] dropDownPatterns = {
			new Pattern(
				i => i.OpCode == OpCodes.Ldc_I4_3,
				i => i.OpCode == OpCodes.Ret)
		};
		static readonly Pattern[] nonePatterns = {
			new Pattern(
				i => i.OpCode == OpCodes.Ldc_I4_1,
				i => i.OpCode == OpCodes.Ret)
		};
		public static bool TryResolve(MethodInfo method, out UITypeEditorEditStyle? style) {
			style = null;
			string error;
			// The constants 2, 3 and 1 are the numeric values of Modal, DropDown and None in
			// UITypeEditorEditStyle; because modal is checked first, a method matching more than
			// one pattern resolves to Modal.
			if (ILAnalyzer.Match(modalPatterns, method, out error)) {
				style = UITypeEditorEditStyle.Modal;
				return true;
			}
			if (ILAnalyzer.Match(dropDownPatterns, method, out error)) {
				style = UITypeEditorEditStyle.DropDown;
				return true;
			}
			if (ILAnalyzer.Match(nonePatterns, method, out error)) {
				style = UITypeEditorEditStyle.None;
				return true;
			}
			return false;
		}
	}
}
