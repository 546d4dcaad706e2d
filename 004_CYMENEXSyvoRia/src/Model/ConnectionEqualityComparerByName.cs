/*
 * Treats two connections as equal when their names match under the invariant culture ignoring
 * case, so "Sales" equals "SALES". Two null connections are equal. GetHashCode gives 0 for a null
 * name, which fits with Equals.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
	class ConnectionEqualityComparerByName : IEqualityComparer<Connection> {
		public static ConnectionEqualityComparerByName Instance { get; } = new ConnectionEqualityComparerByName();
		public bool Equals(Connection c1, Connection c2) {
			if (c2 == null && c1 == null)
				return true;
			if (c1 == null || c2 == null)
				return false;
			if (string.Compare(c1.Name, c2.Name, StringComparison.InvariantCultureIgnoreCase) == 0)
				return true;
			else
				return false;
		}
		public int GetHashCode(Connection connection) {
			return connection.Name != null ? StringComparer.InvariantCultureIgnoreCase.GetHashCode(connection.Name) : 0;
		}
	}
}
