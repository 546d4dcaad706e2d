/*
 * Declares a callback type that takes a BoxInfo and returns the FormatResult of that step.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
namespace CYMENEX.IxriVik.Layout.Engine {
	public delegate FormatResult FinalizeHandler(BoxInfo boxInfo);
}
