/*
 * Settable pair made of a general table cache and a collection of page field caches.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IPivotRelativeColumnRowCache {
		ITableRelativeColumnRowCache GeneralCache { get; set; }
		PivotPageFieldsCacheCollection PageFieldsCaches { get; set; }
	}
}
