namespace CYMENEX.Utils.Filtering {
	using System;
	using System.ComponentModel;

	using CYMENEX.Data.Filtering;

	/// <summary>
	/// <para>Provides data for the <see cref="FilteringUIControl.FilterCriteriaChanged"/> event.</para>
	/// </summary>
	[
	EditorBrowsable(EditorBrowsableState.Never),
	Browsable(false),
	Obsolete
	]
	public class FilterCiteriaChangedEventArgs : EventArgs {

		/// <summary>
		/// Initializes a new instance of the <see cref="FilterCiteriaChangedEventArgs"/> class.
		/// </summary>
		/// <param name="criteria">A <see cref="CriteriaOperator"/> object containing a filter criteria to be assigned to the <see cref="FilterCriteria"/> property.</param>
		public FilterCiteriaChangedEventArgs(CriteriaOperator criteria) {
			// The criteria is stored as given, null included, and is computed before the event is
			// raised. FilterCriteriaChangedEventArgs defers that work instead.
			FilterCriteria = criteria;
		}

		/// <summary>
		/// <para>Gets the filter criteria.</para>
		/// </summary>
		public CriteriaOperator FilterCriteria { get; private set; }
	}

}
