using System.Collections.Generic;
using System.Reflection;

namespace CYMENEX.DataAccess.Web {
	/// <summary>
	/// The returned sequence is what the wizard lists. Returning the input unchanged keeps every
	/// constructor, and an empty result offers none.
	/// </summary>
	public interface IObjectDataSourceConstructorFilterService {
		/// <summary>
		/// Gets a list of constructors available in the data wizard.
		/// </summary>
		/// <param name="dataSourceType">A Type that represents the data source.</param>
		/// <param name="constructors">
		/// An enumerable set of type<see cref="ConstructorInfo"/> objects 
		/// representing the collection of constructors available for the specified object data source.
		/// </param>          
		System.Collections.Generic.IEnumerable<ConstructorInfo> Filter(System.Type dataSourceType, IEnumerable<ConstructorInfo> constructors);
	}
}
