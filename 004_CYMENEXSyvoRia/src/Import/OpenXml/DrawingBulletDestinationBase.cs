using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Drawing;
#if !DXPORTABLE
#endif
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region DrawingBulletDestinationBase
	public abstract class DrawingBulletDestinationBase : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly CYMENEX.Office.Drawing.DrawingTextParagraphProperties properties;
		protected DrawingBulletDestinationBase(SpreadsheetMLBaseImporter importer, CYMENEX.Office.Drawing.DrawingTextParagraphProperties properties) : base(importer) {
			this.properties = properties;
		}
		protected CYMENEX.Office.Drawing.DrawingTextParagraphProperties Properties { get { return properties; } }
	}
	#endregion
}
