/*
 * Declares a text source for analysis that exposes its length, its whole or positional text,
 * right-to-left hints, and marked positions.
 */
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Unicode.TextAnalyzer {
	public interface ITextExtractor {
		int TextLength { get; }
		bool FirstRunIsRtl { get; }

		string GetTextAtPosition(int position);
		string GetText();
		bool PotentiallyHasRtl();
		IReadOnlyList<int> GetMarkedPositions();
	}
}
