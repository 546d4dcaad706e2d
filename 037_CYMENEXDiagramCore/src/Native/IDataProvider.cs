/*
 * Supplies source items, the connections between them, and the children of a given parent.
 */
using System.Collections.Generic;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDataProvider {
		IEnumerable<object> Items { get; }
		IEnumerable<ConnectionInfo> GetConnections();
		IEnumerable<object> GetChildren(object parent);
	}
}
