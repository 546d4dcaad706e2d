/*
 * A contract that builds an ITypedColumnarData schema for a data member, using a
 * CreateFederationDataContext.
 */
using CYMENEX.Data.Filtering;
namespace CYMENEX.DataAccess.Native.DataFederation {
	public interface IFederationDataSchemaProvider {
		ITypedColumnarData CreateFederationDataSchema(string dataMember, CreateFederationDataContext context);
	}
}
