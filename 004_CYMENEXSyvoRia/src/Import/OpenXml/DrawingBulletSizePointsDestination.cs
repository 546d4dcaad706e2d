/*
 * Turns a bullet-size value into a point-based size bullet, passing it through the points range
 * check first.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Internal;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region DrawingBulletSizePointsDestination
	public class DrawingBulletSizePointsDestination : DrawingBulletSizeDestinationBase {
		public DrawingBulletSizePointsDestination(SpreadsheetMLBaseImporter importer, CYMENEX.Office.Drawing.DrawingTextParagraphProperties properties) : base(importer, properties) {
		}
		protected override IDrawingBullet CreateBullet(int value) {
			// The value arrives as read; no unit conversion is applied here.
			DrawingValueChecker.CheckTextBulletSizePointsValue(value);
			return new CYMENEX.Office.Drawing.DrawingBulletSizePoints(value);
		}
	}
	#endregion
}
