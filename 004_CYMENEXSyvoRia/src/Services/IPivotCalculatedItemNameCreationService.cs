/*
 * Declares a naming service for pivot calculated items with a settable prefix. It generates new or
 * unique names against an array of existing names.
 */
namespace CYMENEX.SyvoRia.Services {
	public interface IPivotCalculatedItemNameCreationService {
		string Prefix { get; set; }
		string GetNewName(string[] existingNames);
		string GetUniqueName(string name, string[] existingNames);
		string GetUniqueName(string[] existingNames);
	}
}
