/*
 * Generic summary-menu contract over a struct T: it lists candidate summary types and the current
 * one, adds check items, and tests whether a type can be created.
 */
using System;
namespace CYMENEX.Utils.Menu {
	public interface ISupportSummaryMenu<T> where T : struct {
		CYMENEX.XtraEditors.Repository.RepositoryItem Editor { get; }
		Type ObjectType { get; }
		T[] PermanentSummaryTypes { get; }
		T[] SumSummaryTypes { get; }
		T[] ComparableSummaryTypes { get; }
		T SummaryType { get; }
		void AddMenuCheckItem(T sumType, bool enabled);
		bool CanCreateItem(T sumType);
	}
}
