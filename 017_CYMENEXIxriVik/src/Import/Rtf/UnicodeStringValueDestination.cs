/*
 * Base for destinations whose value is plain text built from the characters they receive, with
 * null characters stored as underscores.
 */
#region Using Directives

using System;
using System.Linq;
using System.Text;

#endregion

namespace CYMENEX.IxriVik.Import.Rtf {
	#region UnicodeStringValueDestination
	public abstract class UnicodeStringValueDestination : StringValueDestinationBase {
		#region static
		const char emptyChar = '\0';
		const char lowbar = '_';
		protected internal abstract UnicodeStringValueDestination CreateEmptyClone();
		#endregion
		StringBuilder value = new StringBuilder();
		protected UnicodeStringValueDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		/// <summary>
		/// Trailing semicolons are trimmed on every read; the stored text keeps them.
		/// </summary>
		public override string Value { get { return value.ToString().TrimEnd(';'); } }
		#region Process
		protected override void ProcessCharCore(char ch) {
			if (ch != emptyChar)
				value.Append(ch);
			else
				value.Append(lowbar);
		}
		#endregion
		protected override DestinationBase CreateClone() {
			UnicodeStringValueDestination clone = CreateEmptyClone();
			// The clone shares this StringBuilder rather than copying it, so characters received
			// by the clone and by the original accumulate in one value.
			clone.value = this.value;
			return clone;
		}
	}
	#endregion
}
