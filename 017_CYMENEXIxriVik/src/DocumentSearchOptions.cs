/*
 * Holds one search setting, the longest regular-expression match result that is guaranteed to be
 * returned; its setter reports each real change through OnChanged, and ResetCore restores 128.
 */
using CYMENEX.Utils.Serializing;
using CYMENEX.Data;
using CYMENEX.Office.Core;
using CYMENEX.Pdf.Core;
using CYMENEX.Printing.Core;
using CYMENEX.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
namespace CYMENEX.IxriVik {
	#region SearchOptions
	[
	ComVisible(true),
	]
	public class DocumentSearchOptions : RichEditNotificationOptions {
		#region Fields
		/// <summary>
		/// The value that ResetCore restores and that DefaultValue advertises, so the two must
		/// change together.
		/// </summary>
		const int defaultRegExResultMaxGuaranteedLength = 128;
		#endregion
		int regExResultMaxGuaranteedLength;
		#region Properties
		[DefaultValue(defaultRegExResultMaxGuaranteedLength)]
		[Description("Gets or sets the maximum length of a string that can be obtained in a regular expression search.")]
		public int RegExResultMaxGuaranteedLength {
			get { return regExResultMaxGuaranteedLength; }
			set {
				// Assigning the current value does nothing, so no change notification fires.
				if (regExResultMaxGuaranteedLength == value) return;
				int prevRegExResultMaxGuaranteedLength = regExResultMaxGuaranteedLength;
				regExResultMaxGuaranteedLength = value;
				OnChanged("RegExResultMaxGuaranteedLength", prevRegExResultMaxGuaranteedLength, value);
			}
		}
		#endregion
		/// <summary>
		/// Goes through the property, so a reset from 500 raises OnChanged with 500 as the old
		/// value and 128 as the new one.
		/// </summary>
		protected internal override void ResetCore() {
			RegExResultMaxGuaranteedLength = defaultRegExResultMaxGuaranteedLength;
		}
	}
	#endregion
}
