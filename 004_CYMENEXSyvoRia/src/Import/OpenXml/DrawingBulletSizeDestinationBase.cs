/*
 * Shared step for bullet-size elements: it reads the integer val attribute and lets a subclass
 * turn it into a size bullet, which replaces the paragraph properties' Bullets.Size.
 */
using System.Xml;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Internal;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region DrawingBulletSizeDestinationBase
	public abstract class DrawingBulletSizeDestinationBase : DrawingBulletDestinationBase {
		protected abstract IDrawingBullet CreateBullet(int value);
		protected DrawingBulletSizeDestinationBase(SpreadsheetMLBaseImporter importer, CYMENEX.Office.Drawing.DrawingTextParagraphProperties properties) : base(importer, properties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// When val is absent, int.MinValue is what CreateBullet receives.
			Properties.Bullets.Size = CreateBullet(Importer.GetIntegerValue(reader, "val", int.MinValue));
		}
	}
	#endregion
}
