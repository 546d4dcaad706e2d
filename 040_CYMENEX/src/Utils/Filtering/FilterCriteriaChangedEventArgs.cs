namespace CYMENEX.Utils.Filtering {
	using System;
	using CYMENEX.Data.Filtering;

	/// <summary>
	/// <para>Provides data for the <see cref="FilteringUIControl.FilterCriteriaChanged"/> event.</para>
	/// </summary>
	public class FilterCriteriaChangedEventArgs : EventArgs {
		private readonly Lazy<CriteriaOperator> criteria;

		/// <summary>
		/// Initializes a new instance of the <see cref="FilterCriteriaChangedEventArgs"/> class.
		/// </summary>
		public FilterCriteriaChangedEventArgs(Func<CriteriaOperator> getFilterCriteria) {
			// The delegate runs only on the first read of FilterCriteria and its result is cached.
			// Handlers that never read the criteria never trigger the computation.
			criteria = new Lazy<CriteriaOperator>(getFilterCriteria);
		}

		/// <summary>
		/// <para>Gets the filter criteria.</para>
		/// </summary>
		public CriteriaOperator FilterCriteria { get { return criteria.Value; } }
	}
}
