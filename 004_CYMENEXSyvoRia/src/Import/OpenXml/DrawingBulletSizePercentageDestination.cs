/*
 * Turns a bullet-size value into a percentage size bullet, passing it through the percent range
 * check first.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Internal;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region DrawingBulletSizePercentageDestination
	public class DrawingBulletSizePercentageDestination : DrawingBulletSizeDestinationBase {
		public DrawingBulletSizePercentageDestination(SpreadsheetMLBaseImporter importer, CYMENEX.Office.Drawing.DrawingTextParagraphProperties properties) : base(importer, properties) {
		}
		protected override IDrawingBullet CreateBullet(int value) {
			// This can also receive int.MinValue when val was absent.
			DrawingValueChecker.CheckTextBulletSizePercentValue(value);
			return new CYMENEX.Office.Drawing.DrawingBulletSizePercentage(value);
		}
	}
	#endregion
}
