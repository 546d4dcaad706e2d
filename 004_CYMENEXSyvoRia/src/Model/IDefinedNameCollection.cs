/*
 * Enumerable defined names with a count, lookups by name, scope or instance, clearing, and an add
 * that bypasses history and notifications.
 */
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	public interface IDefinedNameCollection : IEnumerable<DefinedNameBase> {
		int Count { get; }
		bool TryGetItemByName(string name, out DefinedNameBase result);
		bool Contains(ScopedName name);
		bool Contains(DefinedName definedName);
		bool Contains(string name, int scope);
		int AddWithoutHistoryAndNotifications(DefinedNameBase item);
		void Clear();
	}
}
