/*
 * Exposes a shape's preset geometry to the public API. The preset and the connection-site count
 * are read from the model shape properties, and the preset is changed inside a document update
 * batch.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region NativeShapeGeometry
	internal class NativeShapeGeometry : NativeObjectBase, ShapeGeometry {
		readonly ShapeProperties modelShapeProperties;
		readonly NativeWorkbook nativeWorkbook;
		public NativeShapeGeometry(ShapeProperties modelShapeProperties, NativeWorkbook nativeWorkbook) {
			this.modelShapeProperties = modelShapeProperties;
			this.nativeWorkbook = nativeWorkbook;
		}
		protected internal ShapeProperties ModelShapeProperties { get { return modelShapeProperties; } }
		public ShapeGeometryPreset Preset {
			get {
				CheckValid();
				return ModelShapeProperties.ShapeType;
			}
			// Custom cannot be set this way and raises an invalid-operation error. Any other
			// preset replaces the shape type and clears the adjust list. EndUpdate sits in
			// finally, so the batch is closed even on failure.
			set {
				CheckValid();
				if (value == ShapeGeometryPreset.Custom)
					SpreadsheetExceptions.ThrowInvalidOperationException(SyvoRiaStringId.Msg_ErrorSetShapeCustomPreset);
				nativeWorkbook.DocumentModel.BeginUpdate();
				try {
					ModelShapeProperties.ShapeType = value;
					ModelShapeProperties.PresetAdjustList.Clear();
				} finally {
					nativeWorkbook.DocumentModel.EndUpdate();
				}
			}
		}
		public int ConnectionSiteCount {
			get {
				CheckValid();
				return ModelShapeProperties.GetShapeGeometry().ConnectionSites.Count;
			}
		}
	}
	#endregion
}
