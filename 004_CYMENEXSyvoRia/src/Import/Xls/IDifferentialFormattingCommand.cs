/*
 * Command exposing XFProperties, an AssignDifferentialFormat step taking an
 * XlsDifferentialFormatInfo, and a settable NewBorders flag.
 */
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IDifferentialFormattingCommand
	public interface IDifferentialFormattingCommand {
		XFProperties Properties { get; }
		void AssignDifferentialFormat(XlsDifferentialFormatInfo info);
		bool NewBorders { get; set; }
	}
	#endregion
}
