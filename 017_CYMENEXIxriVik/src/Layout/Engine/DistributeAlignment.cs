/*
 * Splits a paragraph's text into runs that take part in distributed or Thai distributed alignment
 * and runs that do not. Each run is handed, in order, to one of two callbacks.
 * GetSplittingPositions yields run boundaries, each with a flag for the run ending there, and
 * TryProcessDistributed turns consecutive boundaries into substrings.
 */
using System;
using System.Collections.Generic;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Unicode;

namespace CYMENEX.IxriVik.Layout.Engine {
	internal static class DistributeAlignment {
		private struct DistributedPos {
			public readonly int Index;
			public readonly bool Distribute;

			public DistributedPos(int index, bool distribute) {
				Index = index;
				Distribute = distribute;
			}
		}

		/// <summary>
		/// Each distributable character ends a run of its own, while a stretch of other characters
		/// forms one non-distributed run. Combining characters never start a boundary, so they stay
		/// with the run before them. For "aXY" with only 'a' distributable, the yields are (1,
		/// true) and (3, false).
		/// </summary>
		static IEnumerable<DistributedPos> GetSplittingPositions(string text, ParagraphAlignment alignment) {
			bool? lastDistribute = null;
			for (int i = 0; i < text.Length; i++) {
				char c = text[i];
				if (CharTable.IsCombiningChar(c))
					continue;
				if ((alignment == ParagraphAlignment.Distribute && CharTable.AllowDistribute(c)) || 
					(alignment == ParagraphAlignment.ThaiDistribute && CharTable.AllowThaiDistribute(c))) {
					if (lastDistribute.HasValue) 
						yield return new DistributedPos(i, lastDistribute.Value);
					else if (i > 0) 
						yield return new DistributedPos(i, false);
					lastDistribute = true;
				}
				else if (lastDistribute.HasValue && lastDistribute.Value) {
					yield return new DistributedPos(i, lastDistribute.Value);
					lastDistribute = false;
				}
			}
			if (lastDistribute.HasValue)
				yield return new DistributedPos(text.Length, lastDistribute.Value);
		}

		public static bool TryProcessDistributed(string text, ParagraphAlignment alignment, Action<string> processNotDistributed, Action<string> processDistributed) {
			if (string.IsNullOrEmpty(text))
				return false;
			if (alignment != ParagraphAlignment.Distribute && alignment != ParagraphAlignment.ThaiDistribute)
				return false;
			int notDistributedTextLength = 0;
			foreach (DistributedPos pos in GetSplittingPositions(text, alignment)) {
				if (pos.Index <= notDistributedTextLength)
					continue;
				string s = text.Substring(notDistributedTextLength, pos.Index - notDistributedTextLength);
				if (pos.Distribute)
					processDistributed(s);
				else
					processNotDistributed(s);
				notDistributedTextLength = pos.Index;
			}
			// False when no boundary past offset 0 was produced, for example when no character is
			// distributable.
			if (notDistributedTextLength == 0)
				return false;
			return true;
		}
	}
}
