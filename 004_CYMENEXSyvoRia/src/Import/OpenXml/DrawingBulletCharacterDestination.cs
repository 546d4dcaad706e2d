/*
 * Stores a character bullet built from the element's char attribute as the paragraph's common
 * bullet, and reports a missing attribute through ThrowInvalidFile.
 */
using System.Xml;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Internal;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region DrawingBulletCharacterDestination
	public class DrawingBulletCharacterDestination : DrawingBulletDestinationBase {
		public DrawingBulletCharacterDestination(SpreadsheetMLBaseImporter importer, CYMENEX.Office.Drawing.DrawingTextParagraphProperties properties) : base(importer, properties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string character = Importer.ReadAttribute(reader, "char");
			// Only an absent attribute is rejected; the text is stored exactly as read, with no
			// length check.
			if (character == null)
				Importer.ThrowInvalidFile();
			Properties.Bullets.Common = new CYMENEX.Office.Drawing.DrawingBulletCharacter(character);
		}
	}
	#endregion
}
