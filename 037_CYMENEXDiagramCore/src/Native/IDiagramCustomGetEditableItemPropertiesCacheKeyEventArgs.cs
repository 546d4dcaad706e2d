/*
 * Lets a handler supply a cache key for an item's editable properties.
 */
namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramCustomGetEditableItemPropertiesCacheKeyEventArgs {
		IDiagramItem Item { get; }
		object CacheKey { get; set; }
	}
}
