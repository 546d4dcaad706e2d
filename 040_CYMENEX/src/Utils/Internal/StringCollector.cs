using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using CYMENEX.Utils.MVVM.Internal;
using ILReader = CYMENEX.Utils.MVVM.Internal.ILReader;
namespace CYMENEX.Utils.Internal
{
	/// <summary>
	/// This class provides the IL code analyzer to find all constant strings in assembly and types
	/// This class is intended only for internal use.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), DXBrowsable(false)]
	public static class StringCollector
	{
		/// <summary>
		/// One shared instance is returned for every miss and every failure, so callers must not
		/// add to the returned set.
		/// </summary>
		static readonly HashSet<string> Empty = new HashSet<string>();
		static readonly ILReader.Pattern ldStrPattern = new ILReader.Pattern(new Func<ILReader.Instruction, bool>[]{
					i => i.OpCode == OpCodes.Ldstr
				});

		public static HashSet<string> Collect(MethodInfo method)
		{
			try
			{
				var reader = new ILReader(method);
				// After a successful Match, Captures holds the ldstr instructions of this method.
				if (!ldStrPattern.Match(reader))
					return Empty;
				var result = new HashSet<string>();
				foreach (var instruction in ldStrPattern.Captures)
				{
					string value = instruction.Operand as string;
					// The set removes repeated literals. Null operands are skipped.
					if (value != null) result.Add(value);
				}
				return result;
			}
			catch { }
			return Empty;
		}
	}
}
