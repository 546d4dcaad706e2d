/*
 * Names a changed general table setting, such as layout, look, banding, alignment or caption; None
 * is 0.
 */
namespace CYMENEX.IxriVik.Model {
	#region TableGeneralSettingsChangeType
	public enum TableGeneralSettingsChangeType {
		None,
		TableLayout,
		TableLook,
		TableStyleColumnBandSize,
		TableStyleRowBandSize,
		IsTableOverlap,
		ShadingInfoIndex,
		BatchUpdate,
		/// <summary>
		/// Members after BatchUpdate (7) continue at 8, so BatchUpdate is not the last member.
		/// </summary>
		TableAlignment, 
		AvoidDoubleBorders,
		RightToLeft,
		Caption,
		Description,
	}
	#endregion
}
