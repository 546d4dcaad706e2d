/*
 * Exposes a worksheet's page-numbering settings by reading and writing the model print setup
 * directly. The start number and the restart/continue choice share the UseFirstPageNumber flag.
 */
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	using CYMENEX.Spreadsheet;

	internal class NativeWorksheetPageNumbering : WorksheetPageNumbering {
		readonly PrintSetup modelPrintSetup;
		#region Init
		public NativeWorksheetPageNumbering(PrintSetup modelPrintSetup) {
			Guard.ArgumentNotNull(modelPrintSetup, "modelPrintSetup");
			this.modelPrintSetup = modelPrintSetup;
		}
		#endregion
		public int Start {
			get { return modelPrintSetup.FirstPageNumber; }
			set {
				// Assigning a start number also switches the mode to Restart, since the number has
				// no effect while numbering continues.
				modelPrintSetup.FirstPageNumber = value;
				modelPrintSetup.UseFirstPageNumber = true;
			}
		}
		public WorksheetPageNumberingStartType StartType {
			// Restart and Continue map directly onto the flag, so setting Continue keeps
			// FirstPageNumber but stops it being used.
			get { return modelPrintSetup.UseFirstPageNumber ? WorksheetPageNumberingStartType.Restart : WorksheetPageNumberingStartType.Continue; }
			set { modelPrintSetup.UseFirstPageNumber = value == WorksheetPageNumberingStartType.Restart; }
		}
	}
}
