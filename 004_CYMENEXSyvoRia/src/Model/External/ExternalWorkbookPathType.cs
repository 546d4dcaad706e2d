/*
 * Path kinds for external workbooks numbered 0 to 7, with Missing last.
 */
namespace CYMENEX.SyvoRia.Model.External {
	public enum ExternalWorkbookPathType {
		Absolute = 0,
		Relative = 1,
		UNCVolume = 2,
		Startup = 3,
		AlternativeStartup = 4,
		Library = 5,
		TransferProtocol = 6,
		Missing = 7,
	}
}
