/*
 * Declares a read-only error descriptor: type, name, description and a VariantValue.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface ICellError {
		ModelCellErrorType Type { get; }
		string Name { get; }
		string Description { get; }
		VariantValue Value { get; }
	}
}
