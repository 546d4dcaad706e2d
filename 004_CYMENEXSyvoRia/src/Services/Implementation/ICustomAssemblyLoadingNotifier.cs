/*
 * Declares one method that raises custom assembly loading with the given event arguments, leaving
 * it to the implementation to decide who is notified.
 */
namespace CYMENEX.SyvoRia.Services.Implementation {
	using CYMENEX.Office;
	using CYMENEX.Services;
	using CYMENEX.Spreadsheet;
	using CYMENEX.SyvoRia.Internal;
	using CYMENEX.SyvoRia.Scripting.Server;
	using CYMENEX.SyvoRia.Services.Implementation;
	public interface ICustomAssemblyLoadingNotifier {
		void RaiseCustomAssemblyLoading(SpreadsheetCustomAssemblyLoadingEventArgs args);
	}
}
