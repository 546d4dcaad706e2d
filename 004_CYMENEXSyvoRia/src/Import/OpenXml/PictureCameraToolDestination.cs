/*
 * Reads a picture's cameraTool element when it opens. A non-empty cellRange is parsed as an
 * expression and stored as the picture's PictureFormula, and a non-empty spid is removed from the
 * importer's CameraToolShapes collection.
 */
using System.Collections.Generic;
using System.Xml;
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class PictureCameraToolDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly Picture picture;

		public PictureCameraToolDestination(SpreadsheetMLBaseImporter importer, Picture picture)
			: base(importer) {
			this.picture = picture;
		}

		/// <summary>
		/// Hides the base Importer with a cast to RelationBasedImporter, which supplies
		/// ReadAttribute and CameraToolShapes here, so the importer passed in must be of that type.
		/// </summary>
		internal new RelationBasedImporter Importer { get { return (RelationBasedImporter)base.Importer; } }

		public override void ProcessElementOpen(XmlReader reader) {
			string cellRange = Importer.ReadAttribute(reader, "cellRange");
			if (!string.IsNullOrEmpty(cellRange))
				picture.PictureFormula = Importer.DocumentModel.DataContext.ParseExpression(cellRange, OperandDataType.Default, false);
			string spid = Importer.ReadAttribute(reader, "spid");
			if (!string.IsNullOrEmpty(spid))
				Importer.CameraToolShapes.Remove(spid);
		}
	}
}
