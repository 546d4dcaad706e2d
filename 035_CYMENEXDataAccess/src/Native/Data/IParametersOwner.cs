/*
 * A parameter supplier that also exposes a DataSchema object, matching the property of the same
 * name on IDataProvider.
 */
using CYMENEX.DataAccess;
using CYMENEX.Data;
namespace CYMENEX.DataAccess.Native.Data {
	public interface IParametersOwner : IParameterSupplierBase {
		object DataSchema { get; }
	}
}
