/*
 * Declares a child object that exposes its parent as an untyped object.
 */
namespace CYMENEX.SyvoRia.Utils {
	public interface ISpreadsheetChildObject {
		object Parent { get; }
	}
}
