/*
 * Finds runs of zero-width characters that follow a visible character and treats each run as a
 * ligature. The visible character's bounds are split evenly across the run, so every character in
 * it gets its own caret rectangle.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CYMENEX.IxriVik.Unicode;

namespace CYMENEX.IxriVik.Layout.Export {
	static class BoxMeasurerExt {
		/// <summary>
		/// Yields inclusive index pairs from the base character to the last zero-width one. For
		/// widths 5,0,0,7,0 it yields (0,2) and then (3,4) after the loop. A zero run starting at
		/// index 0 has no base character, so it is skipped.
		/// </summary>
		public static IEnumerable<Pair<int, int>> GetPositionsForLigatures(this IEnumerable<int> widths) {
			int from = -1;
			int i = -1;
			bool prevWidthIsZero = false;
			foreach (var w in widths) {
				i++;
				var currentWidthIsZero = w == 0;
				if (prevWidthIsZero == currentWidthIsZero) continue;
				if (!prevWidthIsZero && currentWidthIsZero) {
					if (i > 0)
						from = i - 1;
					prevWidthIsZero = true;
				}
				else if (prevWidthIsZero && !currentWidthIsZero) {
					if (from >= 0)
						yield return new Pair<int, int>(from, i - 1);
					prevWidthIsZero = false;
					from = -1;
				}
			}
			if (from >= 0)
				yield return new Pair<int, int>(from, i);
		}
		public static void EstimateCaretPositionsForLigatures(Rectangle[] characterBounds, bool rtl) {
			var widths = characterBounds.Select(r => r.Width);
			foreach (var pair in GetPositionsForLigatures(widths))
				AdjustCharacterBoundsForLigature(characterBounds, pair.First, pair.Second, rtl);
		}
		private static void AdjustCharacterBoundsForLigature(Rectangle[] characterBounds, int from, int to, bool rtl) {
			int difference = to - from + 1;
			Rectangle[] rectangles = CYMENEX.Office.Utils.RectangleUtils.SplitHorizontally(characterBounds[from], difference);
			for (int i = 0; i < difference; i++)
				characterBounds[i + from] = rectangles[rtl ? difference - i - 1 : i];
		}
	}
}
