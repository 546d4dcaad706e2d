/*
 * Exposes a connection shape from the worksheet model as a public drawing object, turning each
 * property read or write into a call on the model connector. Every member first calls CheckValid.
 * Fill and ShapeGeometry always return null. Outline and connector format wrappers are created on
 * first use and cached, and SetIsValid passes this object's validity on to them.
 */
using CYMENEX.Office.Utils;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Services;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	internal class NativeConnector : NativeDrawingObject {
		readonly ConnectionShape modelConnector;
		/// <summary>
		/// Cached wrappers, null until first requested; SetIsValid keeps their validity in step
		/// with this object.
		/// </summary>
		NativeShapeOutline nativeOutline;
		NativeConnectorFormat nativeConnectorFormat;
		public NativeConnector(ConnectionShape modelConnector, NativeWorksheet worksheet) : base(modelConnector.DrawingObject, worksheet) {
			this.modelConnector = modelConnector;
		}
		public ConnectionShape ModelConnector { get { return modelConnector; } }
		#region Shape
		public override ShapeType ShapeType { get { CheckValid(); return ShapeType.Connector; } }
		public override ShapeGeometry ShapeGeometry { get { CheckValid(); return null; } }
		/// <summary>
		/// Built once and reused, so repeated reads return the same wrapper instance.
		/// </summary>
		public override ConnectorFormat ConnectorFormat { get { CheckValid(); return nativeConnectorFormat ?? (nativeConnectorFormat = new NativeConnectorFormat(ModelConnector)); } }
		public override Spreadsheet.Drawings.ShapeFill Fill { get { CheckValid(); return null; } }
		public override Spreadsheet.Drawings.ShapeOutline Outline { get { CheckValid(); return nativeOutline ?? (nativeOutline = new NativeShapeOutline(modelConnector.ShapeProperties.Outline, NativeWorkbook)); } }
		public override int Rotation {
			get {
				CheckValid();
				return UnitConverter.ModelUnitsToDegree(ModelConnector.ShapeProperties.Transform2D.Rotation);
			}
			set {
				CheckValid();
				// Sets an absolute angle, unlike IncrementRotation below, which adds to the
				// current one.
				ModelConnector.SetRotation(UnitConverter.DegreeToModelUnits(value));
			}
		}
		public override void IncrementRotation(int degrees) {
			CheckValid();
			ModelConnector.Rotate(UnitConverter.DegreeToModelUnits(degrees));
		}
		public override int ZOrderPosition {
			get { CheckValid(); return ModelConnector.ZOrder; }
			set { CheckValid(); ModelConnector.ZOrder = value; }
		}
		#endregion
		protected internal override IDrawingObject ModelDrawing { get { return modelConnector; } }
		/// <summary>
		/// Only wrappers already created are updated, since unrequested ones are still null.
		/// </summary>
		protected override void SetIsValid(bool value) {
			base.SetIsValid(value);
			if (nativeOutline != null)
				nativeOutline.IsValid = value;
			if (nativeConnectorFormat != null)
				nativeConnectorFormat.IsValid = value;
		}
		public override OfficeImage ExportToImage() {
			CheckValid();
			// With no image service registered, or no image returned, the method yields null.
			IShapeImageService service = NativeWorkbook.DocumentModel.GetService<IShapeImageService>();
			if(service != null) {
				ImageResult result = service.GetImage(modelConnector, GetShapeInitialBounds(modelConnector));
				if(result != null)
					return OfficeImage.CreateImage(result.Image);
			}
			return null;
		}
	}
}
