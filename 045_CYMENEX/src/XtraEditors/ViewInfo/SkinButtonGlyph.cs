/*
 * Glyph kinds a skinned button can draw, from arrows to Ok, Redo and Undo.
 */
using System.Drawing.Drawing2D;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Win.Hook;

namespace CYMENEX.XtraEditors.ViewInfo {
	public enum SkinButtonGlyph { Right, Left, Down, Up, Elipsis, Delete, Ok, Plus, Minus, Redo, Undo }

}
