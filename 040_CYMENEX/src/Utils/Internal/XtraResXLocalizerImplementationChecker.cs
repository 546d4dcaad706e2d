/*
 * Detects code that constructs a ResourceManager from a base name and an assembly. The single
 * newobj pattern finds each such constructor call. IsNotXtraResXLocalizer, attached as its
 * false-positive check, judges from the declaring type of the method containing the call. The
 * three Match overloads apply that pattern to an assembly, a type or one method.
 */
using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.Reflection;
using CYMENEX.Utils.MVVM.Internal;
using System.Resources;

namespace CYMENEX.Utils.Internal
{
	/// <summary>
	/// This class provides the IL code analyzer that finds custom implemetation of XtraResXLocalizer class, which can lead to localization errors on display hosts like Azure.
	/// This class is intended only for internal use.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), DXBrowsable(false)]
	public static class XtraResXLocalizerImplementationChecker
	{
		/// <summary>
		/// Only the (string, Assembly) constructor is matched; other ResourceManager constructors
		/// are not looked for.
		/// </summary>
		static readonly ConstructorInfo ctor_ResourceManager = typeof(ResourceManager).GetConstructor(new Type[] { typeof(string), typeof(Assembly) });
		static readonly MVVM.Internal.ILReader.Pattern[] badApproaches;
		static readonly Type XtraLocalizerType = typeof(CYMENEX.Utils.Localization.XtraLocalizer);

		static XtraResXLocalizerImplementationChecker()
		{
			badApproaches = new MVVM.Internal.ILReader.Pattern[] { 
				GetNewCreateResourceManager().WithFalsePositive(IsNotXtraResXLocalizer)
			};
		}
		static MVVM.Internal.ILReader.Pattern GetNewCreateResourceManager()
		{
			return new MVVM.Internal.ILReader.Pattern(new Func<CYMENEX.Utils.MVVM.Internal.ILReader.Instruction, bool>[]{
					i => ILAnalyzer.InNewObj(i.OpCode) && ILAnalyzer.IsSameMethod(ctor_ResourceManager, i.Operand as ConstructorInfo)
				});
		}
		internal static bool IsNotXtraResXLocalizer(MVVM.Internal.ILReader.Instruction[] captures, MVVM.Internal.ILReader reader)
		{
			// True for a method with no declaring type, for XtraLocalizer itself and for any type
			// outside its hierarchy; only a strict subclass yields false.
			Type declType = reader.Method.DeclaringType;
			return declType == null || declType == XtraLocalizerType || !XtraLocalizerType.IsAssignableFrom(declType);
		}
		public static bool Match(Assembly assembly, List<string> errors)
		{
			return ILAnalyzer.Match(badApproaches, assembly, errors, false);
		}
		public static bool Match(Type type, List<string> errors)
		{
			return ILAnalyzer.Match(badApproaches, type, errors, false);
		}
		public static bool Match(MethodInfo method, out string error)
		{
			return ILAnalyzer.Match(badApproaches, method, out error, false);
		}
	}
}
