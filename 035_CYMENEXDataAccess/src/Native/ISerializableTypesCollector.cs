/*
 * A contract that exposes a HashSet of System.Type values, so adding the same type twice keeps
 * only one entry.
 */
using System.Collections.Generic;
namespace CYMENEX.DataAccess.Native {
	public interface ISerializableTypesCollector {
		HashSet<System.Type> SerializableTypes { get; }
	}
}
