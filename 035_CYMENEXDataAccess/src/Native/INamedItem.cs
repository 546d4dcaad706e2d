/*
 * A contract for any item with a string name that can be read and written.
 */
namespace CYMENEX.DataAccess.Native {
	public interface INamedItem {
		string Name { get; set; }
	}
}
