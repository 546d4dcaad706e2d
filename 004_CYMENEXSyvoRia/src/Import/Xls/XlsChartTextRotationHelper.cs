/*
 * Converts between an integer trot code and a DrawingML vertical-text type plus a rotation angle,
 * with OneAngle units per trot step.
 */
using CYMENEX.Office.DrawingML;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsChartTextRotationHelper
	public static class XlsChartTextRotationHelper {
		public const int DefaultRotation = -60000000;
		public const int OneAngle = 60000;
		public static DrawingTextVerticalTextType GetVerticalTextType(int trot) {
			return trot == 255 ? DrawingTextVerticalTextType.Vertical270 : DrawingTextVerticalTextType.Horizontal;
		}
		/// <summary>
		/// A trot from 0 to 90 gives a negative angle, e.g. 30 gives -1800000. From 91 to 180 it
		/// gives a positive angle, e.g. 120 gives 1800000.
		/// </summary>
		public static int GetRotationAngle(int trot) {
			if (trot >= 0 && trot <= 90)
				return -trot * OneAngle;
			else if (trot >= 91 && trot <= 180)
				return (trot - 90) * OneAngle;
			else if (trot == 254)
				return -5400000;
			else
				return 0;
		}
		/// <summary>
		/// Reverses GetRotationAngle: 1800000 gives 120 and -1800000 gives 30. Integer division
		/// truncates any remainder.
		/// </summary>
		public static int GetTrot(DrawingTextVerticalTextType verticalText, int rotationAngle) {
			if (rotationAngle == DefaultRotation)
				return 0;
			if (verticalText == DrawingTextVerticalTextType.Vertical270)
				return 255;
			if (rotationAngle > 0)
				return (rotationAngle / OneAngle) + 90;
			else
				return -rotationAngle / OneAngle;
		}
	}
	#endregion
}
