/*
 * Declares a validation pass over a sequence of object data sources, with no return value.
 */
namespace CYMENEX.SyvoRia.Services {
	using System.Collections.Generic;
	using CYMENEX.DataAccess.ObjectBinding;

	public interface IObjectDataSourceValidationService {
		void Validate(IEnumerable<ObjectDataSource> dataSources);
	}
}
