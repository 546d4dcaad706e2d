/*
 * Declares a registry that can be activated, deactivated and cleared. It records page index ranges
 * per sheet name and looks a sheet name up by page index.
 */
namespace CYMENEX.SyvoRia.Printing {
	public interface IPrintInfoProvider {
		bool IsActive { get; }
		void Activate();
		void Deactivate();
		void Clear();
		string GetSheetNameByPageIndex(int pageIndex);
		void RegisterInfo(string sheetName, int startPageIndex, int endPageIndex);
	}
}
