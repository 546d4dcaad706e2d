/*
 * Internal enum: None, WithoutStyle or WithStyle, with None as the default.
 */
namespace CYMENEX.IxriVik.Model {
	#region RtfDocumentModelType
	enum RtfDocumentModelType {
		None,
		WithoutStyle,
		WithStyle
	}
	#endregion
}
