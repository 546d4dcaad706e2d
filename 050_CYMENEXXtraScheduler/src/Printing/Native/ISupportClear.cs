/*
 * Gives printing helpers a single parameterless Clear method.
 */
#region Using Directives
using CYMENEX.Drawing;
using CYMENEX.XtraPrinting;
using CYMENEX.Utils.Drawing;
#endregion
namespace CYMENEX.XtraScheduler.Printing.Native {
	interface ISupportClear {
		void Clear();
	}
} 
