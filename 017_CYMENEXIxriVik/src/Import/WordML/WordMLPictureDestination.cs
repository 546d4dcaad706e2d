/*
 * Links VML picture shapes to images read earlier from embedded WordML binary data. After the base
 * preprocessing, a shape whose image data src matches a PicturesTable key gets an
 * OfficeReferenceImage over the stored native image. Shapes with no image data, an empty src or an
 * unknown key are left as the base made them.
 */
using System;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Xml;

using CYMENEX.Office.Core;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.WordML {
	#region WordMLPictureDestination
	public class WordMLPictureDestination : VMLPictureDestination {
		public WordMLPictureDestination(WordMLImporter importer, VmlShapeTypeTable shapeTypeTable)
			: base(importer, shapeTypeTable) {
		}
		WordMLImporter Importer { get { return (WordMLImporter)base.Importer; } }
		public override void PreprocessVmlShape(OfficeVmlShape vmlShape) {
			base.PreprocessVmlShape(vmlShape);
			if (vmlShape.ImageData == null)
				return;
			string url = vmlShape.ImageData.Src;
			if (String.IsNullOrEmpty(url))
				return;
			OfficeNativeImage nativeImage;
			// The binary data must already be in the table before the shape is processed, or the
			// lookup misses and the shape keeps no image.
			if (!Importer.PicturesTable.TryGetValue(url, out nativeImage))
				return;
			vmlShape.ImageData.Image = new CYMENEX.Office.Utils.OfficeReferenceImage(DocumentModel, nativeImage);
		}
	}
	#endregion
}
