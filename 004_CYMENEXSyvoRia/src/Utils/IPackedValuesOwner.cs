/*
 * Declares an owner of packed values of type T within a document model.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Utils {
	public interface IPackedValuesOwner<T> {
		DocumentModel DocumentModel { get; }
		T PackedValues { get; set; }
	}
}
