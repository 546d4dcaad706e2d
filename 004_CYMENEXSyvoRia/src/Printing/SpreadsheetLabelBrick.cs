/*
 * A spreadsheet label brick that, like the text brick, requires a layout unit converter and takes
 * its font from a FontInfo. Unlike the text brick, it also keeps the FontInfo itself for internal
 * reads.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.Utils;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrinting.BrickExporters;
using CYMENEX.XtraPrinting.Native;

namespace CYMENEX.SyvoRia.Printing {
	[BrickExporter(typeof(SpreadsheetLabelBrickExporter))]
	public class SpreadsheetLabelBrick : LabelBrick, ISpreadsheetTextBrick {
		internal readonly DocumentLayoutUnitConverter UnitConverter;
		internal FontInfo FontInfo { get; private set; }
		/// <summary>
		/// Without an owner, the brick is attached to NullBrickOwner.Instance.
		/// </summary>
		public SpreadsheetLabelBrick(DocumentLayoutUnitConverter unitConverter) : this(unitConverter, NullBrickOwner.Instance) {
		}
		public SpreadsheetLabelBrick(DocumentLayoutUnitConverter unitConverter, IBrickOwner brickOwner) : base(brickOwner) {
			Guard.ArgumentNotNull(unitConverter, "unitConverter");
			this.UnitConverter = unitConverter;
		}
		void ISpreadsheetTextBrick.SetFontInfo(FontInfo fontInfo) {
			// FontInfo stays null until this is called.
			FontInfo = fontInfo;
			Font = fontInfo.DXFont;
		}
	}
}
