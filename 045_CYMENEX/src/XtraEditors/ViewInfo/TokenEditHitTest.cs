/*
 * Hit-test results for a token editor: link, glyph or editor rectangle.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.ViewInfo;
using System.Drawing.Design;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors.ViewInfo {
	public enum TokenEditHitTest { None, Link, Glyph, EditorRect }
}
