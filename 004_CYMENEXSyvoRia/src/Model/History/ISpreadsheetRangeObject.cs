/*
 * Object that exposes a CellRange and a RangeChanged event.
 */
using System;
namespace CYMENEX.SyvoRia.Model.History {
	public interface ISpreadsheetRangeObject {
		CellRange Range { get; }
		event CellRangeChangedEventHandler RangeChanged;
	}
}
