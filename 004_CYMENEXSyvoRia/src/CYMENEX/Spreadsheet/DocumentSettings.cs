/*
 * Groups workbook settings: reference style, pivot field list and image compression flags, link
 * update mode, and get-only calculation, encryption and write-protection options.
 */
namespace CYMENEX.Spreadsheet {
	public interface DocumentSettings {
		bool R1C1ReferenceStyle { get; set; }
		CalculationOptions Calculation { get; }
		EncryptionOptions Encryption { get; }
		bool ShowPivotTableFieldList { get; set; }
		WriteProtectionOptions WriteProtection { get; }
		bool CompressImages { get; set; }
		UpdateLinksMode UpdateLinks { get; set; }
	}
}
