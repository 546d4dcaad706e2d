/*
 * Text box export settings: inner margins, fitting, wrapping and alignment sit in ITextBoxInfo,
 * which ITextBoxProperties attaches to the floating-object properties along with an actual size.
 */
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.RichEdit.Export.Infrastructure;
namespace CYMENEX.RichEdit.Export {
	public interface ITextBoxInfo : IResettable {
		int LeftMargin { get; set; }
		int RightMargin { get; set; }
		int TopMargin { get; set; }
		int BottomMargin { get; set; }
		bool ResizeShapeToFitText { get; set; }
		bool WrapText { get; set; }
		VerticalAlignment VerticalAlignment { get; set; }
		bool Upright { get; set; }
		TextBoxOptions.Mask Mask { get; set; }
	}
	public interface ITextBoxProperties : IFloatingObjectProperties, IResettable {
		/// <summary>
		/// A System.Drawing.Size, so width and height are ints.
		/// </summary>
		Size ActualSize { get; set; }
		[UseCopier]
		ITextBoxInfo TextBox { get; }
	}
}
