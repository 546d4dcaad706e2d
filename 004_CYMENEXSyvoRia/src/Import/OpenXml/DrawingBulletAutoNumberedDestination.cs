/*
 * Reads an auto-numbered bullet element's numbering scheme and start number, then stores the
 * resulting bullet as the paragraph properties' common bullet, replacing whatever common bullet
 * was set before.
 */
using System.Xml;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Internal;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region DrawingBulletAutoNumberedDestination
	public class DrawingBulletAutoNumberedDestination : DrawingBulletDestinationBase {
		public DrawingBulletAutoNumberedDestination(SpreadsheetMLBaseImporter importer, CYMENEX.Office.Drawing.DrawingTextParagraphProperties properties) : base(importer, properties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// When startAt is not given, 1 is used as the fallback start number.
			int startAtNum = Importer.GetIntegerValue(reader, "startAt", 1);
			CYMENEX.Office.Drawing.DrawingTextAutoNumberSchemeType? type = Importer.GetWpEnumOnOffNullValue<DrawingTextAutoNumberSchemeType>(reader, "type", CYMENEX.SyvoRia.Export.OpenXml.RelationBasedExporter.DrawingTextAutoNumberSchemeTypeTable.Value);
			// The type attribute is required, so a null result is reported through
			// ThrowInvalidFile.
			if (type == null)
				Importer.ThrowInvalidFile();
			// The start number is range-checked here, before the narrowing cast to short below.
			DrawingValueChecker.CheckTextBulletStartAtNumValue(startAtNum);
			this.Properties.Bullets.Common = new CYMENEX.Office.Drawing.DrawingBulletAutoNumbered((CYMENEX.Office.Drawing.DrawingTextAutoNumberSchemeType)type, (short)startAtNum);
		}
	}
	#endregion
}
