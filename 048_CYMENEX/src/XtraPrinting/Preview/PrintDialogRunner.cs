/*
 * Holds one replaceable shared print-dialog runner; a DefaultPrintDialogRunner is created on first
 * read if none was assigned.
 */
using System.Drawing.Printing;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;

namespace CYMENEX.XtraPrinting.Preview {
	public abstract class PrintDialogRunner {
		static PrintDialogRunner instance;

		public static PrintDialogRunner Instance {
			get {
				if(instance == null) {
					instance = new DefaultPrintDialogRunner();
				}
				return instance;
			}
			// Setting null makes the next read create a new default.
			set { instance = value; }
		}

		public abstract DialogResult Run(PrintDocument document, UserLookAndFeel lookAndFeel, IWin32Window owner, PrintDialogAllowFlags flags);
		
		protected static bool HasFlag(PrintDialogAllowFlags value, PrintDialogAllowFlags flag) {
			// True only when every bit of flag is set in value, so a zero flag always passes.
			return (value & flag) == flag;
		}
	}
}
