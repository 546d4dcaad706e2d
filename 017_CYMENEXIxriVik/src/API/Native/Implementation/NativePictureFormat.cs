/*
 * Implements the public picture format over a model picture and is also the base of the chart, OLE
 * and ActiveX formats. The geometry preset and connection site count come from the shape
 * properties. The source crop rectangle is converted between the API's float offsets and the
 * model's integer percentages. New images are installed inside a document update, and
 * DoTransactedAction is the shared BeginUpdate/EndUpdate wrapper that derived classes also call.
 */
using System;
using System.Drawing;
using CYMENEX.Drawing.GdiPlus.Internal;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativePictureFormat
	internal class NativePictureFormat : ModelObjectWrapper<ModelPicture>, PictureFormat {
		public NativePictureFormat(ModelPicture picture) : base(picture) {
		}
		DocumentModel DocumentModel { get { return ModelObject.PieceTable.DocumentModel; } }
		/// <summary>
		/// The casts map by numeric value between the public geometry preset and the drawing
		/// ShapePreset.
		/// </summary>
		public ShapeGeometryPreset Preset { get { return (ShapeGeometryPreset)ModelObject.ShapeProperties.ShapeType; } set { ModelObject.ShapeProperties.ShapeType = (Office.Drawing.ShapePreset)value; } }
		public int ConnectionSiteCount { get { return ModelObject.ShapeProperties.GetShapeGeometry().ConnectionSites.Count; } }
		public RectangleOffset SourceRect {
			get { return CreateAPIRectangleOffset(ModelObject.BlipFill.SourceRectangle); }
			set { ModelObject.BlipFill.SourceRectangle = CreateModelRectangleOffset(value); }
		}
		public OfficeImage Picture { get { return ModelObject.BlipFill.Blip.Image; } }
		public string PictureUri {
			get {
				OfficeImage picture = Picture;
				// With no image, reading returns an empty string and writing is ignored.
				return picture != null ? picture.Uri : string.Empty;
			}
			set {
				OfficeImage picture = Picture;
				if (picture != null)
					picture.Uri = value;
			}
		}
		public void SetPicture(Image image) {
			SetPictureCore(OfficeImage.CreateImage(GdiPlusImage.Wrap(image)));
		}
		public void SetPicture(DocumentImageSource imageSource) {
			SetPictureCore(imageSource.CreateImage(DocumentModel));
		}
		protected void DoTransactedAction(Action action) {
			DocumentModel.BeginUpdate();
			try {
				action();
			}
			finally {
				DocumentModel.EndUpdate();
			}
		}
		void SetPictureCore(OfficeImage image) {
			// Setting an image also turns on stretch fill. When the picture sits in a
			// DrawingObjectRun with a locked aspect ratio, its size is recalculated from the
			// original size to keep its proportions.
			DoTransactedAction(() => {
				ModelObject.BlipFill.Blip.Image = image;
				ModelObject.BlipFill.Stretch = true;
				DrawingObjectRun drWrapper = ModelObject.Container as DrawingObjectRun;
				if (drWrapper != null && drWrapper.LockAspectRatio)
					ModelObject.RecalculateSizeKeepAspectRatio((SizeF)ModelObject.OriginalSize);
			});
		}
		Office.Model.RectangleOffset CreateModelRectangleOffset(RectangleOffset value) {
			// The model constructor takes bottom, left, right, top, while the API constructor
			// below takes left, top, right, bottom; each value is matched by name.
			return new Office.Model.RectangleOffset(ToPercentage(value.BottomOffset), ToPercentage(value.LeftOffset), ToPercentage(value.RightOffset), ToPercentage(value.TopOffset));
		}
		RectangleOffset CreateAPIRectangleOffset(Office.Model.RectangleOffset modelSourceRect) {
			return new RectangleOffset(FromPercentage(modelSourceRect.LeftOffset), FromPercentage(modelSourceRect.TopOffset), FromPercentage(modelSourceRect.RightOffset), FromPercentage(modelSourceRect.BottomOffset));
		}
		int ToPercentage(float value) {
			// Offsets are clamped to the range -1000 to 1000 before conversion, so 2500 is
			// converted as if it were 1000.
			float limitedValue = Math.Min(1000f, Math.Max(-1000f, value));
			return DrawingValueConverter.ToPercentage(limitedValue);
		}
		float FromPercentage(int value) {
			return (float)DrawingValueConverter.FromPercentage(value);
		}
	}
	#endregion
}
