/*
 * A contract that returns the IValidationColumn array for one federation Source.
 */
namespace CYMENEX.DataAccess.Native.DataFederation {
	public interface ISourceColumnsProvider {
		IValidationColumn[] GetColumns(CYMENEX.DataAccess.DataFederation.Source source);
	}
}
