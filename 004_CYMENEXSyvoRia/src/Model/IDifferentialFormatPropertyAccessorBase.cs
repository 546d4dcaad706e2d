/*
 * Splits a differential format accessor into an untyped apply check and a typed value read, so
 * callers can test apply without knowing TValue.
 */
using CYMENEX.Export.Xl;
namespace CYMENEX.SyvoRia.Model {
	public interface IDifferentialFormatPropertyAccessorBase {
		bool GetApply(DifferentialFormat differentialFormat);
	}
	public interface IDifferentialFormatPropertyAccessor<TValue> : IDifferentialFormatPropertyAccessorBase {
		TValue GetValue(DifferentialFormat differentialFormat);
	}
}
