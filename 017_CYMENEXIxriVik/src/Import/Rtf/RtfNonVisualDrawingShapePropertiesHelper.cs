/*
 * Small import helpers, each applying one group of RTF shape properties to a model object. The
 * group-shape, connector and picture helpers hand their Locks objects to dedicated lock helpers
 * built with the same importer and ShapePropertiesInfo, so they all read from one shared property
 * set. The picture helper also sets PreferRelativeResize. The model-shape helper assigns the text
 * box stored under the ShapeText keyword.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Import.Binary;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.Rtf;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region RtfNonVisualGroupDrawingShapePropertiesHelper
	class RtfNonVisualGroupDrawingShapePropertiesHelper : RtfPropertyImportHelperBase<NonVisualGroupDrawingShapeProperties> {
		public RtfNonVisualGroupDrawingShapePropertiesHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(NonVisualGroupDrawingShapeProperties nonVisualGroupDrawingShapeProperties) {
			// For group shapes, only the locks are imported; other non-visual group properties are
			// left as they are.
			ProcessLocks(nonVisualGroupDrawingShapeProperties.Locks);
		}

		private void ProcessLocks(GroupShapeLocks locks) {
			RtfGroupShapeLocksHelper helper = new RtfGroupShapeLocksHelper(Importer, ShapePropertiesInfo);
			helper.ApplyProperties(locks);
		}
	}
	#endregion 
	#region RtfNonVisualConnectorPropertiesHelper
	class RtfNonVisualConnectorPropertiesHelper : RtfPropertyImportHelperBase<NonVisualConnectorProperties> {
		public RtfNonVisualConnectorPropertiesHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(NonVisualConnectorProperties nonVisualConnectorProperties) {
			// As with group shapes, only the locks are imported for connectors.
			ProcessLocks(nonVisualConnectorProperties.Locks);
		}

		private void ProcessLocks(ConnectionShapeLocks locks) {
			RtfConnectionShapeLocksHelper helper = new RtfConnectionShapeLocksHelper(Importer, ShapePropertiesInfo);
			helper.ApplyProperties(locks);
		}
	}
	#endregion

	#region RtfNonVisualPicturePropertiesHelper
	class RtfNonVisualPicturePropertiesHelper : RtfPropertyImportHelperBase<NonVisualPictureProperties> {
		public RtfNonVisualPicturePropertiesHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(NonVisualPictureProperties nonVisualPictureProperties) {
			ProcessPreferRelativeResize(nonVisualPictureProperties);
			ProcessLocks(nonVisualPictureProperties.Locks);
		}
		/// <summary>
		/// Copies the flag straight from the keyword of the same name, without conversion.
		/// </summary>
		void ProcessPreferRelativeResize(NonVisualPictureProperties nonVisualPictureProperties) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.PreferRelativeResize,
															  value => nonVisualPictureProperties.PreferRelativeResize = value);
		}

		private void ProcessLocks(PictureLocks locks) {
			RtfPictureLocksHelper pictureLocksHelper = new RtfPictureLocksHelper(Importer, ShapePropertiesInfo);
			pictureLocksHelper.ApplyProperties(locks);
		}
	}
	#endregion
	#region RtfModelShapePropertiesHelper
	class RtfModelShapePropertiesHelper : RtfPropertyImportHelperBase<ModelShape> {
		public RtfModelShapePropertiesHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(ModelShape shape) {
			// The typed overload reads a ShapeTextBox stored under ShapeText and assigns it
			// directly to the shape.
			ShapePropertiesInfo.TrySetProperty<ShapeTextBox>(RtfDrawingKeywords.ShapeText, value => shape.TextBox = value);
		}
	}
	#endregion
}
