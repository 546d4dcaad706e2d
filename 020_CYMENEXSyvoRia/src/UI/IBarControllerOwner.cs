/*
 * Contract for an object that exposes a settable spreadsheet bar controller.
 */
using CYMENEX.XtraBars;

namespace CYMENEX.SyvoRia.UI {
	public interface IBarControllerOwner {
		SpreadsheetBarController BarController { get; set; }
	}
}
