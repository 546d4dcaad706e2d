/*
 * A contract for adding a reference to an object and removing one.
 */
namespace CYMENEX.DataAccess.Native {
	public interface IReferenceCountObject {
		void AddReference();
		void RemoveReference();
	}
}
