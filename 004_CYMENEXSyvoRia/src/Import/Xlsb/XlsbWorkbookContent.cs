/*
 * Xlsb import types: external link kinds, a command return code, and IContentBuilder, which
 * exposes the document model, a sheet table, the current table and worksheet, logging and
 * invalid-file reporting.
 */
using System.Collections.Generic;
using CYMENEX.Common;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Services;

namespace CYMENEX.SyvoRia.Import.Xlsb {
	#region ExternalLinkType
	public enum ExternalLinkType {
		Workbook,
		DDE,
		OLE
	}
	#endregion

	public enum XlsbCommandReturnCode {
		None = 0, // No result.
		/// <summary>
		/// Numbered implicitly as 1.
		/// </summary>
		ExitFromNode // Exit from node.
	}

	#region IContentBuilder
	public interface IContentBuilder {
		bool ValidateFormula { get; }
		DocumentModel DocumentModel { get; }

		void LogMessage(LogCategory category, string message);
		/// <summary>
		/// The indexer throws KeyNotFoundException on a missing key; TryGetValue avoids that.
		/// </summary>
		Dictionary<int, int> BoundSheetTable { get; }
		Table ActiveTable { get; set; }
		Worksheet CurrentWorksheet { get; set; }

		/// <summary>
		/// Declared void, so the compiler treats code after this call as reachable.
		/// </summary>
		void ThrowInvalidFile(string message);
	}
	#endregion
}
