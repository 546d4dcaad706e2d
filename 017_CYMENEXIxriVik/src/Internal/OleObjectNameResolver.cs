/*
 * Builds the file name for an embedded OLE object from its ProgID and a numeric index. The
 * compatibility mode decides which lookup tables are tried. Word2003 and Word2007 modes consult
 * only the legacy binary-format table, while every other mode also tries the newer-format table.
 * Each table returns null for a ProgID it does not list, which lets the `??` chains fall through
 * to the generic `oleObject{index}.bin` name.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Internal {
	public static class OleObjectNameResolver {
		public static string GenerateFileName(WordCompatibilityMode compatibilityMode, string progId, int index) {
			// In these two modes a newer ProgID such as "Excel.Sheet.12" with index 3 yields
			// "oleObject3.bin" rather than "Microsoft_Excel_Worksheet3.xlsx".
			if (compatibilityMode == WordCompatibilityMode.Word2003 || compatibilityMode == WordCompatibilityMode.Word2007)
				return GenerateCompatibleFileName(progId, index);
			else
				return GenerateCompatibleFileNameCore(progId, index) ?? GenerateExtendedFileNameCore(progId, index) ?? GenerateFallbackFileName(index);
		}
		static string GenerateCompatibleFileName(string progId, int index) {
			return GenerateCompatibleFileNameCore(progId, index) ?? GenerateFallbackFileName(index);
		}
		static string GenerateCompatibleFileNameCore(string progId, int index) {
			// Matching is exact and case-sensitive, and a null ProgID reaches default.
			switch (progId) {
				case "Word.Document.8":
					return $"Microsoft_Word_97_-_2003_Document{index}.doc";
				case "Excel.Sheet.8":
					return $"Microsoft_Excel_97-2003_Worksheet{index}.xls";
				case "PowerPoint.Show.8":
					return $"Microsoft_PowerPoint_97-2003_Presentation{index}.ppt";
				case "Visio.Drawing.11":
					return $"Microsoft_Visio_2003-2010_Drawing{index}.vsd";
				default:
					return null;
			}
		}
		static string GenerateExtendedFileNameCore(string progId, int index) {
			switch (progId) {
				case "Word.Document.12":
					return $"Microsoft_Word_Document{index}.docx";
				case "Word.DocumentMacroEnabled.12":
					return $"Microsoft_Word_Macro-Enabled_Document{index}.docm";
				case "Excel.Sheet.12":
					return $"Microsoft_Excel_Worksheet{index}.xlsx";
				case "Excel.SheetBinaryMacroEnabled.12":
					return $"Microsoft_Excel_Binary_Worksheet{index}.xlsb";
				case "Excel.SheetMacroEnabled.12":
					return $"Microsoft_Excel_Macro-Enabled_Worksheet{index}.xlsm";
				case "PowerPoint.Show.12":
					return $"Microsoft_PowerPoint_Presentation{index}.pptx";
				case "PowerPoint.ShowMacroEnabled.12":
					return $"Microsoft_PowerPoint_Macro-Enabled_Presentation{index}.pptm";
				case "Visio.Drawing.15":
					return $"Microsoft_Visio_Drawing{index}.vsdx";
				case "Visio.DrawingMacroEnabled.15":
					return $"Microsoft_Visio_Macro-Enabled_Drawing{index}.vsdm";
				case "PowerPoint.Slide.12":
					return $"Microsoft_PowerPoint_Slide{index}.sldx";
				case "PowerPoint.SlideMacroEnabled.12":
					return $"Microsoft_PowerPoint_Macro-Enabled_Slide{index}.sldm";
				default:
					return null;
			}
		}
		/// <summary>
		/// The index is inserted unchanged, so -1 gives "oleObject-1.bin".
		/// </summary>
		static string GenerateFallbackFileName(int index) {
			return $"oleObject{index}.bin";
		}
	}
}
