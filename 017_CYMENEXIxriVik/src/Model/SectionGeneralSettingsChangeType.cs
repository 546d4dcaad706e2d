/*
 * Names a changed general section setting, such as first page, paper source, text direction or
 * start type; None is 0.
 */
namespace CYMENEX.IxriVik.Model {
	#region SectionGeneralSettingsChangeType
	public enum SectionGeneralSettingsChangeType {
		None,
		OnlyAllowEditingOfFormFields,
		DifferentFirstPage,
		FirstPagePaperSource,
		OtherPagePaperSource,
		TextDirection,
		VerticalTextAlignement,
		StartType,
		RightToLeft,
		BatchUpdate,
		/// <summary>
		/// SuppressEndnotes comes after BatchUpdate (9), so its value is 10.
		/// </summary>
		SuppressEndnotes
	}
	#endregion
}
