/*
 * Holds a source string and its highlight ranges; GetText returns the text of one range, or null
 * when there are no ranges, no source, or the range falls outside the source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;

namespace CYMENEX.Utils.Paint {
	public class DisplayTextHighlightRangeArgs {
		public string Source { get; set; }
		public IList<CYMENEX.Data.DisplayTextHighlightRange> Ranges { get; set; }

		public bool IsEmpty {
			get {
				return Ranges == null
					|| Ranges.Count == 0
					|| string.IsNullOrEmpty(this.Source);
			}
		}

		public string GetText(int rangeIndex) {
			if(Ranges == null
				|| rangeIndex >= Ranges.Count
				|| string.IsNullOrEmpty(this.Source)
			)
				return null;

			var range = Ranges[rangeIndex];
			if(range.Start < 0
				|| range.Length < 1
				|| range.Start >= Source.Length
			)
				return null;

			// The length is clipped to the end of Source: with a 10-character source, Start 8 and
			// Length 5 give the last 2 characters.
			return this.Source.Substring(range.Start, Math.Min(Source.Length - range.Start, range.Length));
		}
	}
}
