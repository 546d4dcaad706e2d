/*
 * IPrintableObject adds a minimum size, a Measure limited by a maximum width, and a settable
 * Bounds that hides the read-only base Bounds to the printable view info contract, whose Print
 * draws through graphics info arguments.
 */
#region Using Directives
using CYMENEX.Utils.Utils;
using CYMENEX.Drawing;
using System.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraScheduler.Drawing;
#endregion
namespace CYMENEX.XtraScheduler.Printing.Native {
	interface IPrintableObject : IPrintableObjectViewInfo {
		Size MinSize { get; }
		new Rectangle Bounds { get; set; }
		Size Measure(GraphicsCache cache, int maxWidth);
	}
	public interface IPrintableObjectViewInfo {
		void Print(GraphicsInfoArgs graphicsInfoArgs);
		Rectangle Bounds { get; }
	}
} 
