using System;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Web {
	/// <summary>
	/// Provides an interface that allows you to get a list of object data source types that are considered complex.
	/// </summary>
	public interface IObjectDataSourceWizardTypeProvider {
		/// <summary>
		/// Gets a list of types that are treated as complex.
		/// </summary>
		/// <param name="context">Describes the context in which the type will be used.</param>
		/// <returns>An enumerable set of type<see cref="Type"/> objects.</returns>
		IEnumerable<Type> GetAvailableTypes(string context);
	}
}
