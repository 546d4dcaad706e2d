using System;

namespace CYMENEX.XtraTreeMap
{
	/// <summary>
	/// Represents a collection of legends.
	/// </summary>
	public class LegendCollection : ElementNotificationCollection<LegendBase> {

		/// <summary>
		/// Initializes a new instance of the LegendCollection class.
		/// </summary>
		public LegendCollection() {
		}

		/// <summary>
		/// Assigns all the LegendCollection class properties and fields using the values of another legend collection.
		/// </summary>
		/// <param name="collection">A <see cref="LegendCollection">LegendCollection</see> containing the legends whose members will be added to the current legend collection.</param>
		public void Assign(LegendCollection collection) {
			// A null collection throws; an empty collection just clears this one.
			if(collection == null)
				throw new ArgumentException(null, "collection");
			OnClear();
			InnerList.Clear();
			for(int i = 0; i < collection.Count; i++) {
				// Each legend is cloned through its own factory and then assigned, so this
				// collection never shares legend instances with the source.
				LegendBase v = collection[i].CreateObjectForClone();
				v.Assign(collection[i]);
				OnInsert(InnerList.Count, v);
				InnerList.Add(v);
			}
		}
	}
}
