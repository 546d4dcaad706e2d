/*
 * Declares a binary calculation that combines two VariantValues into one.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface ICombinedVariantArrayItemCalculator {
		VariantValue Calculate(VariantValue firstValue, VariantValue secondValue);
	}
}
