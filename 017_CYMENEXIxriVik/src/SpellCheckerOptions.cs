/*
 * Holds spell-check settings: automatic culture detection, whether no-proof ranges are honoured,
 * and a pair of error-count limits with a flag for clearing errors once the limit is exceeded.
 * Each setter ignores an unchanged value and otherwise raises OnChanged with the property name,
 * old value and new value. ResetCore restores every default through the setters, so only settings
 * that actually differ produce notifications.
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
	#region SpellCheckerOptionsBase
	[
	ComVisible(true),
	]
	public class SpellCheckerOptions : RichEditNotificationOptions {
		#region Fields
		/// <summary>
		/// The limit defaults, 2000 and 1000, are used alike by the field initializers, the
		/// DefaultValue attributes and ResetCore.
		/// </summary>
		const int defaultUpperErrorLimit = 2000;
		const int defaultLowerErrorLimit = 1000;
		#endregion
		/// <summary>
		/// The fields start at their defaults, so a new instance matches the DefaultValue
		/// attributes before any reset.
		/// </summary>
		bool autoDetectDocumentCulture = true;
		bool ignoreNoProof;
		bool clearErrorsAfterLimitExceeded = true;
		int upperErrorLimit = defaultUpperErrorLimit;
		int lowerErrorLimit = defaultLowerErrorLimit;
		#region Properties
		[DefaultValue(true)]
		[Description("Gets or sets whether the spell checker should ignore language settings for document ranges and determine the language automatically.")]
		public bool AutoDetectDocumentCulture {
			get { return autoDetectDocumentCulture; }
			set {
				if (AutoDetectDocumentCulture == value) return;
				bool prevValue = AutoDetectDocumentCulture;
				autoDetectDocumentCulture = value;
				OnChanged("AutoDetectDocumentCulture", prevValue, value);
			}
		}
		[DefaultValue(false)]
		[Description("Gets or sets whether the spell checker should ignore “no-proof” settings for text ranges in a document.")]
		public bool IgnoreNoProof {
			get { return ignoreNoProof; }
			set {
				if (IgnoreNoProof == value) return;
				ignoreNoProof = value;
				// Once the equality check has passed, the previous value of a bool is always the
				// negation of the new one, so no copy is kept.
				OnChanged("IgnoreNoProof", !value, value);
			}
		}
		[DefaultValue(defaultUpperErrorLimit)]
		[Description("Gets or sets the number of errors at which the spell check stops.")]
		public int UpperErrorLimit {
			get { return upperErrorLimit; }
			set {
				if (UpperErrorLimit == value) return;
				int prevUpperErrorLimit = UpperErrorLimit;
				upperErrorLimit = value;
				OnChanged("UpperErrorLimit", prevUpperErrorLimit, UpperErrorLimit);
			}
		}
		[DefaultValue(defaultLowerErrorLimit)]
		[Description("Gets or sets the number of misspelled words at which spell check is resumed after it has been stopped due to the high number of misspellings.")]
		public int LowerErrorLimit {
			get { return lowerErrorLimit; }
			set {
				if (LowerErrorLimit == value) return;
				int prevLowerErrorLimit = LowerErrorLimit;
				lowerErrorLimit = value;
				OnChanged("LowerErrorLimit", prevLowerErrorLimit, LowerErrorLimit);
			}
		}
		[DefaultValue(true)]
		[Description("Specifies whether the spell check stops and the list of misspelled words is cleared when the number of found misspellings exceeds a predefined limit.")]
		public bool ClearErrorsAfterLimitExceeded {
			get { return clearErrorsAfterLimitExceeded; }
			set {
				if (ClearErrorsAfterLimitExceeded == value) return;
				clearErrorsAfterLimitExceeded = value;
				OnChanged("ClearErrorsAfterLimitExceeded", !value, value);
			}
		}
		#endregion
		/// <summary>
		/// Each line goes through its setter. If UpperErrorLimit was the only change, set to 3000,
		/// a reset raises exactly one notification: ("UpperErrorLimit", 3000, 2000).
		/// </summary>
		protected internal override void ResetCore() {
			AutoDetectDocumentCulture = true;
			IgnoreNoProof = false;
			ClearErrorsAfterLimitExceeded = true;
			UpperErrorLimit = defaultUpperErrorLimit;
			LowerErrorLimit = defaultLowerErrorLimit;
		}
	}
	#endregion
}
