/*
 * Supplies a Graphics for formatting a document model and frees it afterwards: BeginFormat creates
 * it along with a modifier tied to the model's layout unit converter, and EndFormat disposes both.
 * Off Windows, BeginFormat returns null and EndFormat does nothing.
 */
using System.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Data.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout.Export {
	public abstract class DocumentPrinterController {
		protected DocumentPrinterController() {
		}
		public abstract Graphics BeginFormat(DocumentModel documentModel);
		public abstract void EndFormat();
	}
	public class PlatformDocumentPrinterController : DocumentPrinterController {
		Graphics graphics = null;
		GraphicsToLayoutUnitsModifier modifier = null;
		public override Graphics BeginFormat(DocumentModel documentModel) {
			if (!PlatformHelpers.IsWindows)
				return null;
			graphics = XtraPrinting.Native.GraphicsHelper.CreateGraphicsWithoutAspCheck();
			modifier = new GraphicsToLayoutUnitsModifier(graphics, documentModel.LayoutUnitConverter);
			return graphics;
		}
		public override void EndFormat() {
			if (!PlatformHelpers.IsWindows)
				return;
			// On Windows this assumes BeginFormat ran first, since these fields are null until it
			// does; the modifier is disposed before the Graphics it wraps.
			modifier.Dispose();
			graphics.Dispose();
		}
	}
}
