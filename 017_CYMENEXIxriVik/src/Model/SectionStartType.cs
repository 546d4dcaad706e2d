/*
 * Where a new section starts; NextPage is 0 and the default.
 */
namespace CYMENEX.IxriVik.Model {
	#region SectionStartType
	public enum SectionStartType {
		NextPage,
		OddPage,
		EvenPage,
		Continuous,
		Column
	}
	#endregion
}
