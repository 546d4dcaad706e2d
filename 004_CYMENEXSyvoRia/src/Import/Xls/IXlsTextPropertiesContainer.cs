/*
 * Read-only text layout values: transparency, horizontal alignment, vertical anchoring, vertical
 * text kind, reading order and an integer rotation angle.
 */
#region Using Directives

using CYMENEX.Export.Xl;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.DrawingML;

#endregion

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXlsTextPropertiesContainer
	public interface IXlsTextPropertiesContainer {
		bool IsTransparent { get; }
		DrawingTextAlignmentType HorizontalAlignment { get; }
		DrawingTextAnchoringType VerticalAlignment { get; }
		DrawingTextVerticalTextType VerticalText { get; }
		XlReadingOrder TextReadingOrder { get; }
		int RotationAngle { get; }
	}
	#endregion
}
