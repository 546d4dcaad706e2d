/*
 * Style categories with explicit values 0 to 5, CustomStyle first.
 */
namespace CYMENEX.SyvoRia.Model {
	#region StyleCategory
	public enum StyleCategory {
		CustomStyle = 0,
		GoodBadNeutralStyle = 1,
		DataModelStyle = 2,
		TitleAndHeadingStyle = 3,
		ThemedCellStyle = 4,
		NumberFormatStyle = 5
	}
	#endregion
}
