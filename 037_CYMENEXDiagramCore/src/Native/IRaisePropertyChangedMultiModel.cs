/*
 * Multi-model that can also raise a property-changed notification by property name.
 */
namespace CYMENEX.Diagram.Core.Native {
	public interface IRaisePropertyChangedMultiModel : IMultiModel {
		void RaisePropertyChanged (string propertyName);
	}
}
