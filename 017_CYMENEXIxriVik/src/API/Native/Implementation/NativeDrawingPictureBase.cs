/*
 * Provides the shared wrapper for picture-like model objects: pictures, embedded OLE and ActiveX
 * objects, and charts. The base reads rotation, outline and fill from the model's shape
 * properties, honours the picture no-rotate lock and reports the model's original size. Each
 * subclass supplies a format wrapper through CreateNativeFormat, which the base constructor calls
 * once. The subclass exposes that wrapper under the matching API format property. When the model
 * object is released, the base releases the format before its own cleanup.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;
using System.Drawing;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeDrawingPictureBase
	internal abstract class NativeDrawingPictureBase<TObject, TFormat> : NativeDrawingObject
		where TObject : ModelPicture
		where TFormat : NativePictureFormat {
		/// <summary>
		/// Called from the base constructor before any subclass constructor body runs. Overrides
		/// may use ModelObject, but not fields the subclass sets itself.
		/// </summary>
		protected abstract TFormat CreateNativeFormat();

		protected NativeDrawingPictureBase(NativeSubDocument subDocument, TObject modelObject, NativeShape owner)
			: base(subDocument, modelObject, owner) {
			// Checked before the format is created, because CreateNativeFormat overrides build
			// their format from the model object.
			Guard.ArgumentNotNull(modelObject, "modelPicture");
			NativeFormat = CreateNativeFormat();
		}

		/// <summary>
		/// The base stores the model object untyped. The cast cannot fail for objects given to this
		/// constructor, which accepts only a TObject.
		/// </summary>
		protected TObject ModelObject { get { return (TObject)base.ModelObject; } }

		protected TFormat NativeFormat { get; }

		protected internal override SizeF GetOriginalSize() {
			return (SizeF)ModelObject.OriginalSize;
		}
		protected override int GetRotationAngle() {
			return ModelObject.ShapeProperties.Transform2D.Rotation;
		}
		protected override void SetRotationAngle(int value) {
			ModelObject.ShapeProperties.Transform2D.Rotation = value;
		}
		protected override bool CanRotate() {
			return !ModelObject.PictureProperties.Locks.NoRotate;
		}
		protected internal override Outline GetOutline() {
			return ModelObject.ShapeProperties.Outline;
		}
		protected internal override IDrawingFill GetFill() {
			return ModelObject.ShapeProperties.Fill;
		}
		protected internal override void SetFill(IDrawingFill fill) {
			ModelObject.ShapeProperties.Fill = fill;
		}
		protected internal override ShapeStyle GetStyle() {
			return null;
		}
		protected override void OnModelObjectReleased() {
			NativeFormat.ReleaseModelObject();
			base.OnModelObjectReleased();
		}
	}
	#endregion

	#region NativePicture
	internal class NativeDrawingPicture : NativeDrawingPictureBase<ModelPicture, NativePictureFormat> {
		internal NativeDrawingPicture(NativeSubDocument subDocument, ModelPicture modelPicture, NativeShape owner)
			: base(subDocument, modelPicture, owner) {
		}

		protected override NativePictureFormat CreateNativeFormat() {
			return new NativePictureFormat(ModelObject);
		}

		public override ShapeType Type { get { return ShapeType.Picture; } }
		public override PictureFormat PictureFormat { get { return NativeFormat; } }
	}
	#endregion

	#region NativeOleObject
	/// <summary>
	/// Handles embedded objects whose content is an OleObject; the factory sends any other embedded
	/// content to NativeActiveX.
	/// </summary>
	internal class NativeOleObject : NativeDrawingPictureBase<EmbeddedObject, NativeOleFormat> {
		internal NativeOleObject(NativeSubDocument subDocument, EmbeddedObject embeddedObject, NativeShape owner)
			: base(subDocument, embeddedObject, owner) {
		}

		protected override NativeOleFormat CreateNativeFormat() {
			return new NativeOleFormat(ModelObject);
		}

		public override ShapeType Type { get { return ShapeType.OleObject; } }
		public override OleFormat OleFormat { get { return NativeFormat; } }
	}
	#endregion

	#region NativeActiveX
	internal class NativeActiveX : NativeDrawingPictureBase<EmbeddedObject, NativeActiveXFormat> {
		internal NativeActiveX(NativeSubDocument subDocument, EmbeddedObject embeddedObject, NativeShape owner)
			: base(subDocument, embeddedObject, owner) {
		}

		protected override NativeActiveXFormat CreateNativeFormat() {
			return new NativeActiveXFormat(ModelObject);
		}

		public override ShapeType Type { get { return ShapeType.ActiveXControl; } }
		public override ActiveXFormat ActiveXFormat { get { return NativeFormat; } }
	}
	#endregion

	#region NativeChart
	internal class NativeChart : NativeDrawingPictureBase<ModelChart, NativeChartFormat> {
		internal static readonly SizeF DefaultSize = new SizeF(8640f, 5040f);
		internal NativeChart(NativeSubDocument subDocument, ModelChart chart, NativeShape owner)
			: base(subDocument, chart, owner) {
		}

		protected override NativeChartFormat CreateNativeFormat() {
			return new NativeChartFormat(ModelObject);
		}

		public override ShapeType Type { get { return ShapeType.Chart; } }
		/// <summary>
		/// One chart-format wrapper serves as both the picture format and the chart format, while
		/// the OLE format is reported as null.
		/// </summary>
		public override PictureFormat PictureFormat { get { return NativeFormat; } }
		public override OleFormat OleFormat { get { return null; } }
		public override ChartFormat ChartFormat { get { return NativeFormat; } }
	}
	#endregion
}
