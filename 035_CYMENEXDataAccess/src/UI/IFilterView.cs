/*
 * Filter editor view bound to a filter presenter; it holds the filter text and is given table
 * column information and the existing parameters.
 */
using System.Collections.Generic;
using CYMENEX.Data;
using CYMENEX.Utils;
using CYMENEX.DataAccess.Native.Filtering;

namespace CYMENEX.DataAccess.UI {
	public interface IFilterView : IView<IFilterPresenter> {
		string FilterString { get; set; }
		void SetColumnsInfo(IEnumerable<FilterViewTableInfo> info);
		void SetExistingParameters(IEnumerable<IParameter> parameters);
	}
}
