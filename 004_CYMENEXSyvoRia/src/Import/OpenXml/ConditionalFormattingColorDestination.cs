/*
 * Reads a color element inside conditional formatting and, once the element closes, hands the
 * parsed color to a caller-supplied callback, so each caller decides where the color is stored.
 */
using System.Xml;
using CYMENEX.Utils;
using CYMENEX.Sparkline.Model;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.Office.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region ConditionalFormattingColorDestination
	public class ConditionalFormattingColorDestination : ColorDestination {
		readonly ConditionalFormattingColorDelegate applyAction;
		protected internal ConditionalFormattingColorDestination(SpreadsheetMLBaseImporter importer, ConditionalFormattingColorDelegate colorAction)
			: base(importer, new ColorModelInfo()) {
			Guard.ArgumentNotNull(colorAction, "colorAction");
			this.applyAction = colorAction;
		}

		public override void ProcessElementClose(XmlReader reader) {
			this.applyAction(ColorInfo);
		}
	}
	#endregion
}
