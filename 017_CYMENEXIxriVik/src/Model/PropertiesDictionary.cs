/*
 * Stores values keyed by Properties through a private comparer that matches keys with == and
 * hashes each key as its int cast; every instance gets the one shared comparer.
 */
using System.Collections.Generic;
using System.Collections;

namespace CYMENEX.IxriVik.Model {
	#region PropertiesDictionary
	public class PropertiesDictionary<T> : Dictionary<Properties, T> {
		#region Inner class
		class EqualityComparer : IEqualityComparer<Properties> {
			internal static EqualityComparer Default = new EqualityComparer();
			public bool Equals(Properties x, Properties y) {
				return x == y;
			}
			public int GetHashCode(Properties obj) {
				return (int)obj;
			}
		}
		#endregion
		public PropertiesDictionary()
			: base(PropertiesDictionary<T>.EqualityComparer.Default) {
		}
	}
	#endregion
}
