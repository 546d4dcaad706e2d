/*
 * Declares a read-only background Color for runs that can be highlighted.
 */
using System.Drawing;

namespace CYMENEX.IxriVik.Model {
	#region IHighlightableTextRun
	public interface IHighlightableTextRun {
		Color BackColor { get; }
	}
	#endregion
}
