/*
 * Host collection of diagram items that supports appending, removing, and inserting at an index.
 */
namespace CYMENEX.Diagram.Core.Native {
	public interface IItemsHost {
		void Add(IDiagramItem item);
		void Remove(IDiagramItem item);
		void Insert(int index, IDiagramItem item);
	}
}
