/*
 * Converts between short protection-type codes and DocumentProtectionType values in both
 * directions; codes 2, 3 and 4 round-trip, and any other code reads back as None.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.Doc {
	public static class DocumentProtectionTypeCalculator {
		public static DocumentProtectionType CalcRangePermissionProtectionType(short protectionTypeCode) {
			switch (protectionTypeCode) {
				case 4: return DocumentProtectionType.ReadOnly;
				case 3: return DocumentProtectionType.AllowComments;
				case 2: return DocumentProtectionType.FillingInForms;
				default: return DocumentProtectionType.None;
			}
		}
		/// <summary>
		/// None encodes as 1 and any unlisted value as 0; both decode back to None through the
		/// default case.
		/// </summary>
		public static short CalcRangePermissionProtectionTypeCode(DocumentProtectionType type) {
			switch (type) {
				case DocumentProtectionType.None: return 1;
				case DocumentProtectionType.ReadOnly: return 4;
				case DocumentProtectionType.AllowComments: return 3;
				case DocumentProtectionType.FillingInForms: return 2;
				default: return 0;
			}
		}
	}
}
