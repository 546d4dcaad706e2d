/*
 * Decides whether a drawing object may be placed inline or floating, using only flags in the
 * document capabilities options. Pictures follow the inline pictures flag, and every other listed
 * type follows the inline shapes flag.
 */
#region Using Directives
using CYMENEX.Office.Utils;
#endregion
namespace CYMENEX.IxriVik.Model {
	#region DrawingObjectCapabilitiesCalculator
	public static class DrawingObjectCapabilitiesCalculator {
		public static bool AllowInline(DocumentCapabilitiesOptions options, DrawingObjectType type) {
			switch (type) {
				case DrawingObjectType.Picture:
					return options.InlinePicturesAllowed;
				case DrawingObjectType.Shape:
				case DrawingObjectType.Connector:
				case DrawingObjectType.Group:
				case DrawingObjectType.Canvas:
				case DrawingObjectType.LockedCanvas:
				case DrawingObjectType.Watermark:
				case DrawingObjectType.Chart:
					return options.InlineShapesAllowed;
			}
			// Any type not named in the switch reaches this call.
			Exceptions.ThrowInternalException();
			return false;
		}
		/// <summary>
		/// Floating permission depends only on the options flag and is the same for every drawing
		/// object type.
		/// </summary>
		public static bool AllowFloating(DocumentCapabilitiesOptions options, DrawingObjectType type) {
			return options.FloatingObjectsAllowed;
		}
	}
	#endregion
}
