/*
 * Measures text into a BoxInfo and returns sizes for inline pictures, check boxes and content
 * control boxes.
 */
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
namespace CYMENEX.IxriVik.Layout.Engine {
	#region IObjectMeasurer
	public interface IObjectMeasurer {
		/// <summary>
		/// Returns whether the box's end position could be adjusted so that the text fits within
		/// maxWidth.
		/// </summary>
		bool TryAdjustEndPositionToFit(BoxInfo boxInfo, string text, FontInfo fontInfo, int maxWidth, AdvancedCharacterMeasuringOptions options);
		void MeasureText(BoxInfo boxInfo, string text, FontInfo fontInfo, AdvancedCharacterMeasuringOptions options);
		Size MeasureInlinePicture(InlinePictureRun pic);
		Size MeasureCheckBox(CheckBoxRun run);
		Size MeasureContentControlBox(ContentControlRunBase run);
		void BeginTextMeasure();
		void EndTextMeasure();
	}
	#endregion
}
