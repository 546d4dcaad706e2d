/*
 * Class-level attribute, allowed once per class, that carries one IxriVikStringId set in its
 * constructor and exposed read-only through StringId.
 */
using System;
using CYMENEX.IxriVik.Localization;

namespace CYMENEX.IxriVik.Internal {
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = false)]
	public class SubstituteMenuCaptionStringIdAttribute : Attribute {
		readonly IxriVikStringId stringId;
		public SubstituteMenuCaptionStringIdAttribute(IxriVikStringId stringId) {
			this.stringId = stringId;
		}
		public IxriVikStringId StringId { get { return stringId; } }
	}
}
