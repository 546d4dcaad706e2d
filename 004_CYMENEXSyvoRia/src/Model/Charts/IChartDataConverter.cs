/*
 * Declares one conversion from a VariantValue to a plain object.
 */
namespace CYMENEX.SyvoRia.Model.Charts {
	public interface IChartDataConverter {
		object ConvertSingleValue(VariantValue value);
	}
}
