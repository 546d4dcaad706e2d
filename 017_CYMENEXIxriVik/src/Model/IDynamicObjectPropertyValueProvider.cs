/*
 * Declares a dynamic-type instance check and by-name property value retrieval.
 */
namespace CYMENEX.IxriVik.Model {
	public interface IDynamicObjectPropertyValueProvider {
		bool IsDynamicTypeInstance(object instance);
		object GetPropertyValue(object instance, string propertyName);
	}
}
