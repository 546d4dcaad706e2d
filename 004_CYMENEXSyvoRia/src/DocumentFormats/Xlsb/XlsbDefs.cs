/*
 * Converts page margins given in inches to model units. Also holds the size limits and forbidden
 * worksheet-name characters used by the binary workbook code.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.XtraExport.Xls;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using xl = CYMENEX.Export.Xl;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public static class XlsbMarginsHelper {
		public static int GetMargin(XlsbContentBuilder contentBuilder, double margin, double defaultMargin) {
			// A margin below 0 or at 49 or more is replaced by defaultMargin before conversion.
			// The converted float is then rounded to the nearest int.
			if(margin < 0 || margin >= 49)
				margin = defaultMargin;
			return (int)Math.Round(contentBuilder.DocumentModel.UnitConverter.InchesToModelUnitsF((float)margin));
		}
	}
	public static class XlsbDefs {
		public const int MaxColumnCount = 0x4000;
		public const int MaxColumnIndex = 0x3fff;
		public const int MaxRowCount = 0x100000;
		public const int MaxRowIndex = 0xfffff;
		public const int MaxDataValidationSqRefCount = 8192;
		/// <summary>
		/// Equals MaxColumnCount, one past MaxColumnIndex, so it can never be a real column index.
		/// </summary>
		public const int FullRangeColumnIndex = 0x4000;
		public const int WorksheetNameMaxLength = 31;
		public const int MaxExternalWorksheetsCount = 0xfffe;
		public const int MaxExternalWorksheetIndex = 0xfffd;
		public static char[] WorksheetNameProhibitedChars = new char[] { ':', '\\', '*', '?', '/', '[', ']', '\0', '\x0003' };
	}
}
