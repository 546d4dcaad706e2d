/*
 * Delegate for callbacks that draw a list box item's text from its info args.
 */
#pragma warning disable 1591

namespace CYMENEX.IxriVik.Design.Internal {
	using CYMENEX.XtraEditors.Drawing;

	public delegate void DrawItemTextHandler(ListBoxItemObjectInfoArgs e);
}

#pragma warning restore 1591
