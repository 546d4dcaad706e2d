/*
 * Collection of ExternalWorksheet items that can copy from another collection, with lookup by
 * index or name, sheet-index search, sub-range extraction and per-item iteration.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office;
namespace CYMENEX.SyvoRia.Model.External {
	#region IExternalWorksheetCollection
	public interface IExternalWorksheetCollection : ICollection<ExternalWorksheet>, ISupportsCopyFrom<IExternalWorksheetCollection> {
		ExternalWorksheet this[int index] { get; }
		ExternalWorksheet this[string name] { get; }
		List<ExternalWorksheet> GetRange();
		/// <summary>
		/// Returns the sheets between two named sheets; the parameterless overload takes no bounds.
		/// </summary>
		List<ExternalWorksheet> GetRange(string startSheetName, string endSheetName);
		int GetSheetIndexByName(string sheetName);
		void ForEach(Action<ExternalWorksheet> action);
	}
	#endregion
}
