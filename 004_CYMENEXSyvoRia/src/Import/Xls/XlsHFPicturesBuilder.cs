/*
 * Turns the shapes of a header/footer drawing group into HFPicture objects on the current
 * worksheet or chartsheet. The static entry point creates a builder and walks the group's direct
 * children. Each shape container that yields an image has that image registered in the workbook
 * image cache. The builder then merges drawing-group properties and maps the shape name to a
 * header/footer slot. It copies size, colour, contrast, brightness and crop settings into the
 * picture and adds the picture to the sheet's header/footer picture collection. GetDrawingGroup
 * supplies the header/footer drawing group read by XlsCommandHFPicture to the base builder.
 */
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.Numbers;
using CYMENEX.SyvoRia.Model.Internal;
using CYMENEX.XtraExport.Xls;
using CYMENEX.XtraExport;
using CYMENEX.Office.Utils.Diagnostics;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.Office.DocumentFormat;
using CYMENEX.Office.Enumerations;
using CYMENEX.Office.Model;
using TColor = CYMENEX.Drawing.Color;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.Office.Export.OpenXml;
using CYMENEX.Office.DocumentFormat.Utils;
using CYMENEX.SyvoRia.Export.OpenXml;
using CYMENEX.SyvoRia.Model.DataValidationRules;
using CYMENEX.SyvoRia.Import.Xls;
using IOException = System.IO.IOException;
using Drawing = CYMENEX.Drawing;


namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsHFPicturesBuilder : XlsDrawingObjectsBuilderBase {
		public static void HandleShapeGroup(XlsContentBuilder contentBuilder, OfficeDrawingPartBase part) {
			XlsHFPicturesBuilder builder = new XlsHFPicturesBuilder();
			builder.HandleShapeGroupCore(contentBuilder, part);
		}
		protected override OfficeArtDrawingGroupContainer GetDrawingGroup(XlsContentBuilder contentBuilder) {
			return contentBuilder.DrawingGroupHF;
		}

		/// <summary>
		/// Only direct children that are shape containers are handled. Any other part, including a
		/// nested group, is skipped without recursion.
		/// </summary>
		void HandleShapeGroupCore(XlsContentBuilder contentBuilder, OfficeDrawingPartBase part) {
			OfficeArtShapeGroupContainer group = part as OfficeArtShapeGroupContainer;
			if (group != null) {
				List<OfficeDrawingPartBase> items = group.Items;
				for (int i = 0; i < items.Count; i++) {
					OfficeArtShapeContainer shape = items[i] as OfficeArtShapeContainer;
					if (shape != null)
						HandleShape(contentBuilder, shape);
				}
			}
		}
		void HandleShape(XlsContentBuilder contentBuilder, OfficeArtShapeContainer shape) {	   
			// A worksheet takes precedence over a chartsheet. With neither, the shape is dropped
			// silently.
			InternalSheetBase targetSheet = contentBuilder.CurrentWorksheet ?? (InternalSheetBase)contentBuilder.CurrentChartsheet;
			if (targetSheet == null)
				return;
			OfficeImage image = GetImage(contentBuilder, shape);
			if (image != null) {
				// The image is replaced by the one the cache returns, so the picture refers to the
				// workbook's cached instance.
				image = targetSheet.Workbook.ImageCache.AddImage(image.EncapsulatedOfficeNativeImage);
				MergeDrawingGroupProperties(contentBuilder, shape);
				// GetType reports an invalid file when the shape name matches no header/footer
				// slot.
				HFPicture picture = new HFPicture(targetSheet, image, GetType(shape.ShapeName, contentBuilder));
				SetupHeaderFooterPicture(picture, shape);
				targetSheet.Properties.HeaderFooter.Pictures.AddCore(picture);
			}
		}
		void SetupHeaderFooterPicture(HFPicture picture, OfficeArtShapeContainer shape) {
			OfficeArtProperties artProperties = shape.ArtProperties;
			// The property changes are grouped between BeginUpdate and EndUpdate. The finally
			// block ensures EndUpdate runs even if a setter throws.
			picture.BeginUpdate();
			try {
				picture.Title = artProperties.BlipName;
				OfficeArtClientAnchorHeaderFooter clientAnchor = shape.ClientAnchor as OfficeArtClientAnchorHeaderFooter;
				if (clientAnchor != null) {
					DocumentModelUnitConverter converter = picture.DocumentModel.UnitConverter;
					// The anchor size is in pixels and is converted to model units. Without a
					// header/footer anchor, the picture keeps its existing size.
					picture.Width = converter.PixelsToModelUnits(clientAnchor.Width);
					picture.Height = converter.PixelsToModelUnits(clientAnchor.Height);
				}
				DrawingBlipBooleanProperties blipBooleanProperties = artProperties.GetBlipBooleanProperties();
				if (blipBooleanProperties != null) {
					// Each flag is copied only when its Use flag is set; otherwise the picture's
					// current value stays.
					if (blipBooleanProperties.UsePictureBiLevel)
						picture.Bilevel = blipBooleanProperties.PictureBiLevel;
					if (blipBooleanProperties.UsePictureGray)
						picture.Grayscale = blipBooleanProperties.PictureGray;
				}
				DrawingBooleanProtectionProperties protectionProperties = artProperties.GetProtectionProperties();
				if (protectionProperties != null) {
					if (protectionProperties.UseLockAspectRatio)
						picture.LockAspectRatio = protectionProperties.LockAspectRatio;
				}
				DrawingShapeBooleanProperties shapeBooleanProperties = artProperties.GetShapeBooleanProperties();
				if (shapeBooleanProperties != null) {
					if (shapeBooleanProperties.UsePreferRelativeResize)
						picture.RelativeResize = shapeBooleanProperties.PreferRelativeResize;
				}
				// Crops are converted against the original image size: left and right use
				// OriginalWidth, and top and bottom use OriginalHeight.
				picture.Contrast = HFValueConverter.ConvertContrastToPercentage("f", artProperties.Contrast);
				picture.Brightness = HFValueConverter.ConvertBrightnessToPercentage("f", artProperties.Brightness);
				float originalWidth = picture.OriginalWidth;
				float originalHeight = picture.OriginalHeight;
				picture.CropLeft = HFValueConverter.ConvertCropToModelUnits(artProperties.CropFromLeft, originalWidth);
				picture.CropRight = HFValueConverter.ConvertCropToModelUnits(artProperties.CropFromRight, originalWidth);
				picture.CropTop = HFValueConverter.ConvertCropToModelUnits(artProperties.CropFromTop, originalHeight);
				picture.CropBottom = HFValueConverter.ConvertCropToModelUnits(artProperties.CropFromBottom, originalHeight);
			}
			finally {
				picture.EndUpdate();
			}
		}
		/// <summary>
		/// Looks up the shape name by value in the exporter's type-to-name table, scanning every
		/// entry. An unmatched name triggers ThrowInvalidFile. The OddCenterHeader result is
		/// reached only if that call returns.
		/// </summary>
		HeaderFooterType GetType(string name, XlsContentBuilder contentBuilder) {
			Dictionary<HeaderFooterType, string> values = RelationBasedExporter.HeaderFooterTypeTable.Value;
			foreach (HeaderFooterType type in values.Keys) {
				if (values[type] == name)
					return type;
			}
			contentBuilder.ThrowInvalidFile("Invalid header footer picture type!");
			return HeaderFooterType.OddCenterHeader;
		}
	}
}
