/*
 * Writes one picture into an RTF stream, optionally followed by a WMF copy of the same image.
 * RtfShapePictureExportHelper.Export drives the process. It asks the CreateRtfPictureExporter
 * factory for a format-specific exporter and wraps that exporter's output in prefix and postfix
 * groups supplied by a subclass (bare, inline, or floating). Each exporter writes one picture
 * group: a header with sizes, scale, crop, optional properties and URI, followed by the image
 * bytes as hex. All these classes share one parameters object, and the helper clears its Image
 * once both copies are written. RtfDrawingBlipFillExportHelper separately writes the crop shape
 * properties and the effects of a blip fill.
 */
using System;
using System.Linq;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using System.Drawing;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Export.Rtf {
	#region RtfShapePictureExportHelper
	/// <summary>
	/// Subclasses supply four hooks; each prefix must open the groups that the matching postfix
	/// closes, so the RTF group nesting stays balanced.
	/// </summary>
	public abstract class RtfShapePictureExportHelper<T> where T : RtfShapePictureExportParameters {
		protected abstract void ExportShapePicturePrefix(RtfBuilder rtfBuilder);
		protected abstract void ExportShapePicturePostfix(RtfBuilder rtfBuilder, T parameters);
		protected abstract void ExportNonShapePicturePrefix(RtfBuilder rtfBuilder);
		protected abstract void ExportNonShapePicturePostfix(RtfBuilder rtfBuilder);
		/// <summary>
		/// The picture is written first in its own raw format. A second WMF copy follows only when
		/// the raw format is not already WMF, DuplicateObjectAsMetafile is set, and the image can
		/// produce WMF bytes.
		/// </summary>
		public virtual void Export(RtfBuilder rtfBuilder, T parameters) {
			OfficeImageFormat format = parameters.Image.RawFormat;
			ExportShapePicture(rtfBuilder, parameters, format);
			if (!format.Equals(OfficeImageFormat.Wmf) && parameters.DuplicateObjectAsMetafile && parameters.Image.CanGetImageBytes(OfficeImageFormat.Wmf)) {
				RtfShapePictureExporter wmfExporter = RtfShapePictureExporter.CreateRtfPictureExporter(rtfBuilder, parameters, OfficeImageFormat.Wmf);
				// A null exporter means the image cannot export WMF, and then no wrapper groups
				// are written for the copy either.
				if (wmfExporter != null) {
					ExportNonShapePicturePrefix(rtfBuilder);
					wmfExporter.Export();
					ExportNonShapePicturePostfix(rtfBuilder);
				}
			}
			// Clearing Image means the same parameters cannot be passed to Export again without
			// assigning a new image, because the first line would dereference null.
			parameters.Image = null;
		}
		/// <summary>
		/// If the factory returns null, nothing is written, not even the prefix and postfix groups.
		/// </summary>
		void ExportShapePicture(RtfBuilder rtfBuilder, T parameters, OfficeImageFormat format) {
			RtfShapePictureExporter exporter = RtfShapePictureExporter.CreateRtfPictureExporter(rtfBuilder, parameters, format);
			if (exporter != null) {
				ExportShapePicturePrefix(rtfBuilder);
				exporter.Export();
				ExportShapePicturePostfix(rtfBuilder, parameters);
			}
		}
	}
	#endregion
	#region RtfDrawingBlipFillExportHelper
	public class RtfDrawingBlipFillExportHelper : RtfShapeExportHelperBase<DrawingBlipFill> {
		public RtfDrawingBlipFillExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder)
			: base(pieceTable, rtfBuilder) {
		}
		/// <summary>
		/// Crop properties are written before the effect output, so they appear first in the
		/// stream.
		/// </summary>
		public override void Export(DrawingBlipFill blipFill) {
			WriteCropping(blipFill.SourceRectangle);
			ProcessDrawingEffects(blipFill.Blip.Effects);
		}
		void ProcessDrawingEffects(DrawingEffectCollection effectCollection) {
			RtfDrawingEffectCollectionExportHelper exportHelper = new RtfDrawingEffectCollectionExportHelper(PieceTable, RtfBuilder);
			exportHelper.Export(effectCollection);
		}
		void WriteCropping(RectangleOffset sourceRect) {
			// When all four offsets are zero nothing is written; otherwise all four properties are
			// written, including any zero ones, in the order top, bottom, left, right.
			if (sourceRect.TopOffset == 0 && sourceRect.LeftOffset == 0 && sourceRect.RightOffset == 0 && sourceRect.BottomOffset == 0)
				return;
			RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.CropFromTop, MathUtils.ThousandthOfPercentToFixedPointsChecked(sourceRect.TopOffset));
			RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.CropFromBottom, MathUtils.ThousandthOfPercentToFixedPointsChecked(sourceRect.BottomOffset));
			RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.CropFromLeft, MathUtils.ThousandthOfPercentToFixedPointsChecked(sourceRect.LeftOffset));
			RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.CropFromRight, MathUtils.ThousandthOfPercentToFixedPointsChecked(sourceRect.RightOffset));
		}
	}
	#endregion
	#region RtfBlipFillPictureExportHelper
	/// <summary>
	/// Every hook is empty, so both the main picture group and any WMF copy are written with no
	/// surrounding group.
	/// </summary>
	public class RtfBlipFillPictureExportHelper : RtfShapePictureExportHelper<RtfShapePictureExportParameters> {
		protected override void ExportNonShapePicturePostfix(RtfBuilder rtfBuilder) {
		}
		protected override void ExportNonShapePicturePrefix(RtfBuilder rtfBuilder) {
		}
		protected override void ExportShapePicturePostfix(RtfBuilder rtfBuilder, RtfShapePictureExportParameters parameters) {
		}
		protected override void ExportShapePicturePrefix(RtfBuilder rtfBuilder) {
		}
	}
	#endregion
	#region RtfInlinePictureExportHelper
	/// <summary>
	/// The main picture goes inside one group introduced by the ShapePicture command, and the WMF
	/// copy goes inside one group introduced by NonShapePicture.
	/// </summary>
	public class RtfInlinePictureExportHelper : RtfShapePictureExportHelper<RtfShapePictureExportParameters> {
		protected override void ExportShapePicturePrefix(RtfBuilder rtfBuilder) {
			rtfBuilder.OpenGroup();
			rtfBuilder.WriteCommand(RtfExportSR.ShapePicture);
		}
		protected override void ExportShapePicturePostfix(RtfBuilder rtfBuilder, RtfShapePictureExportParameters parameters) {
			rtfBuilder.CloseGroup();
		}
		protected override void ExportNonShapePicturePrefix(RtfBuilder rtfBuilder) {
			rtfBuilder.OpenGroup();
			rtfBuilder.WriteCommand(RtfExportSR.NonShapePicture);
		}
		protected override void ExportNonShapePicturePostfix(RtfBuilder rtfBuilder) {
			rtfBuilder.CloseGroup();
		}
	}
	#endregion
	#region RtfFloatingObjectPictureExportHelper
	public class RtfFloatingObjectPictureExportHelper : RtfShapePictureExportHelper<RtfShapePictureExportParameters> {
		/// <summary>
		/// Two groups are opened, the shape property and its value, so the picture becomes the
		/// value of the picture-binary-data property; the postfix closes both.
		/// </summary>
		protected override void ExportShapePicturePrefix(RtfBuilder rtfBuilder) {
			rtfBuilder.OpenGroup();
			rtfBuilder.WriteCommand(RtfExportSR.ShapeProperty);
			rtfBuilder.WriteShapePropertyName(RtfDrawingKeywords.PictureBinaryData);
			rtfBuilder.OpenGroup();
			rtfBuilder.WriteCommand(RtfExportSR.ShapePropertyValue);
		}
		protected override void ExportShapePicturePostfix(RtfBuilder rtfBuilder, RtfShapePictureExportParameters parameters) {
			rtfBuilder.CloseGroup();
			rtfBuilder.CloseGroup();
			// Floating objects get their click hyperlink here, after the property closes. Inline
			// objects instead write it inside the picture-properties group, because
			// DoNotExportProperties returns true whenever Inline is false.
			if (!parameters.Inline && parameters.NonVisualDrawingObjectProperties != null) {
				RtfNonVisualDrawingObjectPropertiesHelper helper = new RtfNonVisualDrawingObjectPropertiesHelper(parameters.PieceTable, rtfBuilder, false);
				helper.WriteHyperlinkInfo(parameters.NonVisualDrawingObjectProperties.ClickHyperlink);
			}
		}
		/// <summary>
		/// The WMF copy is placed in a shape-result group that first ends the paragraph and resets
		/// paragraph properties; the postfix closes that single group.
		/// </summary>
		protected override void ExportNonShapePicturePrefix(RtfBuilder rtfBuilder) {
			rtfBuilder.OpenGroup();
			rtfBuilder.WriteCommand(RtfExportSR.ShapeResult);
			rtfBuilder.WriteCommand(RtfExportSR.EndOfParagraph);
			rtfBuilder.WriteCommand(RtfExportSR.ResetParagraphProperties);
		}
		protected override void ExportNonShapePicturePostfix(RtfBuilder rtfBuilder) {
			rtfBuilder.CloseGroup();
		}
	}
	#endregion
	#region RtfShapePictureExporter
	/// <summary>
	/// Subclasses provide the picture type keyword, the sizes, the scale in percent, and the byte
	/// stream; this base class turns them into one complete picture group.
	/// </summary>
	public abstract class RtfShapePictureExporter {
		readonly RtfBuilder rtfBuilder;
		internal readonly RtfShapePictureExportParameters parameters;
		#region Abstract
		protected abstract Size GetPictureSize();
		protected abstract Size GetDesiredPictureSize();
		protected abstract SizeF GetPictureScale();
		protected abstract string RtfPictureType { get; }
		protected internal abstract System.IO.Stream GetImageBytesStream();
		#endregion
		/// <summary>
		/// Returns null when the image cannot export the requested format. Any format other than
		/// WMF, EMF or JPEG is written through the PNG exporter.
		/// </summary>
		internal static RtfShapePictureExporter CreateRtfPictureExporter(RtfBuilder rtfBuilder, RtfShapePictureExportParameters parameters, OfficeImageFormat imageFormat) {
			if (!parameters.Image.IsExportSupported(imageFormat))
				return null;
			if (imageFormat.Equals(OfficeImageFormat.Wmf))
				return new RtfShapeWmfPictureExporter(rtfBuilder, parameters);
			if (imageFormat.Equals(OfficeImageFormat.Emf))
				return new RtfShapeEmfPictureExporter(rtfBuilder, parameters);
			if (imageFormat.Equals(OfficeImageFormat.Jpeg))
				return new RtfShapeJpegPictureExporter(rtfBuilder, parameters);
			return new RtfShapePngPictureExporter(rtfBuilder, parameters);
		}
		protected RtfShapePictureExporter(RtfBuilder rtfBuilder, RtfShapePictureExportParameters parameters) {
			this.rtfBuilder = rtfBuilder;
			this.parameters = parameters;
		}
		#region Properties
		protected RtfBuilder RtfBuilder { get { return rtfBuilder; } }
		protected PieceTable PieceTable { get { return parameters.PieceTable; } }
		protected OfficeImage Image { get { return parameters.Image; } }
		protected SizeF ActualSize { get { return parameters.ActualSize; } }
		protected Size OriginalSize { get { return parameters.OriginalSize; } }
		protected RectangleOffset RectangleOffset { get { return parameters.RectangleOffset; } }
		protected DocumentModelUnitConverter UnitConverter { get { return parameters.UnitConverter; } }
		#endregion
		/// <summary>
		/// CloseGroup runs in finally, so the picture group is closed even if fetching or writing
		/// the bytes throws; the using block disposes the stream.
		/// </summary>
		public virtual void Export() {
			RtfBuilder.OpenGroup();
			WritePictureHeader();
			try {
				using (System.IO.Stream stream = GetImageBytesStream()) {
					RtfBuilder.WriteStreamAsHex(stream);
				}
			}
			finally {
				RtfBuilder.CloseGroup();
			}
		}
		protected virtual void WritePictureShapeProperties() {
			NonVisualDrawingObjectProperties properties = parameters.NonVisualDrawingObjectProperties;
			// The group is skipped only when there are no inline properties worth writing and no
			// blob. A floating object with a blob still gets the group, but then only the blob is
			// written inside it.
			if (DoNotExportProperties(properties) && parameters.MetroBlobContent == null)
				return;
			RtfBuilder.OpenGroup();
			try {
				RtfBuilder.WriteCommand(RtfExportSR.PictureProperties);
				if (properties != null && parameters.Inline)
					WriteNonVisualDrawingObjectProperties(properties);
				GraphicalObjectFrameLocking locks = parameters.Locks;
				// Locks are written only for inline pictures, and only when the group exists at
				// all. Locks by themselves never cause the group to be opened, because
				// DoNotExportProperties ignores them.
				if (locks != null && parameters.Inline)
					new RtfGraphicalObjectFrameLockingHelper(PieceTable, RtfBuilder, false).Export(locks);
				if (parameters.MetroBlobContent != null)
					RtfBuilder.WriteShapePropertyStreamAsHex(RtfDrawingKeywords.MetroBlob, parameters.MetroBlobContent);
			}
			finally {
				RtfBuilder.CloseGroup();
			}
		}
		/// <summary>
		/// True when the picture is not inline, when there are no properties, or when the
		/// properties have no hyperlink, no name and no description.
		/// </summary>
		bool DoNotExportProperties(NonVisualDrawingObjectProperties properties) {
			return !parameters.Inline || properties == null || (properties.ClickHyperlink == null && String.IsNullOrEmpty(properties.Name) && String.IsNullOrEmpty(properties.Description));
		}
		protected internal void WriteNonVisualDrawingObjectProperties(NonVisualDrawingObjectProperties properties) {
			RtfNonVisualDrawingObjectPropertiesHelper helper = new RtfNonVisualDrawingObjectPropertiesHelper(PieceTable, RtfBuilder, false);
			helper.WriteName(properties.Name);
			helper.WriteDescription(properties.Description);
			helper.WriteHyperlinkInfo(properties.ClickHyperlink);
		}
		protected void WritePictureHeader() {
			Size picSize = GetPictureSize();
			Size desiredSize = GetDesiredPictureSize();
			SizeF scale = GetPictureScale();
			// Halves the sizes until both desired dimensions fit in 32767 and doubles the scale to
			// compensate, so desired size times scale stays the same. Example: a desired size of
			// 70000×20000 at scale 100 becomes 35000×10000 at 200, then 17500×5000 at 400. Integer
			// division truncates odd values.
			while (desiredSize.Width > 32767 || desiredSize.Height > 32767) {
				desiredSize.Width /= 2;
				desiredSize.Height /= 2;
				scale.Width *= 2;
				scale.Height *= 2;
				picSize.Width /= 2;
				picSize.Height /= 2;
			}
			RtfBuilder.WriteCommand(RtfExportSR.Picture);
			// The optional properties group sits between the picture keyword and the picture type
			// keyword.
			WritePictureShapeProperties();
			RtfBuilder.WriteCommand(RtfPictureType);
			// Every size and scale is clamped to at least 1, so halving or a tiny image never
			// produces a zero value; scales are rounded to whole percents.
			RtfBuilder.WriteCommand(RtfExportSR.PictureWidth, Math.Max(picSize.Width, 1));
			RtfBuilder.WriteCommand(RtfExportSR.PictureHeight, Math.Max(picSize.Height, 1));
			RtfBuilder.WriteCommand(RtfExportSR.PictureDesiredWidth, Math.Max(desiredSize.Width, 1));
			RtfBuilder.WriteCommand(RtfExportSR.PictureDesiredHeight, Math.Max(desiredSize.Height, 1));
			RtfBuilder.WriteCommand(RtfExportSR.PictureScaleX, Math.Max((int)Math.Round(scale.Width), 1));
			RtfBuilder.WriteCommand(RtfExportSR.PictureScaleY, Math.Max((int)Math.Round(scale.Height), 1));
			// Crop values are measured against the desired size after any halving. Each value is
			// the gap between an edge of the desired size and the corresponding edge of the actual
			// rectangle.
			RelativeRect rect = new RelativeRect(RectangleOffset.LeftOffset, RectangleOffset.TopOffset, RectangleOffset.RightOffset, RectangleOffset.BottomOffset);
			if (!rect.IsEmpty) {
				Rectangle r = rect.GetActualRect(desiredSize);
				RtfBuilder.WriteCommand(RtfExportSR.PictureCropLeft, r.Left);
				RtfBuilder.WriteCommand(RtfExportSR.PictureCropRight, desiredSize.Width - r.Right);
				RtfBuilder.WriteCommand(RtfExportSR.PictureCropTop, r.Top);
				RtfBuilder.WriteCommand(RtfExportSR.PictureCropBottom, desiredSize.Height - r.Bottom);
			}
			// The image URI gets its own group, which is closed in finally, the same way as the
			// main group.
			if (!String.IsNullOrEmpty(Image.Uri)) {
				RtfBuilder.OpenGroup();
				try {
					RtfBuilder.WriteCommand(RtfExportSR.DxImageUri);
					RtfBuilder.WriteText(Image.Uri);
				}
				finally {
					RtfBuilder.CloseGroup();
				}
			}
		}
	}
	#endregion
	#region RtfShapeBitmapPictureExporter
	/// <summary>
	/// Bitmap pictures take both their sizes directly from the image, and their bytes from
	/// GetImageBytesStreamSafe in the format named by the subclass.
	/// </summary>
	public abstract class RtfShapeBitmapPictureExporter : RtfShapePictureExporter {
		protected RtfShapeBitmapPictureExporter(RtfBuilder rtfBuilder, RtfShapePictureExportParameters parameters)
			: base(rtfBuilder, parameters) {
		}
		protected internal override System.IO.Stream GetImageBytesStream() {
			return Image.GetImageBytesStreamSafe(ImageFormat);
		}
		protected override Size GetPictureSize() {
			return Image.SizeInHundredthsOfMillimeter;
		}
		protected override Size GetDesiredPictureSize() {
			return Image.SizeInTwips;
		}
		/// <summary>
		/// The factor from CalculateScale is turned into the percent that the header expects; for
		/// example, 1.5 becomes 150.
		/// </summary>
		protected override SizeF GetPictureScale() {
			RelativeRect rect = new RelativeRect(RectangleOffset.LeftOffset, RectangleOffset.TopOffset, RectangleOffset.RightOffset, RectangleOffset.BottomOffset);
			SizeF res = ScalableObjectUtils.CalculateScale(GetDesiredPictureSize(), ActualSize, rect);
			return new SizeF(res.Width * 100, res.Height * 100);
		}
		protected abstract OfficeImageFormat ImageFormat { get; }
	}
	#endregion
	#region RtfShapeEmfPictureExporter
	/// <summary>
	/// EMF bytes are fetched explicitly in EMF format, and the picture is tagged with the emfblip
	/// keyword.
	/// </summary>
	public class RtfShapeEmfPictureExporter : RtfShapeMetafilePictureExporter {
		protected internal RtfShapeEmfPictureExporter(RtfBuilder rtfBuilder, RtfShapePictureExportParameters parameters)
			: base(rtfBuilder, parameters) {
		}
		protected override string RtfPictureType { get { return "\\emfblip"; } }
		protected internal override System.IO.Stream GetImageBytesStream() {
			return CYMENEX.Office.Utils.Internal.InternalOfficeImageHelper.GetImageBytesStream(parameters.Image, OfficeImageFormat.Emf);
		}
	}
	#endregion
	#region RtfShapeJpegPictureExporter
	public class RtfShapeJpegPictureExporter : RtfShapeBitmapPictureExporter {
		protected override string RtfPictureType { get { return "\\jpegblip"; } }
		protected override OfficeImageFormat ImageFormat { get { return OfficeImageFormat.Jpeg; } }
		protected internal RtfShapeJpegPictureExporter(RtfBuilder rtfBuilder, RtfShapePictureExportParameters parameters)
			: base(rtfBuilder, parameters) {
		}
	}
	#endregion
	#region RtfShapePngPictureExporter
	public class RtfShapePngPictureExporter : RtfShapeBitmapPictureExporter {
		protected override string RtfPictureType {
			get { return "\\pngblip"; }
		}
		protected override OfficeImageFormat ImageFormat {
			get { return OfficeImageFormat.Png; }
		}
		protected internal RtfShapePngPictureExporter(RtfBuilder rtfBuilder, RtfShapePictureExportParameters parameters)
			: base(rtfBuilder, parameters) {
		}
	}
	#endregion
	#region RtfShapeMetafilePictureExporter
	/// <summary>
	/// Metafile pictures take their picture size from OriginalSize, converted from model units to
	/// hundredths of a millimetre, unlike bitmaps, which read it from the image.
	/// </summary>
	public abstract class RtfShapeMetafilePictureExporter : RtfShapePictureExporter {
		protected RtfShapeMetafilePictureExporter(RtfBuilder rtfBuilder, RtfShapePictureExportParameters parameters)
			: base(rtfBuilder, parameters) {
		}
		protected override Size GetPictureSize() {
			return UnitConverter.ModelUnitsToHundredthsOfMillimeter(OriginalSize);
		}
		protected override Size GetDesiredPictureSize() {
			// The picture size comes from the original size in model units, while the desired size
			// comes from the image's twip size.
			return Image.SizeInTwips;
		}
		/// <summary>
		/// This computes the scale in the same way as the bitmap exporter does: the CalculateScale
		/// factor times 100.
		/// </summary>
		protected override SizeF GetPictureScale() {
			RelativeRect rect = new RelativeRect(RectangleOffset.LeftOffset, RectangleOffset.TopOffset, RectangleOffset.RightOffset, RectangleOffset.BottomOffset);
			SizeF res = ScalableObjectUtils.CalculateScale(GetDesiredPictureSize(), ActualSize, rect);
			return new SizeF(res.Width * 100, res.Height * 100);
		}
	}
	#endregion
	#region RtfShapeWmfPictureExporter
	/// <summary>
	/// WMF bytes are fetched explicitly in WMF format and tagged wmetafile8; this is the exporter
	/// used for the duplicate copy.
	/// </summary>
	public class RtfShapeWmfPictureExporter : RtfShapeMetafilePictureExporter {
		public RtfShapeWmfPictureExporter(RtfBuilder rtfBuilder, RtfShapePictureExportParameters parameters)
			: base(rtfBuilder, parameters) {
		}
		protected override string RtfPictureType { get { return "\\wmetafile8"; } }
		protected internal override System.IO.Stream GetImageBytesStream() {
			return CYMENEX.Office.Utils.Internal.InternalOfficeImageHelper.GetImageBytesStream(parameters.Image, OfficeImageFormat.Wmf);
		}
	}
	#endregion
}
