using System.Collections.Generic;
using System.Reflection;

namespace CYMENEX.DataAccess.Web {
	/// <summary>
	/// The returned sequence is what the wizard lists. Returning the input unchanged keeps every
	/// member, and an empty result offers none.
	/// </summary>
	public interface IObjectDataSourceMemberFilterService {
		/// <summary>
		/// Gets a list of members available in the data wizard.
		/// </summary>
		/// <param name="dataSourceType">A Type that represents the data source.</param>
		/// <param name="members">An enumerable set of type <see cref="MemberInfo"/> objects, 
		/// representing the collection of members available for the specified object data source.
		/// </param>          
		System.Collections.Generic.IEnumerable<MemberInfo> Filter(System.Type dataSourceType, IEnumerable<MemberInfo> members);
	}
}
