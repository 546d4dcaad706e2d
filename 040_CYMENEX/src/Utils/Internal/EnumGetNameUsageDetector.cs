/*
 * Finds calls to Enum.GetName on an enum given by typeof. The pattern matches the ldtoken,
 * GetTypeFromHandle and GetName instructions that typeof(E) followed by Enum.GetName compiles to,
 * and IsEnumWithoutDuplicated is attached as its false-positive check.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using CYMENEX.Utils.MVVM.Internal;
namespace CYMENEX.Utils.Internal
{
	/// <summary>
	/// This class provides the IL code analyzer that finds enumerations duplicated values in GetName approach.
	/// This class is intended only for internal use.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), DXBrowsable(false)]
	public static class EnumGetNameUsageDetector
	{
		/// <summary>
		/// Looked up by exact parameter list, so only the two-argument GetName and the
		/// handle-to-type call are matched.
		/// </summary>
		static readonly MethodBase mi_GetName = typeof(Enum).GetMethod("GetName", new Type[] { typeof(Type), typeof(object) });
		static readonly MethodBase mi_GetTypeFromHandle = typeof(Type).GetMethod("GetTypeFromHandle", new Type[] { typeof(RuntimeTypeHandle) });

		[System.Security.SecuritySafeCritical]
		public static bool Match(Assembly assembly, List<string> errors)
		{
			return ILAnalyzer.Match(new ILReader.Pattern[] { GetEnumGetNameUsage() }, assembly, errors, false);
		}

		static ILReader.Pattern GetEnumGetNameUsage()
		{
			return new ILReader.Pattern(new Func<ILReader.Instruction, bool>[]{ 
					i => i.OpCode == OpCodes.Ldtoken && i.Operand is Type && ((Type)i.Operand).IsEnum, 
					i => ILAnalyzer.IsCall(i.OpCode) && i.Operand is MethodBase && ILAnalyzer.IsSameMethod(mi_GetTypeFromHandle, (MethodBase)i.Operand),
					i => ILAnalyzer.IsCall(i.OpCode) && i.Operand is MethodBase && ILAnalyzer.IsSameMethod(mi_GetName, (MethodBase)i.Operand)
				}).WithFalsePositive(IsEnumWithoutDuplicated);
		}
		/// <summary>
		/// Reads the enum type from the first captured instruction, the ldtoken. An enum's members
		/// are its public static fields of its own type, and their values are widened to long so
		/// every underlying type fits one set. For enum { A = 1, B = 2, C = 1 }, the add of C's 1
		/// fails and the method returns false; only all-distinct values return true.
		/// </summary>
		internal static bool IsEnumWithoutDuplicated(ILReader.Instruction[] captures, ILReader reader)
		{
			Type enumType = captures[0].Operand as Type;
			var fields = enumType.GetFields(BindingFlags.Static | BindingFlags.Public);
			var hashset = new HashSet<long>();
			for (int i = 0; i < fields.Length; i++)
			{
				if (fields[i].FieldType == enumType)
				{
					long value = Convert.ToInt64(fields[i].GetValue(null));
					if (!hashset.Add(value))
						return false;
				}
			}
			return true;
		}
	}
}
