/*
 * Model exposing a single IPropertiesProvider for its properties.
 */
namespace CYMENEX.Diagram.Core.Native {
	public interface IMultiModel {
		IPropertiesProvider PropertiesProvider { get; }
	}
}
