/*
 * Reference editor owner with a range selection list, settable activation and text, and events for
 * activation changes, edit value changes and collapse button clicks.
 */
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	#region IReferenceEditControllerOwner
	public interface IReferenceEditControllerOwner {
		List<CellRange> Selection { get; }
		bool Activated { get; set; }
		string Text { get; set; }
		event System.EventHandler ActivatedChanged;
		event System.EventHandler EditValueChanged;
		event System.EventHandler CollapseButtonClick;
	}
	#endregion
}
