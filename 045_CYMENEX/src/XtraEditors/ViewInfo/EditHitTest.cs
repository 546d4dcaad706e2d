/*
 * Hit-test results for an editor: its bounds, mask box, buttons or glyph.
 */
using CYMENEX.Utils;


namespace CYMENEX.XtraEditors.ViewInfo
{
	public enum EditHitTest {
		None,
		Bounds,
		MaskBox,
		Button,
		Button2,
		Glyph,
	}
}
