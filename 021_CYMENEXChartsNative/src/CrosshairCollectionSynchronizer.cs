/*
 * Makes the slave list follow the master list's items and order, while B items that are not of
 * type D stay in place.
 */
namespace CYMENEX.Charts.Native;

public class CrosshairCollectionSynchronizer<D, B>
		where D : class, B
		where B : class {
	public void Synchronize(IList<D> masterCollection, IList<B> slaveCollection) {
		// Walking backwards keeps removals from shifting the items still to be checked; D items
		// not in the master are dropped.
		for(int i = slaveCollection.Count - 1; i >= 0; i--) {
			D drawingProvider = slaveCollection[i] as D;
			if(drawingProvider != null) {
				if(!masterCollection.Contains(drawingProvider))
					slaveCollection.Remove(drawingProvider);
			}
		}
		// Each master item is moved to or inserted at its master index; with distinct master
		// items, slots 0 to master Count minus 1 then match the master.
		for(int i = 0; i < masterCollection.Count; i++) {
			D drawingProvider = masterCollection[i];
			int index = slaveCollection.IndexOf(drawingProvider);
			if(index != i) {
				if(index != -1)
					slaveCollection.Remove(drawingProvider);
				if(i >= slaveCollection.Count)
					slaveCollection.Add(drawingProvider);
				else
					slaveCollection.Insert(i, drawingProvider);
			}
		}
	}
}
