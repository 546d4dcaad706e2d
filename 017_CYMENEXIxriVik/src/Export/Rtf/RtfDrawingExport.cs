/*
 * Writes drawing objects into RTF: shape size, position, wrap, z-order and lock keywords for a
 * drawing container run; flip and rotation of a transform; custom geometry arrays as shape
 * properties; and drawing colors with tint and shade. Each helper's Export sends its keywords in a
 * fixed order through the shared RtfBuilder. For custom geometry, the binary export helper fills a
 * list of office-art properties, and this code reads them back by type to format them. For colors,
 * a visitor picks out tint and shade from the color's transforms before the value is written.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Export.Rtf.DocumentFormatFrom2007;
using CYMENEX.IxriVik.History;
using CYMENEX.IxriVik.Import.Rtf;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Utils;
using System;
using System.Collections.Generic;
using System.Text;

namespace CYMENEX.IxriVik.Export.Rtf {
	#region RtfShapeInfoExportHelper
	/// <summary>
	/// Writes the shape-info keywords of a drawing container run: the bounding box, z-order, legacy
	/// anchor types, text wrap, the behind-text flag and lock.
	/// </summary>
	public class RtfShapeInfoExportHelper : RtfShapeInfoExportHelperBase<DrawingObjectContainerRun> {
		public RtfShapeInfoExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, UniqueIdManager idManager)
			: base(pieceTable, rtfBuilder, idManager) {
		}
		/// <summary>
		/// Keywords go out in a fixed sequence. Each Write method emits one keyword group and reads
		/// only the run, its container properties or its text wrap.
		/// </summary>
		public override void Export(DrawingObjectContainerRun run) {
			WriteSizeAndPosition(run);
			WriteShpLid();
			WriteShpz(run);
			WriteLegacyShpBx(run.ContainerProperties, run.Inline);
			WriteLegacyShpBy(run.ContainerProperties, run.Inline);
			WriteShpwr(run.TextWrap);
			WriteShpwrk(run.TextWrap);
			WriteShpfblwtxt(run.ContainerProperties);
			WriteLocked(run.ContainerProperties);
		}
		/// <summary>
		/// Virtual so the container helper can override it with a constant order.
		/// </summary>
		protected virtual void WriteShpz(DrawingObjectContainerRun run) {
			RtfBuilder.WriteCommand(RtfBuilder.CreateKeyword(RtfDrawingKeywords.ShapeZOrder), run.ContainerProperties.ZOrder);
		}
		/// <summary>
		/// The cast truncates the twips value toward zero, so 14.9 twips is written as 14.
		/// </summary>
		void WritePositionCore(string keyword, float value) {
			RtfBuilder.WriteCommand(RtfBuilder.CreateKeyword(keyword), (int)UnitConverter.ModelUnitsToTwipsF(value));
		}
		/// <summary>
		/// The box comes from the original transform the binary helper reports, not from the
		/// current one. Bottom and right are offset plus extent. For example, OffsetX 100 and Cx 50
		/// give a right edge of 150 model units before conversion to twips.
		/// </summary>
		void WriteSizeAndPosition(DrawingObjectContainerRun run) {
			Transform2D originalTransform = BinaryDrawingObjectExportHelper.GetOriginalTransform(run.ContainerProperties, run.DrawingObject);
			WritePositionCore(RtfDrawingKeywords.ShapeLeft, originalTransform.OffsetX);
			WritePositionCore(RtfDrawingKeywords.ShapeTop, originalTransform.OffsetY);
			WritePositionCore(RtfDrawingKeywords.ShapeBottom, originalTransform.OffsetY + originalTransform.Cy);
			WritePositionCore(RtfDrawingKeywords.ShapeRight, originalTransform.OffsetX + originalTransform.Cx);
		}
		/// <summary>
		/// Inline objects always write the margin anchor and ignore their own horizontal position
		/// type. The ignore-legacy keyword follows in every case.
		/// </summary>
		void WriteLegacyShpBx(DrawingObjectContainerProperties containerProperties, bool isInline) {
			string @value = isInline ? RtfDrawingKeywords.ShapeLegacyHorizontalPositionTypeMargin : GetHorizontalPositionType(containerProperties);
			RtfBuilder.WriteCommand(RtfBuilder.CreateKeyword(@value));
			RtfBuilder.WriteCommand(RtfBuilder.CreateKeyword(RtfDrawingKeywords.ShapeIgnoreLegacyHorizontalPositionType));
		}
		/// <summary>
		/// Mirrors the horizontal case: inline objects write the margin anchor, and the
		/// ignore-legacy vertical keyword always follows.
		/// </summary>
		void WriteLegacyShpBy(DrawingObjectContainerProperties containerProperties, bool isInline) {
			string @value = isInline ? RtfDrawingKeywords.ShapeLegacyVerticalPositionTypeMargin : GetVerticalPositionType(containerProperties);
			RtfBuilder.WriteCommand(RtfBuilder.CreateKeyword(@value));
			RtfBuilder.WriteCommand(RtfBuilder.CreateKeyword(RtfDrawingKeywords.ShapeIgnoreLegacyVerticalPositionType));
		}
		void WriteShpwr(TextWrap textWrap) {
			// The numeric wrap code comes from the keyword lookup table, keyed by the model's wrap
			// type.
			RtfBuilder.WriteCommand(RtfBuilder.CreateKeyword(RtfDrawingKeywords.ShapeWrapTextType), RtfDrawingKeywords.DrawingObjectTextWrapTypeTable.Value[textWrap.Type]);
		}
		void WriteShpwrk(TextWrap textWrap) {
			// Only a WrapAround wrap carries a side. Any other wrap type makes the cast yield
			// null, and Both is written.
			WrapAround wrapAround = textWrap as WrapAround;
			RtfBuilder.WriteCommand(RtfBuilder.CreateKeyword(RtfDrawingKeywords.ShapeWrapTextSide), (int)(wrapAround?.WrapSide ?? DrawingObjectTextWrapSide.Both));
		}
		/// <summary>
		/// Writes the behind-text flag as the keyword's argument, so it is emitted whether the flag
		/// is set or not.
		/// </summary>
		void WriteShpfblwtxt(DrawingObjectContainerProperties containerProperties) {
			RtfBuilder.WriteCommand(RtfBuilder.CreateKeyword(RtfDrawingKeywords.ShapeWrapTextTypeZOrder), containerProperties.DisplayBehindDocumentText);
		}
		/// <summary>
		/// The keyword is written only for locked shapes; leaving it out means unlocked.
		/// </summary>
		void WriteLocked(DrawingObjectContainerProperties containerProperties) {
			if (containerProperties.Locked)
				RtfBuilder.WriteCommand(RtfBuilder.CreateKeyword(RtfDrawingKeywords.ShapeLocked));
		}
		/// <summary>
		/// Page, Margin and Column map one to one. Any other horizontal position type falls back to
		/// the margin keyword.
		/// </summary>
		string GetHorizontalPositionType(DrawingObjectContainerProperties containerProperties) {
			switch (containerProperties.HorizontalPositionType) {
				case DrawingObjectHorizontalPositionType.Page:
					return RtfDrawingKeywords.ShapeLegacyHorizontalPositionTypePage;
				case DrawingObjectHorizontalPositionType.Margin:
					return RtfDrawingKeywords.ShapeLegacyHorizontalPositionTypeMargin;
				case DrawingObjectHorizontalPositionType.Column:
					return RtfDrawingKeywords.ShapeLegacyHorizontalPositionTypeColumn;
				default:
					return RtfDrawingKeywords.ShapeLegacyHorizontalPositionTypeMargin;
			}
		}
		/// <summary>
		/// Page, Margin and Paragraph map one to one. Any other vertical position type falls back
		/// to the paragraph keyword.
		/// </summary>
		string GetVerticalPositionType(DrawingObjectContainerProperties containerProperties) {
			switch (containerProperties.VerticalPositionType) {
				case DrawingObjectVerticalPositionType.Page:
					return RtfDrawingKeywords.ShapeLegacyVerticalPositionTypePage;
				case DrawingObjectVerticalPositionType.Margin:
					return RtfDrawingKeywords.ShapeLegacyVerticalPositionTypeMargin;
				case DrawingObjectVerticalPositionType.Paragraph:
					return RtfDrawingKeywords.ShapeLegacyVerticalPositionTypeParagraph;
				default:
					return RtfDrawingKeywords.ShapeLegacyVerticalPositionTypeParagraph;
			}
		}
	}
	#endregion
	#region RtfContainerShapeInfoExportHelper
	/// <summary>
	/// Same output as its base, except that the z-order is written as 0 instead of the container's
	/// own value.
	/// </summary>
	public class RtfContainerShapeInfoExportHelper : RtfShapeInfoExportHelper {
		public RtfContainerShapeInfoExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, UniqueIdManager idManager)
			: base(pieceTable, rtfBuilder, idManager) {
		}
		protected override void WriteShpz(DrawingObjectContainerRun run) {
			RtfBuilder.WriteCommand(RtfBuilder.CreateKeyword(RtfDrawingKeywords.ShapeZOrder), 0);
		}
	}
	#endregion
	#region RtfOfficeArtPropertyExportHelperBase
	/// <summary>
	/// Base for helpers that look up typed office-art properties in a flat property list and write
	/// them as RTF shape properties.
	/// </summary>
	public abstract class RtfOfficeArtPropertyExportHelperBase<T> : RtfShapeExportHelperBase<T> {
		protected RtfOfficeArtPropertyExportHelperBase(PieceTable pieceTable, RtfBuilder rtfBuilder)
			: base(pieceTable, rtfBuilder) {
		}
		/// <summary>
		/// The property is looked up by its runtime type and cast to TType. If none is found, the
		/// lookup result (such as null) becomes the return value.
		/// </summary>
		protected TType GetOfficeArtProperty<TType>(IEnumerable<IOfficeDrawingProperty> properties) {
			return (TType)OfficeArtPropertiesHelper.GetPropertyByType(properties, typeof(TType));
		}
		/// <summary>
		/// A property missing from the list writes nothing, so the keyword is absent from the
		/// output rather than written as zero.
		/// </summary>
		protected void WriteIntPropertyCore<TType>(string keyword, List<IOfficeDrawingProperty> properties) where TType : OfficeDrawingIntPropertyBase {
			TType property = GetOfficeArtProperty<TType>(properties);
			if (property == null)
				return;
			RtfBuilder.WriteShapeIntegerProperty(keyword, property.Value);
		}
	}
	#endregion
	#region RtfTransform2DExportHelper
	/// <summary>
	/// Writes only flips that are set and a rotation that is not zero. An untransformed shape
	/// therefore adds no properties.
	/// </summary>
	public class RtfTransform2DExportHelper : RtfShapeExportHelperBase<Transform2D> {
		public RtfTransform2DExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder)
			: base(pieceTable, rtfBuilder) {
		}
		public override void Export(Transform2D transform2D) {
			WriteFlipH(transform2D);
			WriteFlipV(transform2D);
			WriteRotation(transform2D);
		}
		protected virtual void WriteFlipH(Transform2D transform2D) {
			if (transform2D.FlipH)
				RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.FlipH, true);
		}
		protected virtual void WriteFlipV(Transform2D transform2D) {
			if (transform2D.FlipV)
				RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.FlipV, true);
		}
		void WriteRotation(Transform2D transform2D) {
			// Rotation is converted from model units to FD units for the integer property.
			if (transform2D.Rotation != 0)
				RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.Rotation, UnitConverter.ModelUnitsToFD(transform2D.Rotation));
		}
	}
	#endregion
	#region RtfChildDrawingObjectTransform2DExportHelper
	/// <summary>
	/// Used for child objects: flips are written with the relative keywords, while rotation is
	/// handled by the base unchanged.
	/// </summary>
	public class RtfChildDrawingObjectTransform2DExportHelper : RtfTransform2DExportHelper {
		public RtfChildDrawingObjectTransform2DExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder)
			: base(pieceTable, rtfBuilder) {
		}
		protected override void WriteFlipH(Transform2D transform2D) {
			if (transform2D.FlipH)
				RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.RelFlipH, true);
		}
		protected override void WriteFlipV(Transform2D transform2D) {
			if (transform2D.FlipV)
				RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.RelFlipV, true);
		}
	}
	#endregion
	#region RtfCustomGeometryExportHelper
	public class RtfCustomGeometryExportHelper : RtfOfficeArtPropertyExportHelperBase<ShapeProperties> {
		/// <summary>
		/// Controls whether WritePInscribe runs at the end of Export.
		/// </summary>
		readonly bool shouldWritePInscribe;
		/// <summary>
		/// Width and height are handed to the binary helper that builds the geometry properties.
		/// </summary>
		readonly float width;
		readonly float height;
		public RtfCustomGeometryExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, float width, float height, bool shouldWritePInscribe)
			: base(pieceTable, rtfBuilder) {
			this.width = width;
			this.height = height;
			this.shouldWritePInscribe = shouldWritePInscribe;
		}
		/// <summary>
		/// Exports nothing for preset shapes. Otherwise it builds the geometry properties once,
		/// then writes bounds, path, vertices, segments, connection sites and inscribe rectangle
		/// from that one list.
		/// </summary>
		public override void Export(ShapeProperties shapeProperties) {
			if (!ShouldExportAsCustomGeometry(shapeProperties))
				return;
			List<IOfficeDrawingProperty> properties = new List<IOfficeDrawingProperty>();
			CYMENEX.Office.Export.Binary.BinaryDrawingExportHelper.CreateCustomGeometryProperties(shapeProperties, height, width, properties);
			WriteGeoLeft(properties);
			WriteGeoTop(properties);
			WriteGeoRight(properties);
			WriteGeoBottom(properties);
			WriteShapePath(properties);
			WriteVertices(properties);
			WriteSegmentInfo(properties);
			WriteConnectionSites(properties);
			WriteConnectionSitesDir(properties);
			WritePInscribe(properties);
		}
		bool ShouldExportAsCustomGeometry(ShapeProperties shapeProperties) {
			// Custom geometry is written only when the binary shape-type lookup returns 0 for this
			// shape type.
			return CYMENEX.Office.Export.Binary.BinaryDrawingExportHelper.GetShapeType(shapeProperties.ShapeType) == 0;
		}
		void WriteGeoLeft(List<IOfficeDrawingProperty> properties) {
			WriteIntPropertyCore<DrawingGeometryLeft>(RtfDrawingKeywords.GeoLeft, properties);
		}
		void WriteGeoTop(List<IOfficeDrawingProperty> properties) {
			WriteIntPropertyCore<DrawingGeometryTop>(RtfDrawingKeywords.GeoTop, properties);
		}
		void WriteGeoRight(List<IOfficeDrawingProperty> properties) {
			WriteIntPropertyCore<DrawingGeometryRight>(RtfDrawingKeywords.GeoRight, properties);
		}
		void WriteGeoBottom(List<IOfficeDrawingProperty> properties) {
			WriteIntPropertyCore<DrawingGeometryBottom>(RtfDrawingKeywords.GeoBottom, properties);
		}
		void WriteShapePath(List<IOfficeDrawingProperty> properties) {
			WriteIntPropertyCore<DrawingGeometryShapePath>(RtfDrawingKeywords.ShapePath, properties);
		}
		void WriteVertices(List<IOfficeDrawingProperty> properties) {
			WriteDrawingGeometryPointsArray<DrawingGeometryVertices>(RtfDrawingKeywords.Verticies, properties);
		}
		void WriteConnectionSites(List<IOfficeDrawingProperty> properties) {
			WriteDrawingGeometryPointsArray<DrawingGeometryConnectionSites>(RtfDrawingKeywords.ConnectionSites, properties);
		}
		void WriteSegmentInfo(List<IOfficeDrawingProperty> properties) {
			// Each segment record is packed into 16 bits: path type in the top three bits, an
			// escape code in bits 8 to 12 for Escape and Ellipse only, and the segment count in
			// the low bits. The text starts with element size 2 and the count. For example, path
			// type 1 with 3 segments gives (1 << 13) | 3 = 8195, so one entry reads "2;1;8195".
			MsoPathInfo[] segmentsInfos = OfficeArtPropertiesHelper.GetArrayOfElements<MsoPathInfo, DrawingGeometrySegmentInfo>(properties);
			if (segmentsInfos == null)
				return;
			StringBuilder builder = new StringBuilder($"2;{segmentsInfos.Length}");
			for (int i = 0; i < segmentsInfos.Length; i++) {
				MsoPathInfo info = segmentsInfos[i];
				ushort pathInfoValue = (ushort)((ushort)info.PathType << 13);
				if(info.PathType == MsoPathType.Escape || info.PathType == MsoPathType.Ellipse) {
					pathInfoValue |= (ushort)((ushort)info.PathEscape << 8);
				}
				pathInfoValue |= (ushort)info.Segments;
				builder.Append($";{pathInfoValue}");
			}
			RtfBuilder.WriteShapeProperty(RtfDrawingKeywords.SegmentInfo, builder.ToString());
		}
		void WriteConnectionSitesDir(List<IOfficeDrawingProperty> properties) {
			// Connection-site directions are written as 4-byte elements, using the fixed-point
			// Value of each entry.
			FixedPoint[] geometryConnectionSitesDirs = OfficeArtPropertiesHelper.GetArrayOfElements<FixedPoint, DrawingGeometryConnectionSitesDir>(properties);
			if (geometryConnectionSitesDirs == null)
				return;
			StringBuilder builder = new StringBuilder($"4;{geometryConnectionSitesDirs.Length}");
			for (int i = 0; i < geometryConnectionSitesDirs.Length; i++)
				builder.Append($";{geometryConnectionSitesDirs[i].Value}");
			RtfBuilder.WriteShapeProperty(RtfDrawingKeywords.ConnectionSitesDir, builder.ToString());
		}
		void WriteDrawingGeometryPointsArray<T>(string keyword, List<IOfficeDrawingProperty> properties) where T : class, IDrawingGeometryPointArray {
			DrawingGeometryPoint[] points = OfficeArtPropertiesHelper.GetArrayOfElements<DrawingGeometryPoint, T>(properties);
			if (points == null)
				return;
			// Points are 8-byte elements written as "(x,y)". For example, two points give
			// "8;2;(0,0);(21600,21600)".
			StringBuilder builder = new StringBuilder($"8;{points.Length}");
			for (int i = 0; i < points.Length; i++)
				builder.Append($";({points[i].X.Value},{points[i].Y.Value})");
			RtfBuilder.WriteShapeProperty(keyword, builder.ToString());
		}
		void WritePInscribe(List<IOfficeDrawingProperty> properties) {
			// When enabled, writes one 16-byte element: fixed header text followed by the four
			// geometry bounds, each as byte-reversed hex. A missing bound is written as eight
			// zeros.
			if(!shouldWritePInscribe)
				return;
			DrawingGeometryLeft geoLeft = GetOfficeArtProperty<DrawingGeometryLeft>(properties);
			DrawingGeometryTop geoTop = GetOfficeArtProperty<DrawingGeometryTop>(properties);
			DrawingGeometryRight geoRight = GetOfficeArtProperty<DrawingGeometryRight>(properties);
			DrawingGeometryBottom geoBottom = GetOfficeArtProperty<DrawingGeometryBottom>(properties);
			StringBuilder builder = new StringBuilder(44);
			builder.Append("16;1;");
			builder.Append("01");
			builder.Append("0004");
			builder.Append("001000");
			builder.Append(GetHexademicalGeoValues(geoLeft));
			builder.Append(GetHexademicalGeoValues(geoTop));
			builder.Append(GetHexademicalGeoValues(geoRight));
			builder.Append(GetHexademicalGeoValues(geoBottom));
			RtfBuilder.WriteShapeProperty(RtfDrawingKeywords.PInscribe, builder.ToString());
		}
		string GetHexademicalGeoValues(OfficeDrawingIntPropertyBase geoProperty) {
			if (geoProperty == null) return "00000000";
			// Formats the value as eight hex digits and reverses the byte pairs to get
			// little-endian order. For example, 21600 is "00005460", which becomes "60540000".
			string hexValue = geoProperty.Value.ToString("x8");
			string firstByte = hexValue.Substring(0, 2);
			string secondByte = hexValue.Substring(2, 2);
			string thirdByte = hexValue.Substring(4, 2);
			string fourthByte = hexValue.Substring(6, 2);
			return fourthByte + thirdByte + secondByte + firstByte;
		}
	}
	#endregion
	#region RtfExportColorTransformVisitor
	/// <summary>
	/// Collects just the transforms the RTF color export uses: tint, shade and alpha. A later
	/// transform of the same kind overwrites an earlier one, and every other transform kind is
	/// ignored.
	/// </summary>
	class RtfExportColorTransformVisitor : IColorTransformVisitor {
		public int? Tint { get; set; }
		public int? Shade { get; set; }
		public AlphaColorTransform AlphaColorTransform { get; set; }
		void IColorTransformVisitor.Visit(TintColorTransform transform) {
			Tint = transform.Value;
		}
		void IColorTransformVisitor.Visit(ShadeColorTransform transform) {
			Shade = transform.Value;
		}
		void IColorTransformVisitor.Visit(ComplementColorTransform transform) {}
		void IColorTransformVisitor.Visit(InverseColorTransform transform) {}
		void IColorTransformVisitor.Visit(GrayscaleColorTransform transform) {}
		void IColorTransformVisitor.Visit(AlphaColorTransform transform) {
			AlphaColorTransform = transform;
		}
		void IColorTransformVisitor.Visit(AlphaOffsetColorTransform transform) {}
		void IColorTransformVisitor.Visit(AlphaModulationColorTransform transform) {}
		void IColorTransformVisitor.Visit(HueColorTransform transform) {}
		void IColorTransformVisitor.Visit(HueOffsetColorTransform transform) {}
		void IColorTransformVisitor.Visit(HueModulationColorTransform transform) {}
		void IColorTransformVisitor.Visit(LuminanceColorTransform transform) {}
		void IColorTransformVisitor.Visit(LuminanceOffsetColorTransform transform) {}
		void IColorTransformVisitor.Visit(LuminanceModulationColorTransform transform) {}
		void IColorTransformVisitor.Visit(SaturationColorTransform transform) {}
		void IColorTransformVisitor.Visit(SaturationOffsetColorTransform transform) {}
		void IColorTransformVisitor.Visit(SaturationModulationColorTransform transform) {}
		void IColorTransformVisitor.Visit(RedColorTransform transform){}
		void IColorTransformVisitor.Visit(RedOffsetColorTransform transform){}
		void IColorTransformVisitor.Visit(RedModulationColorTransform transform){}
		void IColorTransformVisitor.Visit(GreenColorTransform transform){}
		void IColorTransformVisitor.Visit(GreenOffsetColorTransform transform){}
		void IColorTransformVisitor.Visit(GreenModulationColorTransform transform){}
		void IColorTransformVisitor.Visit(BlueColorTransform transform){}
		void IColorTransformVisitor.Visit(BlueOffsetColorTransform transform){}
		void IColorTransformVisitor.Visit(BlueModulationColorTransform transform){}
		void IColorTransformVisitor.Visit(GammaColorTransform transform){}
		void IColorTransformVisitor.Visit(InverseGammaColorTransform transform){}
	}
	#endregion
	#region RtfDrawingColorExportHelper
	/// <summary>
	/// Base for helpers that write a DrawingColor as an RTF shape color property.
	/// </summary>
	public abstract class RtfDrawingColorExportHelperBase<T> : RtfOfficeArtPropertyExportHelperBase<T> {
		protected RtfDrawingColorExportHelperBase(PieceTable pieceTable, RtfBuilder rtfBuilder)
			: base(pieceTable, rtfBuilder) {
		}
		/// <summary>
		/// The color is resolved to RGB against DXColor.Empty and turned into an int. A scheme
		/// color is attached only when it is defined. Tint and shade come from walking the color's
		/// transforms with the visitor, and stay null if no such transform exists. Callers must
		/// pass a non-null color, since Info is read at once.
		/// </summary>
		protected void WriteDrawingColorPropertyCore(string keyword, DrawingColor drawingColor) {
			DrawingColorModelInfo info = drawingColor.Info;
			HsvInfo hsvInfo = new HsvInfo();
			hsvInfo.IntColor = RtfBuilder.GetIntColorValue(drawingColor.ToRgb(DXColor.Empty));
			if (info.SchemeColor != SchemeColorValues.Undefined)
				hsvInfo.SchemeColor = info.SchemeColor;
			RtfExportColorTransformVisitor visitor = new RtfExportColorTransformVisitor();
			drawingColor.Transforms.ForEach((transform) => transform.Visit(visitor));
			hsvInfo.Tint = visitor.Tint;
			hsvInfo.Shade = visitor.Shade;
			RtfBuilder.WriteShapeColorProperty(keyword, hsvInfo);
		}
		/// <summary>
		/// Lets callers skip a color that is null, empty, or whose final color is transparent or
		/// empty; any of these returns false.
		/// </summary>
		protected bool ShouldApplyColor(DrawingColor drawingColor) {
			if (drawingColor == null)
				return false;
			if (drawingColor.IsEmpty)
				return false;
			if (DXColor.IsTransparentOrEmpty(drawingColor.FinalColor))
				return false;
			return true;
		}
	}
	#endregion
}
