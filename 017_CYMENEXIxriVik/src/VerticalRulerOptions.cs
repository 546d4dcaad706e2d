/*
 * Concrete vertical-ruler settings that add nothing to RulerOptions; the visibility value, its
 * notification and its reset to Auto all come from the base.
 */
using CYMENEX.Utils.Serializing;
using CYMENEX.Data;
using CYMENEX.Office.Core;
using CYMENEX.Pdf.Core;
using CYMENEX.Printing.Core;
using CYMENEX.Drawing;
using System.Runtime.InteropServices;
namespace CYMENEX.IxriVik {
	#region VertialRulerOptions
	[
	ComVisible(true),
	]
	public class VerticalRulerOptions : RulerOptions {
	}
	#endregion
}
