/*
 * Detects calls to the single-argument Enumerable.Count<T> and Enumerable.Any<T> in IL, at
 * assembly, type or single-method scope. Both patterns share the IsNotICollectionOperand
 * false-positive check. That check looks at the instruction that loaded the call's source and
 * tests whether its static type implements ICollection. The patterns and their check are built
 * once in the static constructor and shared by all three Match overloads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using CYMENEX.Utils.MVVM.Internal;
using ILReader = CYMENEX.Utils.MVVM.Internal.ILReader;

namespace CYMENEX.Utils.Internal
{
	/// <summary>
	/// This class provides the IL code analyzer that finds Linq's Enumerable usages (.Count() or Any()).
	/// This class is intended only for internal use.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), DXBrowsable(false)]
	public static class LinqUsageDetector
	{
		static readonly ILReader.Pattern[] badApproaches;
		static readonly Type EnumerableType;
		static readonly Type ICollectionType;
		/// <summary>
		/// Instruction that GetPrevInstruction returns after a short branch or an array element
		/// load; its typeof(object) operand makes GetOperandType yield object.
		/// </summary>
		static readonly ILReader.Instruction SkipStub;

		static LinqUsageDetector()
		{
			EnumerableType = typeof(System.Linq.Enumerable);
			ICollectionType = typeof(System.Collections.ICollection);
			SkipStub = new ILReader.Instruction(0, OpCodes.Nop, typeof(object));
			badApproaches = new ILReader.Pattern[]
			{
				GetEnumerableCountPattern().WithFalsePositive(IsNotICollectionOperand),
				GetEnumerableAnyPattern().WithFalsePositive(IsNotICollectionOperand)
			};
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

		static ILReader.Pattern GetEnumerableCountPattern()
		{
			return new ILReader.Pattern(new Func<ILReader.Instruction, bool>[]{ 
					i => ILAnalyzer.IsCall(i.OpCode) && IsEnumerableCountMethod(i.Operand as MethodBase)
				});
		}
		static ILReader.Pattern GetEnumerableAnyPattern()
		{
			return new ILReader.Pattern(new Func<ILReader.Instruction, bool>[]{ 
					i => ILAnalyzer.IsCall(i.OpCode) && IsEnumerableAnyMethod(i.Operand as MethodBase)
				});
		}
		#region RuleModifications
		/// <summary>
		/// Accepts only Enumerable.Count with one generic argument and one parameter, so the
		/// overload taking a predicate is not matched.
		/// </summary>
		static bool IsEnumerableCountMethod(MethodBase method)
		{
			if (!method.IsGenericMethod)
				return false;
			if (method.GetGenericArguments().Length != 1)
				return false;
			if (method.Name != "Count" || method.DeclaringType != EnumerableType)
				return false;
			return method.GetParameters().Length == 1;
		}
		/// <summary>
		/// Same shape test as for Count: only Any without a predicate is matched.
		/// </summary>
		static bool IsEnumerableAnyMethod(MethodBase method)
		{
			if (!method.IsGenericMethod)
				return false;
			if (method.GetGenericArguments().Length != 1)
				return false;
			if (method.Name != "Any" || method.DeclaringType != EnumerableType)
				return false;
			return method.GetParameters().Length == 1;
		}
		internal static bool IsNotICollectionOperand(ILReader.Instruction[] captures, ILReader reader)
		{
			// For a call like list.Count(), this is normally the ldarg, ldloc, ldfld or call that
			// put list on the stack.
			ILReader.Instruction ldargInstruction = GetPrevInstruction(reader.Instructions, captures[0]);
			Type operandType = GetOperandType(ldargInstruction);
			// Returns true when the operand's static type does not implement ICollection. A
			// SkipStub operand gives object, which does not, so those calls also return true. An
			// instruction whose type can't be worked out throws NotSupportedException.
			if (operandType != null)
				return !ICollectionType.IsAssignableFrom(operandType);
			throw new NotSupportedException(ldargInstruction.ToString());
		}
		static ILReader.Instruction GetPrevInstruction(ILReader.Instruction[] instructions, ILReader.Instruction call)
		{
			// Steps back one instruction from the call. An ldind_Ref there means the value came
			// through a reference, so the instruction before it is used instead. A short branch or
			// an array element load returns SkipStub.
			int callIndex = Array.IndexOf(instructions, call);
			ILReader.Instruction prevInstruction = instructions[callIndex - 1];
			if (prevInstruction.OpCode == OpCodes.Ldind_Ref)
				prevInstruction = instructions[callIndex - 2];
			if (prevInstruction.OpCode == OpCodes.Br_S || prevInstruction.OpCode == OpCodes.Ldelem_Ref)
				return SkipStub;
			return prevInstruction;
		}
		/// <summary>
		/// Tries field, property, parameter, local and Type operands in that order, then a call's
		/// return type. Constant loads and operand-less instructions fall through to null.
		/// </summary>
		static Type GetOperandType(ILReader.Instruction instruction)
		{
			object operand = instruction.Operand;
			FieldInfo field = operand as FieldInfo;
			if (field != null) return field.FieldType;
			PropertyInfo property = operand as PropertyInfo;
			if (property != null) return property.PropertyType;
			ParameterInfo parameter = operand as ParameterInfo;
			if (parameter != null) return parameter.ParameterType;
			LocalVariableInfo variable = operand as LocalVariableInfo;
			if (variable != null) return variable.LocalType;
			Type type = operand as Type;
			if (type != null) return type;
			if (ILAnalyzer.IsCall(instruction.OpCode))
			{
				return (operand as MethodInfo).ReturnType;
			}
			return null;
		}
		#endregion
	}
}
