/*
 * Pairs a worksheet with a flag saying whether it came from a multi-sheet 3D reference; used by
 * the static references visitor.
 */
#region USINGS
#endregion
namespace CYMENEX.SyvoRia.Model {
	#region WorksheetWithBoolWrapper
	public class WorksheetWithBoolWrapper {
		readonly IWorksheet sheet;
		readonly bool is3D;
		public WorksheetWithBoolWrapper(IWorksheet sheet, bool is3D ) {
			this.sheet = sheet;
			this.is3D = is3D;
		}
		public IWorksheet Sheet { get { return sheet; } }
		public bool Is3D { get { return is3D; } }
	}
	#endregion
}
