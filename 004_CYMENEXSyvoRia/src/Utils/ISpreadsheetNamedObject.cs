/*
 * Declares a named object that exposes its name and a NameChanged event.
 */
namespace CYMENEX.SyvoRia.Utils {
	#region ISpreadsheetNamedObject

	public interface ISpreadsheetNamedObject {
		string Name { get; }
		event NameChangedEventHandler NameChanged;
	}
	#endregion
}
