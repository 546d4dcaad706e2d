/*
 * Paints a preview of table borders into a width×height area and supplies preset image names for
 * five border positions. Each Draw method of BorderShadingFormHelper takes one border from the
 * IBorderShadingUserControl. It sets up a TableBorderCalculator at the painter's vertical DPI and
 * works out the border's drawn thickness. It then creates three corners along the line and draws
 * the line as two halves, each half described by its own PreviewBorderViewInfo. The middle corner
 * belongs to both halves and is exported once per half. The thickness is returned so the caller
 * can use the same offsets.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CYMENEX.IxriVik.Import.RtfExpImp;
using CYMENEX.Office.Localization;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Forms;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Controls;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Services;
using CYMENEX.Office;
using CYMENEX.Office.Layout;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Layout.TableLayout;

namespace CYMENEX.IxriVik.Forms {
    #region InfoPresets
    /// <summary>
    /// Preset for the inside horizontal border; like its sibling presets, it differs from the base
    /// only by the image name it returns.
    /// </summary>
    public class InsideHBorderInfoPreset : InfoPreset {
		#region Constructors
        /// <summary>
        /// The loader goes straight to InfoPreset; this class keeps no state of its own.
        /// </summary>
        public InsideHBorderInfoPreset(IExternalResourceImageLoader loader)
            : base(loader) {
		}	
		#endregion
		protected internal override string ImageName { get { return "BorderInsideHorizontal"; } }
    }
    /// <summary>
    /// Preset for the bottom border, identified to the base by the image name "BorderBottom".
    /// </summary>
    public class BottomBorderInfoPreset : InfoPreset {
		#region Constructors
        public BottomBorderInfoPreset(IExternalResourceImageLoader loader)
            : base(loader) {
		}	
		#endregion
		protected internal override string ImageName { get { return "BorderBottom"; } }
    }
    /// <summary>
    /// Preset for the left border, identified to the base by the image name "BorderLeft".
    /// </summary>
    public class LeftBorderInfoPreset : InfoPreset {
		#region Constructors
        public LeftBorderInfoPreset(IExternalResourceImageLoader loader)
            : base(loader) {
		}	
		#endregion
		protected internal override string ImageName { get { return "BorderLeft"; } }
    }
    /// <summary>
    /// Preset for the inside vertical border, identified by "BorderInsideVertical".
    /// </summary>
    public class InsideVBorderInfoPreset : InfoPreset {
		#region Constructors
        public InsideVBorderInfoPreset(IExternalResourceImageLoader loader)
            : base(loader) {
		}	
		#endregion
		protected internal override string ImageName { get { return "BorderInsideVertical"; } }
    }
    /// <summary>
    /// Preset for the right border, identified by "BorderRight".
    /// </summary>
    public class RightBorderInfoPreset : InfoPreset {
		#region Constructors
        public RightBorderInfoPreset(IExternalResourceImageLoader loader)
            : base(loader) {
		}	
		#endregion
        protected internal override string ImageName { get { return "BorderRight"; } }
    }
    #endregion
    /// <summary>
    /// Every Draw method is virtual, so a derived helper can replace the drawing of a single side.
    /// Each method returns the thickness it computed.
    /// </summary>
    public class BorderShadingFormHelper {
        /// <summary>
        /// Draws the right edge at x = width - actualBorder, from the top-right corner through a
        /// middle junction to the bottom-right corner. For width 100, height 60 and a thickness of
        /// 2, the corners sit at (98,0), (98,29) and (98,58). The two line rectangles are
        /// (0,0,98,29) and (0,29,98,29). Unlike the other Draw methods, this one uses the
        /// toLayoutUnitConverter argument for the thickness and the corners.
        /// </summary>
        public virtual int DrawRightBorder(IBorderShadingUserControl borderInfoSource, IColorProvider colorProvider, DocumentModelUnitConverter unitConverter, DocumentModelUnitToLayoutUnitConverter toLayoutUnitConverter, GraphicsDocumentLayoutExporterTableBorder exporter, int width, int height) {
            PreviewBorderViewInfo viewInfo = new PreviewBorderViewInfo();
            viewInfo.Border = borderInfoSource.RightBorder;
            viewInfo.BorderType = BorderTypes.Right;
            // The pixel converter takes the painter's vertical DPI, so the thickness is measured
            // in device pixels of the target surface.
            DocumentLayoutUnitPixelsConverter pixelsConverter = new DocumentLayoutUnitPixelsConverter(exporter.Painter.DpiY);
            TableBorderCalculator borderCalculator = new TableBorderCalculator(unitConverter, pixelsConverter);
            // This thickness shifts the corner positions and shrinks the rectangles, keeping the
            // line within the width×height area.
            int actualBorder = GetActualBorderWidth(viewInfo.Border, toLayoutUnitConverter, borderCalculator);
            // Each corner receives the borders that meet at it; null fills the slots for sides
            // that do not exist at that point of the preview.
            CornerViewInfoBase upCorner = CornerViewInfoBase.CreateCorner(CornerViewInfoType.InnerTopRight, toLayoutUnitConverter, borderCalculator, borderInfoSource.TopBorder, null, null, borderInfoSource.RightBorder, 0, colorProvider);
            CornerViewInfoBase downCorner = CornerViewInfoBase.CreateCorner(CornerViewInfoType.InnerBottomRight, toLayoutUnitConverter, borderCalculator, borderInfoSource.BottomBorder, borderInfoSource.RightBorder, null, null, 0, colorProvider);
            // The middle junction joins the inside horizontal border to the right edge, so
            // RightBorder is passed in two slots.
            CornerViewInfoBase middleCorner = CornerViewInfoBase.CreateCorner(CornerViewInfoType.InnerRightMiddle, toLayoutUnitConverter, borderCalculator, borderInfoSource.InsideHBorder, borderInfoSource.RightBorder, null, borderInfoSource.RightBorder, 0, colorProvider);
            // The upper half runs from the top corner to the middle junction.
            viewInfo.StartCorner = upCorner;
            viewInfo.EndCorner = middleCorner;
			exporter.ExportTableBorderCorner(upCorner, width - actualBorder, 0);
			// The middle junction sits at half of the span left after the thickness: with height
			// 60 and thickness 2 that is 58 / 2 = 29.
			exporter.ExportTableBorderCorner(middleCorner, width - actualBorder, (height - actualBorder) / 2);
			exporter.ExportTableBorder(viewInfo.Border, new Rectangle(0, 0, width - actualBorder, (height - actualBorder) / 2), toLayoutUnitConverter, borderCalculator, viewInfo);

            // A second view info is needed because the lower half has different start and end
            // corners; the Border and BorderType values are the same.
            PreviewBorderViewInfo viewInfo2 = new PreviewBorderViewInfo();
            viewInfo2.Border = borderInfoSource.RightBorder;
            viewInfo2.BorderType = BorderTypes.Right;
            viewInfo2.StartCorner = middleCorner;
            viewInfo2.EndCorner = downCorner;
			// The middle corner is exported again as the start of the lower half.
			exporter.ExportTableBorderCorner(middleCorner, width - actualBorder, (height - actualBorder) / 2);
			exporter.ExportTableBorderCorner(downCorner, width - actualBorder, height - actualBorder);
			// The lower rectangle starts where the upper one ends. For an odd span such as 59,
			// integer division gives 29 for both the offset and the height.
			exporter.ExportTableBorder(viewInfo2.Border, new Rectangle(0, (height - actualBorder) / 2, width - actualBorder, (height - actualBorder) / 2), toLayoutUnitConverter, borderCalculator, viewInfo2);
            // The caller gets back the same thickness that was used for the offsets.
            return actualBorder;

        }
		/// <summary>
		/// Draws the left edge at x = 0, from the top-left corner through a middle junction to the
		/// bottom-left corner. The thickness and the corners use a pixel converter built here from
		/// unitConverter.
		/// </summary>
		public virtual int DrawLeftBorder(IBorderShadingUserControl borderInfoSource, IColorProvider colorProvider, DocumentModelUnitConverter unitConverter, DocumentModelUnitToLayoutUnitConverter toLayoutUnitConverter, GraphicsDocumentLayoutExporterTableBorder exporter, int width, int height) {
			PreviewBorderViewInfo viewInfo = new PreviewBorderViewInfo();
			viewInfo.Border = borderInfoSource.LeftBorder;
			viewInfo.BorderType = BorderTypes.Left;
			// This converter maps model units to pixels at the painter's vertical DPI and feeds
			// both the thickness and the corners.
			DocumentModelUnitToLayoutUnitConverter converter = unitConverter.CreateConverterToLayoutUnits(DocumentLayoutUnit.Pixel, exporter.Painter.DpiY);
			DocumentLayoutUnitPixelsConverter pixelsConverter = new DocumentLayoutUnitPixelsConverter(exporter.Painter.DpiY);
			TableBorderCalculator borderCalculator = new TableBorderCalculator(unitConverter, pixelsConverter);
			int actualBorder = GetActualBorderWidth(viewInfo.Border, converter, borderCalculator);
			// The top-left corner joins the top border and the left edge; the null slots are the
			// sides missing at the table's outer corner.
			CornerViewInfoBase upCorner = CornerViewInfoBase.CreateCorner(CornerViewInfoType.InnerTopLeft, converter, borderCalculator, null, null, borderInfoSource.TopBorder, borderInfoSource.LeftBorder, 0, colorProvider);
			CornerViewInfoBase downCorner = CornerViewInfoBase.CreateCorner(CornerViewInfoType.InnerBottomLeft, converter, borderCalculator, null, borderInfoSource.LeftBorder, borderInfoSource.BottomBorder, null, 0, colorProvider);
			// The middle junction is where the inside horizontal border meets the left edge, which
			// is why LeftBorder fills two slots.
			CornerViewInfoBase middleCorner = CornerViewInfoBase.CreateCorner(CornerViewInfoType.InnerLeftMiddle, converter, borderCalculator, null, borderInfoSource.LeftBorder, borderInfoSource.InsideHBorder, borderInfoSource.LeftBorder, 0, colorProvider);
			viewInfo.StartCorner = upCorner;
			viewInfo.EndCorner = middleCorner;
			exporter.ExportTableBorderCorner(upCorner, 0, 0);
			// With height 60 and thickness 2, the junction lies at y = 29.
			exporter.ExportTableBorderCorner(middleCorner, 0, (height - actualBorder) / 2);
			// Both halves use a rectangle width of (width - actualBorder) / 2; for width 100 and
			// thickness 2 that is 49.
			exporter.ExportTableBorder(viewInfo.Border, new Rectangle(0, 0, (width - actualBorder) / 2, (height - actualBorder) / 2), converter, borderCalculator, viewInfo);

			// The lower half starts at the shared middle junction and ends at the bottom-left
			// corner.
			PreviewBorderViewInfo viewInfo2 = new PreviewBorderViewInfo();
			viewInfo2.Border = borderInfoSource.LeftBorder;
			viewInfo2.BorderType = BorderTypes.Left;
			viewInfo2.StartCorner = middleCorner;
			viewInfo2.EndCorner = downCorner;
			exporter.ExportTableBorderCorner(middleCorner, 0, (height - actualBorder) / 2);
			// The bottom-left corner sits at y = height - actualBorder, 58 in the running example.
			exporter.ExportTableBorderCorner(downCorner, 0, height - actualBorder);
			// The lower rectangle begins at the junction's y so the two halves meet there.
			exporter.ExportTableBorder(viewInfo2.Border, new Rectangle(0, (height - actualBorder) / 2, (width - actualBorder) / 2, (height - actualBorder) / 2), converter, borderCalculator, viewInfo2);
			return actualBorder;
		}
        /// <summary>
        /// Draws the inside vertical line down the middle column at x = (width - actualBorder) / 2,
        /// with BorderType Right. In this method, downCorner is the central crossing of the two
        /// inside borders and middleCorner is the bottom-middle junction. The line runs top
        /// junction → crossing → bottom junction.
        /// </summary>
        public virtual int DrawInsideVBorder(IBorderShadingUserControl borderInfoSource, IColorProvider colorProvider, DocumentModelUnitConverter unitConverter, DocumentModelUnitToLayoutUnitConverter toLayoutUnitConverter, GraphicsDocumentLayoutExporterTableBorder exporter, int width, int height) {
			PreviewBorderViewInfo viewInfo = new PreviewBorderViewInfo();
			viewInfo.Border = borderInfoSource.InsideVBorder;
			viewInfo.BorderType = BorderTypes.Right;
			DocumentModelUnitToLayoutUnitConverter converter = unitConverter.CreateConverterToLayoutUnits(DocumentLayoutUnit.Pixel, exporter.Painter.DpiY);
			DocumentLayoutUnitPixelsConverter pixelsConverter = new DocumentLayoutUnitPixelsConverter(exporter.Painter.DpiY);
			TableBorderCalculator borderCalculator = new TableBorderCalculator(unitConverter, pixelsConverter);
			int actualBorder = GetActualBorderWidth(viewInfo.Border, converter, borderCalculator);
			// The top-middle junction is where the inside vertical border meets the top border;
			// TopBorder fills two slots because the top line continues on both sides.
			CornerViewInfoBase upCorner = CornerViewInfoBase.CreateCorner(CornerViewInfoType.InnerTopMiddle, converter, borderCalculator, borderInfoSource.TopBorder, null, borderInfoSource.TopBorder, borderInfoSource.InsideVBorder, 0, colorProvider);
			// At the central crossing each inside border appears twice, because it continues past
			// the crossing on both sides.
			CornerViewInfoBase downCorner = CornerViewInfoBase.CreateCorner(CornerViewInfoType.InnerNormal, converter, borderCalculator, borderInfoSource.InsideHBorder, borderInfoSource.InsideVBorder, borderInfoSource.InsideHBorder, borderInfoSource.InsideVBorder, 0, colorProvider);
			// The bottom-middle junction mirrors the top one, with BottomBorder on both sides of
			// the vertical line.
			CornerViewInfoBase middleCorner = CornerViewInfoBase.CreateCorner(CornerViewInfoType.InnerBotomMiddle, converter, borderCalculator, borderInfoSource.BottomBorder, borderInfoSource.InsideVBorder, borderInfoSource.BottomBorder, null, 0, colorProvider);
			viewInfo.StartCorner = upCorner;
			viewInfo.EndCorner = downCorner;
			// For width 100, height 60 and thickness 1, the top junction is at (49,0) and the
			// crossing at (49,29).
			exporter.ExportTableBorderCorner(upCorner, (width - actualBorder) / 2, 0);
			exporter.ExportTableBorderCorner(downCorner, (width - actualBorder) / 2, (height - actualBorder) / 2);
			// The upper segment ends at the crossing, half of the reduced height down.
			exporter.ExportTableBorder(viewInfo.Border, new Rectangle(0, 0, (width - actualBorder) / 2, (height - actualBorder) / 2), converter, borderCalculator, viewInfo);

			PreviewBorderViewInfo viewInfo2 = new PreviewBorderViewInfo();
			viewInfo2.Border = borderInfoSource.InsideVBorder;
			viewInfo2.BorderType = BorderTypes.Right;
			// The lower segment starts at the crossing shared with the upper segment.
			viewInfo2.StartCorner = downCorner;
			viewInfo2.EndCorner = middleCorner;
			exporter.ExportTableBorderCorner(downCorner, (width - actualBorder) / 2, (height - actualBorder) / 2);
			// The bottom junction sits at y = height - actualBorder, 59 in the example above.
			exporter.ExportTableBorderCorner(middleCorner, (width - actualBorder) / 2, height - actualBorder);
			// The lower rectangle is offset by half the reduced height so it starts where the
			// upper one stopped.
			exporter.ExportTableBorder(viewInfo2.Border, new Rectangle(0, (height - actualBorder) / 2, (width - actualBorder) / 2, (height - actualBorder) / 2), converter, borderCalculator, viewInfo2);
			return actualBorder;
		}
        /// <summary>
        /// Draws the inside horizontal line across the middle row at y = (height - actualBorder) /
        /// 2, with BorderType Bottom. Here upCorner is the left-middle junction and downCorner is
        /// the right-middle junction. The line runs left junction → central crossing → right
        /// junction.
        /// </summary>
        public virtual int DrawInsideHBorder(IBorderShadingUserControl borderInfoSource, IColorProvider colorProvider, DocumentModelUnitConverter unitConverter, DocumentModelUnitToLayoutUnitConverter toLayoutUnitConverter, GraphicsDocumentLayoutExporterTableBorder exporter, int width, int height) {
			PreviewBorderViewInfo viewInfo = new PreviewBorderViewInfo();
			viewInfo.Border = borderInfoSource.InsideHBorder;
			viewInfo.BorderType =BorderTypes.Bottom;
			DocumentModelUnitToLayoutUnitConverter converter = unitConverter.CreateConverterToLayoutUnits(DocumentLayoutUnit.Pixel, exporter.Painter.DpiY);
			DocumentLayoutUnitPixelsConverter pixelsConverter = new DocumentLayoutUnitPixelsConverter(exporter.Painter.DpiY);
			TableBorderCalculator borderCalculator = new TableBorderCalculator(unitConverter, pixelsConverter);
			int actualBorder = GetActualBorderWidth(viewInfo.Border, converter, borderCalculator);
			// The left junction gets the same arguments as DrawLeftBorder's middle corner, so both
			// previews draw that point alike.
			CornerViewInfoBase upCorner = CornerViewInfoBase.CreateCorner(CornerViewInfoType.InnerLeftMiddle, converter, borderCalculator, null, borderInfoSource.LeftBorder, borderInfoSource.InsideHBorder, borderInfoSource.LeftBorder, 0, colorProvider);
			// The right junction mirrors the left one, with RightBorder in two slots.
			CornerViewInfoBase downCorner = CornerViewInfoBase.CreateCorner(CornerViewInfoType.InnerRightMiddle, converter, borderCalculator,borderInfoSource.InsideHBorder, borderInfoSource.RightBorder, null, borderInfoSource.RightBorder, 0, colorProvider);
			// The central crossing uses the same arguments as in DrawInsideVBorder, so the two
			// inside lines agree where they cross.
			CornerViewInfoBase middleCorner = CornerViewInfoBase.CreateCorner(CornerViewInfoType.InnerNormal, converter, borderCalculator, borderInfoSource.InsideHBorder, borderInfoSource.InsideVBorder, borderInfoSource.InsideHBorder, borderInfoSource.InsideVBorder, 0, colorProvider);
			viewInfo.StartCorner = upCorner;
			viewInfo.EndCorner = middleCorner;
			// With width 100, height 60 and thickness 2, the three points are (0,29), (49,29) and
			// (98,29).
			exporter.ExportTableBorderCorner(upCorner, 0, (height - actualBorder) / 2);
			exporter.ExportTableBorderCorner(middleCorner, (width - actualBorder) / 2, (height - actualBorder) / 2);
			// The left half covers x from 0 to (width - actualBorder) / 2.
			exporter.ExportTableBorder(viewInfo.Border, new Rectangle(0, 0, (width - actualBorder) / 2, (height - actualBorder) / 2), converter, borderCalculator, viewInfo);

			PreviewBorderViewInfo viewInfo2 = new PreviewBorderViewInfo();
			viewInfo2.Border = borderInfoSource.InsideHBorder;
			viewInfo2.BorderType = BorderTypes.Bottom;
			viewInfo2.StartCorner = middleCorner;
			viewInfo2.EndCorner = downCorner;
			// The crossing is exported again as the start of the right half.
			exporter.ExportTableBorderCorner(middleCorner, (width - actualBorder) / 2, (height - actualBorder) / 2);
			exporter.ExportTableBorderCorner(downCorner, width - actualBorder, (height - actualBorder) / 2);
			// The right half is offset horizontally by half the reduced width instead of
			// vertically.
			exporter.ExportTableBorder(viewInfo2.Border, new Rectangle((width - actualBorder) / 2, 0, (width - actualBorder) / 2, (height - actualBorder) / 2), converter, borderCalculator, viewInfo2);
			return actualBorder;
		}
        /// <summary>
        /// Draws the top edge along y = 0, from left to right. Here downCorner is the top-left
        /// corner, middleCorner is the top-middle junction and upCorner is the top-right corner.
        /// </summary>
        public virtual int DrawTopBorder(IBorderShadingUserControl borderInfoSource, IColorProvider colorProvider, DocumentModelUnitConverter unitConverter, DocumentModelUnitToLayoutUnitConverter toLayoutUnitConverter, GraphicsDocumentLayoutExporterTableBorder exporter, int width, int height) {
			PreviewBorderViewInfo viewInfo = new PreviewBorderViewInfo();
			viewInfo.Border = borderInfoSource.TopBorder;
			viewInfo.BorderType = BorderTypes.Top;
			DocumentModelUnitToLayoutUnitConverter converter = unitConverter.CreateConverterToLayoutUnits(DocumentLayoutUnit.Pixel, exporter.Painter.DpiY);
			DocumentLayoutUnitPixelsConverter pixelsConverter = new DocumentLayoutUnitPixelsConverter(exporter.Painter.DpiY);
			TableBorderCalculator borderCalculator = new TableBorderCalculator(unitConverter, pixelsConverter);
			int actualBorder = GetActualBorderWidth(viewInfo.Border, converter, borderCalculator);
			// The top-right corner gets the same arguments as the upper corner in DrawRightBorder,
			// so the two edges share one corner shape.
			CornerViewInfoBase upCorner = CornerViewInfoBase.CreateCorner(CornerViewInfoType.InnerTopRight, converter, borderCalculator, borderInfoSource.TopBorder, null, null, borderInfoSource.RightBorder, 0, colorProvider);
			// The top-left corner matches the upper corner of DrawLeftBorder.
			CornerViewInfoBase downCorner = CornerViewInfoBase.CreateCorner(CornerViewInfoType.InnerTopLeft, converter, borderCalculator, null, null, borderInfoSource.TopBorder, borderInfoSource.LeftBorder, 0, colorProvider);
			// The top-middle junction matches the upper corner of DrawInsideVBorder.
			CornerViewInfoBase middleCorner = CornerViewInfoBase.CreateCorner(CornerViewInfoType.InnerTopMiddle, converter, borderCalculator, borderInfoSource.TopBorder, null, borderInfoSource.TopBorder, borderInfoSource.InsideVBorder, 0, colorProvider);
			viewInfo.StartCorner = downCorner;
			viewInfo.EndCorner = middleCorner;
			// The left half starts at the origin and ends at x = (width - actualBorder) / 2, 49
			// for width 100 and thickness 2.
			exporter.ExportTableBorderCorner(downCorner, 0, 0);
			exporter.ExportTableBorderCorner(middleCorner, (width - actualBorder) / 2, 0);
			// The rectangle height is the full reduced height, unlike the half-height rectangles
			// of the vertical lines.
			exporter.ExportTableBorder(viewInfo.Border, new Rectangle(0, 0, (width - actualBorder) / 2, height - actualBorder), converter, borderCalculator, viewInfo);

			PreviewBorderViewInfo viewInfo2 = new PreviewBorderViewInfo();
			viewInfo2.Border = borderInfoSource.TopBorder;
			viewInfo2.BorderType = BorderTypes.Top;
			viewInfo2.StartCorner = middleCorner;
			viewInfo2.EndCorner = upCorner;
			exporter.ExportTableBorderCorner(middleCorner, (width - actualBorder) / 2, 0);
			// The top-right corner sits at x = width - actualBorder, 98 in the running example.
			exporter.ExportTableBorderCorner(upCorner, width - actualBorder, 0);
			// The right half starts where the left half ended.
			exporter.ExportTableBorder(viewInfo2.Border, new Rectangle((width - actualBorder) / 2, 0, (width - actualBorder) / 2, height - actualBorder), converter, borderCalculator, viewInfo2);
			return actualBorder;
		}

		/// <summary>
		/// Draws the bottom edge along y = height - actualBorder, from left to right. Here
		/// downCorner is the bottom-left corner, middleCorner is the bottom-middle junction and
		/// upCorner is the bottom-right corner.
		/// </summary>
		public virtual int DrawBottomBorder(IBorderShadingUserControl borderInfoSource, IColorProvider colorProvider, DocumentModelUnitConverter unitConverter, DocumentModelUnitToLayoutUnitConverter toLayoutUnitConverter, GraphicsDocumentLayoutExporterTableBorder exporter, int width, int height) {
			PreviewBorderViewInfo viewInfo = new PreviewBorderViewInfo();
			viewInfo.Border = borderInfoSource.BottomBorder;
			viewInfo.BorderType =BorderTypes.Bottom;
			DocumentModelUnitToLayoutUnitConverter converter = unitConverter.CreateConverterToLayoutUnits(DocumentLayoutUnit.Pixel, exporter.Painter.DpiY);
			DocumentLayoutUnitPixelsConverter pixelsConverter = new DocumentLayoutUnitPixelsConverter(exporter.Painter.DpiY);
			TableBorderCalculator borderCalculator = new TableBorderCalculator(unitConverter, pixelsConverter);
			int actualBorder = GetActualBorderWidth(viewInfo.Border, converter, borderCalculator);
			// The bottom-right corner matches the lower corner of DrawRightBorder.
			CornerViewInfoBase upCorner = CornerViewInfoBase.CreateCorner(CornerViewInfoType.InnerBottomRight, converter, borderCalculator, borderInfoSource.BottomBorder, borderInfoSource.RightBorder, null, null, 0, colorProvider);
			// The bottom-left corner matches the lower corner of DrawLeftBorder.
			CornerViewInfoBase downCorner = CornerViewInfoBase.CreateCorner(CornerViewInfoType.InnerBottomLeft, converter, borderCalculator, null, borderInfoSource.LeftBorder, borderInfoSource.BottomBorder, null, 0, colorProvider);
			CornerViewInfoBase middleCorner = CornerViewInfoBase.CreateCorner(CornerViewInfoType.InnerBotomMiddle, converter, borderCalculator, borderInfoSource.BottomBorder, borderInfoSource.InsideVBorder, borderInfoSource.BottomBorder, null, 0, colorProvider);
			viewInfo.StartCorner = downCorner;
			viewInfo.EndCorner = middleCorner;
			// For height 60 and thickness 2, all three bottom corners lie at y = 58.
			exporter.ExportTableBorderCorner(downCorner, 0, height - actualBorder);
			exporter.ExportTableBorderCorner(middleCorner, (width - actualBorder) / 2, height - actualBorder);
			// The rectangles start at y = 0 and span the reduced height; the corners, not the
			// rectangle top, give the line its bottom position.
			exporter.ExportTableBorder(viewInfo.Border, new Rectangle(0, 0, (width - actualBorder) / 2, height - actualBorder), converter, borderCalculator, viewInfo);

			PreviewBorderViewInfo viewInfo2 = new PreviewBorderViewInfo();
			viewInfo2.Border = borderInfoSource.BottomBorder;
			viewInfo2.BorderType = BorderTypes.Bottom;
			viewInfo2.StartCorner = middleCorner;
			viewInfo2.EndCorner = upCorner;
			exporter.ExportTableBorderCorner(middleCorner, (width - actualBorder) / 2, height - actualBorder);
			exporter.ExportTableBorderCorner(upCorner, width - actualBorder, height - actualBorder);
			// The right half is offset by half the reduced width, so the two halves meet at the
			// bottom-middle junction.
			exporter.ExportTableBorder(viewInfo2.Border, new Rectangle((width - actualBorder) / 2, 0, (width - actualBorder) / 2, height - actualBorder), converter, borderCalculator, viewInfo2);
			return actualBorder;
		}
        /// <summary>
        /// Converts the border's model width to layout units and raises it to at least 1, so a
        /// zero-width border still gives a base of one unit. The calculator then adjusts that base
        /// for the border style. The result is rounded with Math.Round's default to-even rule: a
        /// calculator result of 2.5 becomes 2, and 3.5 becomes 4.
        /// </summary>
        private int GetActualBorderWidth(IBorderInfo border, DocumentModelUnitToLayoutUnitConverter converter, TableBorderCalculator borderCalculator) {
            int borderWidthInLayoutUnits = Math.Max(1, converter.ToLayoutUnits(border.Width));
            return (int)Math.Round(borderCalculator.GetActualWidthInLayoutUnits(border.Style, borderWidthInLayoutUnits));
        }
    }
    /// <summary>
    /// Carries one line segment's border, its side and its two end corners from the Draw methods to
    /// the exporter; it holds no logic beyond the two corner checks.
    /// </summary>
    public class PreviewBorderViewInfo : ITableBorderViewInfoBase {
        public IBorderInfo Border { get; set; }
        public BorderTypes BorderType { get; set; }
        public CornerViewInfoBase EndCorner { get; set; }
        public CornerViewInfoBase StartCorner { get; set; }
        /// <summary>
        /// A corner counts as absent when it is null or of type NoneLineCornerViewInfo, so a corner
        /// object can exist yet still report no start corner.
        /// </summary>
        public bool HasStartCorner { get { return StartCorner != null && !(StartCorner is NoneLineCornerViewInfo); } }
        /// <summary>
        /// Applies the same rule as HasStartCorner to the segment's far end.
        /// </summary>
        public bool HasEndCorner { get { return EndCorner != null && !(EndCorner is NoneLineCornerViewInfo); } }
    }
}
