/*
 * Writes shapes, pictures, charts, connectors, group shapes, custom geometry and rich text into
 * the exporter's binary `writer` as one flat stream whose layout is fixed only by the order of the
 * writes, so any reader has to consume the same fields in the same order. Most writers first call
 * WritePersistentId on the object and then emit its fields. Collections are written as an Int32
 * count followed by each item. Polymorphic values are written as a type byte or tag, and then a
 * visitor method on this class writes the fields for that case. Two pieces of shared state shape
 * the output: the `groupShapes` stack, which suppresses anchor data for objects nested in a group,
 * and the `exportedImages` map, which writes each root image's bytes once and afterwards writes
 * only its index.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using CYMENEX.Office;
using CYMENEX.Office.DrawingML;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.CustomFunctions;
namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Export
{
	using CYMENEX.SyvoRia.Export.Utils;
	using CYMENEX.SyvoRia.Model;

	using CYMENEX.Office.Utils;
	using CYMENEX.Office.PivotTables;
	using CYMENEX.Office.Charting.Model;
	using CYMENEX.Office.Charting.Model.Layout.Elements;
	using CYMENEX.Office.Compatibility;
	using CYMENEX.Office.Drawing;

	public partial class ModelExporter : IChartTextVisitor, IAxisVisitor, IChartViewVisitor, ISeriesVisitor, IDataReferenceVisitor, IDrawingEffectVisitor, IColorTransformVisitor, IDrawingFillVisitor, IDrawingText3DVisitor, IDrawingTextAutoFitVisitor, IDrawingBulletVisitor, IDrawingTextRunVisitor, IPathInstructionWalker, IDrawingObjectVisitor, IChainPrecedentVisitor, IHistoryWriter, IPivotCacheRecordValueVisitor, IPivotCellDataFieldCalculationInfoVisitor
	{
		#region ModelExporter[CYMENEX/0]:Methods
		#region ModelExporter[CYMENEX/0]:Methods[13-WriteScene3DVector]
		/// <summary>
		/// Writes the persistent id and then the three components in X, Y, Z order.
		/// </summary>
		private void WriteScene3DVector(Scene3DVector vector) {
			WritePersistentId(vector);
			writer.Write(vector.X);
			writer.Write(vector.Y);
			writer.Write(vector.Z);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[23-WriteShape3DProperties]
		/// <summary>
		/// Writes the scalar depths and the material as a byte, then the top and bottom bevels,
		/// then the contour and extrusion colors. A reader must follow this exact sequence.
		/// </summary>
		private void WriteShape3DProperties(Shape3DProperties properties) {
			WritePersistentId(properties);
			writer.Write(properties.ExtrusionHeight);
			writer.Write(properties.ContourWidth);
			writer.Write(properties.ShapeDepth);
			writer.Write((byte)properties.PresetMaterial);
			WriteShapeBevel3DProperties(properties.TopBevel);
			WriteShapeBevel3DProperties(properties.BottomBevel);
			WriteDrawingColor(properties.ContourColor);
			WriteDrawingColor(properties.ExtrusionColor);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[24-WriteShapeBevel3DProperties]
		/// <summary>
		/// Writes the bevel preset as a single byte, followed by its width and height.
		/// </summary>
		private void WriteShapeBevel3DProperties(ShapeBevel3DProperties properties) {
			WritePersistentId(properties);
			writer.Write((byte)properties.PresetType);
			writer.Write(properties.Width);
			writer.Write(properties.Height);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[25-WriteTextProperties]
		/// <summary>
		/// Composes the text block from three parts in a fixed order: body properties, list styles,
		/// then paragraphs. None of the three writes a presence flag, so each must be non-null.
		/// </summary>
		private void WriteTextProperties(TextProperties properties) {
			WriteTextBodyProperties(properties.BodyProperties);
			WriteTextListStyles(properties.ListStyles);
			WriteTextParagraphs(properties.Paragraphs);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[28-WriteTextBodyProperties]
		/// <summary>
		/// The inset gets its own persistent id before it serializes itself through
		/// `Inset.Write(writer)`. The warp preset is narrowed to a short and is followed by its
		/// adjust-value guide list.
		/// </summary>
		private void WriteTextBodyProperties(DrawingTextBodyProperties properties) {
			WritePersistentId(properties);
			writer.Write(properties.Index);
			WritePersistentId(properties.Inset);
			properties.Inset.Write(writer);
			WriteScene3DProperties(properties.Scene3D);
			WriteText3D(properties.Text3D);
			WriteTextAutoFit(properties.AutoFit);
			writer.Write((short)properties.PresetTextWarp);
			WriteShapeGuideList(properties.PresetAdjustValues);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[29-WriteTextListStyles]
		/// <summary>
		/// Writes the default paragraph style and then exactly nine level styles, indexes 0 through
		/// 8. No count is written, so the reader must read a fixed ten paragraph-property blocks.
		/// </summary>
		private void WriteTextListStyles(DrawingTextListStyles listStyles) {
			WriteTextParagraphProperties(listStyles.DefaultParagraphStyle);
			for (int i = 0; i < 9; i++)
				WriteTextParagraphProperties(listStyles[i]);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[30-WriteTextParagraphs]
		/// <summary>
		/// Writes a count-prefixed list; an empty collection produces just its id and a zero count.
		/// </summary>
		private void WriteTextParagraphs(DrawingTextParagraphCollection collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				DrawingTextParagraph item = collection[i];
				WriteTextParagraph(item);
			}
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[31-WriteTextParagraph]
		/// <summary>
		/// Writes the paragraph properties and the end-of-paragraph run properties, then the two
		/// booleans that say whether each applies, and finally the runs.
		/// </summary>
		private void WriteTextParagraph(DrawingTextParagraph item) {
			WritePersistentId(item);
			WriteTextParagraphProperties(item.ParagraphProperties);
			WriteTextCharacterProperties(item.EndRunProperties);
			writer.Write(item.ApplyParagraphProperties);
			writer.Write(item.ApplyEndRunProperties);
			WriteTextRuns(item.Runs);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[32-WriteText3D]
		/// <summary>
		/// The type byte is written first so the reader knows which layout follows. For Automatic,
		/// only the id of the shared `DrawingText3D.Automatic` instance is written. Every other
		/// type dispatches to one of the two IDrawingText3DVisitor methods below.
		/// </summary>
		private void WriteText3D(IDrawingText3D text3D) {
			writer.Write((byte)text3D.Type);
			if (text3D.Type == DrawingText3DType.Automatic)
				WritePersistentId(DrawingText3D.Automatic);
			else
				text3D.Visit(this);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[33-WriteText3DFlatText]
		/// <summary>
		/// Flat 3D text carries only its persistent id and a Z coordinate.
		/// </summary>
		void IDrawingText3DVisitor.Visit(DrawingText3DFlatText text3d) {
			WritePersistentId(text3d);
			writer.Write(text3d.ZCoordinate);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[34-IDrawingText3DVisitor[CYMENEX/0]:Visit]
		/// <summary>
		/// Shape-based 3D text reuses the full Shape3DProperties layout, including both bevels and
		/// both colors.
		/// </summary>
		void IDrawingText3DVisitor.Visit(Shape3DProperties text3d) {
			WriteShape3DProperties(text3d);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[35-WriteTextAutoFit]
		/// <summary>
		/// Writes the id and the type byte before visiting. Only the normal auto-fit case adds any
		/// payload, so the "none" and "shape" cases end right after the type byte.
		/// </summary>
		private void WriteTextAutoFit(IDrawingTextAutoFit autoFit) {
			WritePersistentId(autoFit);
			writer.Write((byte)autoFit.Type);
			autoFit.Visit(this);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[36-IDrawingTextAutoFitVisitor[CYMENEX/0]:Visit]
		/// <summary>
		/// Normal auto-fit adds the font scale and the line-spacing reduction, in that order.
		/// </summary>
		void IDrawingTextAutoFitVisitor.Visit(DrawingTextNormalAutoFit autoFit) {
			writer.Write(autoFit.FontScale);
			writer.Write(autoFit.LineSpaceReduction);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[37-IDrawingTextAutoFitVisitor[CYMENEX/0]:VisitAutoFitNone]
		void IDrawingTextAutoFitVisitor.VisitAutoFitNone() { }
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[38-IDrawingTextAutoFitVisitor[CYMENEX/0]:VisitAutoFitShape]
		void IDrawingTextAutoFitVisitor.VisitAutoFitShape() { }
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[40-WriteShapeCustomGeometry]
		/// <summary>
		/// Has no persistent id of its own and writes six parts in a fixed order. AdjustValues and
		/// Guides share the guide-list format, so only their position tells them apart.
		/// </summary>
		private void WriteShapeCustomGeometry(ModelShapeCustomGeometry customGeometry) {
			WriteAdjustHandles(customGeometry.AdjustHandles);
			WriteShapeGuideList(customGeometry.AdjustValues);
			WriteShapeConnectionList(customGeometry.ConnectionSites);
			WriteShapeGuideList(customGeometry.Guides);
			WriteShapePathsList(customGeometry.Paths);
			WriteAdjustableRect(customGeometry.ShapeTextRectangle);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[41-WriteAdjustHandles]
		/// <summary>
		/// Each handle goes through WriteAdjustablePoint, which writes the handle-specific fields
		/// before the point's X and Y.
		/// </summary>
		private void WriteAdjustHandles(ModelAdjustHandlesList collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				AdjustablePoint item = collection[i];
				WriteAdjustablePoint(item);
			}
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[42-WriteShapeConnectionList]
		/// <summary>
		/// Count-prefixed list of connection sites, each written by WriteShapeConnection.
		/// </summary>
		private void WriteShapeConnectionList(ModelShapeConnectionList collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				ModelShapeConnection item = collection[i];
				WriteShapeConnection(item);
			}
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[43-WriteShapeConnection]
		/// <summary>
		/// Angle, X and Y are written as strings via ToString, not as numbers, so whatever text
		/// form ToString yields for these values is what gets stored.
		/// </summary>
		private void WriteShapeConnection(ModelShapeConnection item) {
			WritePersistentId(item);
			WriteUnicodeString(item.Angle.ToString());
			WriteUnicodeString(item.X.ToString());
			WriteUnicodeString(item.Y.ToString());
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[44-WriteShapePathsList]
		/// <summary>
		/// Count-prefixed list of paths; each path carries its own instruction list.
		/// </summary>
		private void WriteShapePathsList(ModelShapePathsList collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				ModelShapePath item = collection[i];
				WriteShapePath(item);
			}
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[45-WriteShapePath]
		/// <summary>
		/// Writes the path size, the fill mode as a byte, and the stroke and extrusion flags,
		/// followed by the instruction list.
		/// </summary>
		private void WriteShapePath(ModelShapePath item) {
			WritePersistentId(item);
			writer.Write(item.Width);
			writer.Write(item.Height);
			writer.Write((byte)item.FillMode);
			writer.Write(item.Stroke);
			writer.Write(item.ExtrusionOK);
			WritePathInstructions(item.Instructions);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[46-WritePathInstructions]
		/// <summary>
		/// Count-prefixed; each entry is written by WritePathInstruction.
		/// </summary>
		private void WritePathInstructions(ModelPathInstructionList collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				IPathInstruction item = collection[i];
				WritePathInstruction(item);
			}
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[47-WritePathInstruction]
		/// <summary>
		/// The persistent id comes before the visitor tag, so each instruction is laid out as id,
		/// tag byte, then payload. The tags run from 0 (arc) to 5 (quadratic Bezier).
		/// </summary>
		private void WritePathInstruction(IPathInstruction item) {
			WritePersistentId(item);
			item.Visit(this);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[48-WriteAdjustableRect]
		/// <summary>
		/// A boolean marks emptiness. The four edges are written as strings only when the rect is
		/// not empty, so an empty rect takes just its id and the flag.
		/// </summary>
		private void WriteAdjustableRect(AdjustableRect rect) {
			WritePersistentId(rect);
			bool isEmpty = rect.IsEmpty();
			writer.Write(isEmpty);
			if (!isEmpty) {
				WriteUnicodeString(rect.Left.ToString());
				WriteUnicodeString(rect.Top.ToString());
				WriteUnicodeString(rect.Right.ToString());
				WriteUnicodeString(rect.Bottom.ToString());
			}
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[49-WriteAdjustablePoints]
		/// <summary>
		/// Same layout as WriteAdjustHandles, but used for the point lists of Bezier path
		/// instructions.
		/// </summary>
		private void WriteAdjustablePoints(ModelAdjustablePointsList collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				AdjustablePoint item = collection[i];
				WriteAdjustablePoint(item);
			}
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[50-WriteAdjustablePoint]
		/// <summary>
		/// Writes the type byte, then the six guide fields for a polar or XY handle, then always X
		/// and Y. Any other type writes only the type byte, X and Y; for example, a plain point
		/// becomes id, type byte and two strings.
		/// </summary>
		private void WriteAdjustablePoint(AdjustablePoint item) {
			WritePersistentId(item);
			writer.Write((byte)item.AdjustableType);
			if (item.AdjustableType == AdjustablePointType.PolarHandle)
				WritePolarAdjustHandle(item as PolarAdjustHandle);
			else if (item.AdjustableType == AdjustablePointType.XYHandle)
				WriteXYAdjustHandle(item as XYAdjustHandle);
			WriteUnicodeString(item.X.ToString());
			WriteUnicodeString(item.Y.ToString());
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[51-WritePolarAdjustHandle]
		/// <summary>
		/// Writes the angle guide name and its min/max, then the radial guide name and its min/max.
		/// The limits are stored as strings.
		/// </summary>
		private void WritePolarAdjustHandle(PolarAdjustHandle item) {
			WriteUnicodeString(item.AngleGuide);
			WriteUnicodeString(item.MinimumAngle.ToString());
			WriteUnicodeString(item.MaximumAngle.ToString());
			WriteUnicodeString(item.RadialGuide);
			WriteUnicodeString(item.MinimumRadial.ToString());
			WriteUnicodeString(item.MaximumRadial.ToString());
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[52-WriteXYAdjustHandle]
		/// <summary>
		/// Mirrors the polar layout: the horizontal guide with MinX/MaxX, then the vertical guide
		/// with MinY/MaxY.
		/// </summary>
		private void WriteXYAdjustHandle(XYAdjustHandle item) {
			WriteUnicodeString(item.HorizontalGuide);
			WriteUnicodeString(item.MinX.ToString());
			WriteUnicodeString(item.MaxX.ToString());
			WriteUnicodeString(item.VerticalGuide);
			WriteUnicodeString(item.MinY.ToString());
			WriteUnicodeString(item.MaxY.ToString());
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[53-WriteShapeGuideList]
		/// <summary>
		/// Count-prefixed guide list; it is used for adjust values, geometry guides and preset
		/// text-warp adjust values.
		/// </summary>
		private void WriteShapeGuideList(ModelShapeGuideList collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				ModelShapeGuide item = collection[i];
				WriteShapeGuide(item);
			}
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[54-WriteShapeGuide]
		/// <summary>
		/// The guide is stored as its name plus its formula's ToString text.
		/// </summary>
		private void WriteShapeGuide(ModelShapeGuide item) {
			WritePersistentId(item);
			WriteUnicodeString(item.Name);
			WriteUnicodeString(item.Formula.ToString());
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[55-WriteShapeStyle]
		/// <summary>
		/// Writes the style index and then four colors in the fixed order effect, fill, font, line.
		/// </summary>
		private void WriteShapeStyle(ShapeStyle style) {
			WritePersistentId(style);
			writer.Write(style.Index);
			WriteDrawingColor(style.EffectColor);
			WriteDrawingColor(style.FillColor);
			WriteDrawingColor(style.FontColor);
			WriteDrawingColor(style.LineColor);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[57-WriteTextParagraphProperties]
		/// <summary>
		/// Exactly three spacing indexes are written with no count. Then come the default run
		/// properties, the four bullet slots in the order common, color, typeface, size, and the
		/// tab stops.
		/// </summary>
		private void WriteTextParagraphProperties(DrawingTextParagraphProperties properties) {
			WritePersistentId(properties);
			writer.Write(properties.TextParagraphInfoIndex);
			for (int i = 0; i < 3; i++)
				writer.Write(properties.TextSpacingInfoIndexes[i]);
			WriteTextCharacterProperties(properties.DefaultCharacterProperties);
			WriteBullet(properties.Bullets.Common);
			WriteBullet(properties.Bullets.Color);
			WriteBullet(properties.Bullets.Typeface);
			WriteBullet(properties.Bullets.Size);
			WriteTextTabStops(properties.TabStopList);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[58-WriteTextCharacterProperties]
		/// <summary>
		/// Writes the index, then the outline, fill, effects and highlight, then both underline
		/// variants. Next come the four fonts in the order Latin, EastAsian, Symbol, ComplexScript,
		/// and finally the two language names and the bookmark as strings.
		/// </summary>
		private void WriteTextCharacterProperties(DrawingTextCharacterProperties properties) {
			WritePersistentId(properties);
			writer.Write(properties.Index);
			WriteOutline(properties.Outline);
			WriteDrawingFill(properties.Fill);
			WriteContainerEffect(properties.Effects);
			WriteDrawingColor(properties.Highlight);
			WriteUnderlineFill(properties.UnderlineFill);
			WriteStrokeUnderline(properties.StrokeUnderline);
			WriteDrawingTextFont(properties.Latin);
			WriteDrawingTextFont(properties.EastAsian);
			WriteDrawingTextFont(properties.Symbol);
			WriteDrawingTextFont(properties.ComplexScript);
			WriteUnicodeString(properties.Language.Name);
			WriteUnicodeString(properties.AlternateLanguage.Name);
			WriteUnicodeString(properties.Bookmark);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[59-WriteUnderlineFill]
		/// <summary>
		/// The type byte comes first. When the type is UnderlineFill, the value is cast to
		/// IDrawingFill and written as a full fill. Every other type writes only its persistent id.
		/// </summary>
		private void WriteUnderlineFill(IUnderlineFill fill) {
			writer.Write((byte)fill.Type);
			if (fill.Type == DrawingUnderlineFillType.UnderlineFill)
				WriteDrawingFill((IDrawingFill)fill);
			else
				WritePersistentId(fill);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[60-WriteStrokeUnderline]
		/// <summary>
		/// Same scheme as WriteUnderlineFill: a Stroke underline is cast to Outline and written in
		/// full, and any other type writes only its id.
		/// </summary>
		private void WriteStrokeUnderline(IStrokeUnderline underline) {
			writer.Write((byte)underline.Type);
			if (underline.Type == DrawingStrokeUnderlineType.Stroke) {
				Outline outline = (Outline)underline;
				WriteOutline(outline);
			}
			else
				WritePersistentId(underline);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[61-WriteDrawingTextFont]
		/// <summary>
		/// Writes the typeface and the Panose text as strings, then the charset and pitch-family
		/// values.
		/// </summary>
		private void WriteDrawingTextFont(DrawingTextFont font) {
			WritePersistentId(font);
			WriteUnicodeString(font.Typeface);
			WriteUnicodeString(font.Panose);
			writer.Write(font.Charset);
			writer.Write(font.PitchFamily);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[62-WriteBullet]
		/// <summary>
		/// Writes the id and the bullet type byte, then a visitor tag from 0 to 10 that selects the
		/// payload. A reader therefore sees type, tag and payload in that order.
		/// </summary>
		private void WriteBullet(IDrawingBullet bullet) {
			WritePersistentId(bullet);
			writer.Write((byte)bullet.Type);
			bullet.Visit(this);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[63-IDrawingBulletVisitor[CYMENEX/0]:Visit]
		/// <summary>
		/// Tag 0 marks a size in points, followed by its value.
		/// </summary>
		void IDrawingBulletVisitor.Visit(DrawingBulletSizePoints bullet) {
			writer.Write((byte)0);
			writer.Write(bullet.Value);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[64-IDrawingBulletVisitor[CYMENEX/0]:Visit]
		/// <summary>
		/// Tag 1 marks a size as a percentage, followed by its value.
		/// </summary>
		void IDrawingBulletVisitor.Visit(DrawingBulletSizePercentage bullet) {
			writer.Write((byte)1);
			writer.Write(bullet.Value);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[65-IDrawingBulletVisitor[CYMENEX/0]:Visit]
		/// <summary>
		/// Tag 2 marks a bullet typeface, written in the same font layout used for run fonts.
		/// </summary>
		void IDrawingBulletVisitor.Visit(DrawingTextFont bullet) {
			writer.Write((byte)2);
			WriteDrawingTextFont(bullet);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[66-IDrawingBulletVisitor[CYMENEX/0]:Visit]
		/// <summary>
		/// Tag 3 marks an explicit bullet color.
		/// </summary>
		void IDrawingBulletVisitor.Visit(DrawingColor bullet) {
			writer.Write((byte)3);
			WriteDrawingColor(bullet);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[67-IDrawingBulletVisitor[CYMENEX/0]:Visit]
		/// <summary>
		/// Tag 4 marks a picture bullet, whose image data is written by WriteBlip.
		/// </summary>
		void IDrawingBulletVisitor.Visit(DrawingBlip bullet) {
			writer.Write((byte)4);
			WriteBlip(bullet);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[68-IDrawingBulletVisitor[CYMENEX/0]:Visit]
		/// <summary>
		/// Tag 5 marks a character bullet, stored as a string.
		/// </summary>
		void IDrawingBulletVisitor.Visit(DrawingBulletCharacter bullet) {
			writer.Write((byte)5);
			WriteUnicodeString(bullet.Character);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[69-IDrawingBulletVisitor[CYMENEX/0]:Visit]
		/// <summary>
		/// Tag 6 marks auto-numbering: the scheme as a short, then the starting number.
		/// </summary>
		void IDrawingBulletVisitor.Visit(DrawingBulletAutoNumbered bullet) {
			writer.Write((byte)6);
			writer.Write((short)bullet.SchemeType);
			writer.Write(bullet.StartAt);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[70-IDrawingBulletVisitor[CYMENEX/0]:VisitBulletColorFollowText]
		/// <summary>
		/// Tags 7 to 10 have no payload; the tag alone encodes "follow text" or "no bullets".
		/// </summary>
		void IDrawingBulletVisitor.VisitBulletColorFollowText() {
			writer.Write((byte)7);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[71-IDrawingBulletVisitor[CYMENEX/0]:VisitBulletSizeFollowText]
		void IDrawingBulletVisitor.VisitBulletSizeFollowText() {
			writer.Write((byte)8);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[72-IDrawingBulletVisitor[CYMENEX/0]:VisitBulletTypefaceFollowText]
		void IDrawingBulletVisitor.VisitBulletTypefaceFollowText() {
			writer.Write((byte)9);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[73-IDrawingBulletVisitor[CYMENEX/0]:VisitNoBullets]
		void IDrawingBulletVisitor.VisitNoBullets() {
			writer.Write((byte)10);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[74-WriteTextTabStops]
		/// <summary>
		/// Count-prefixed list of tab stops.
		/// </summary>
		private void WriteTextTabStops(DrawingTextTabStopCollection collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				DrawingTextTabStop item = collection[i];
				WriteTextTabStop(item);
			}
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[75-WriteTextTabStop]
		/// <summary>
		/// The order is: presence flag, alignment byte, then the position only when the flag is
		/// true. A stop with no position therefore takes the id, the flag and one byte.
		/// </summary>
		private void WriteTextTabStop(DrawingTextTabStop item) {
			WritePersistentId(item);
			bool hasPosition = item.HasPosition;
			writer.Write(hasPosition);
			writer.Write((byte)item.Alignment);
			if (hasPosition)
				writer.Write(item.Position);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[76-WriteTextRuns]
		/// <summary>
		/// Each run writes its own tag through the IDrawingTextRunVisitor methods (0 run, 1 field,
		/// 2 line break, 3 chart field). No separate type byte is written here.
		/// </summary>
		private void WriteTextRuns(DrawingTextRunCollection collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				IDrawingTextRun item = collection[i];
				item.Visit(this);
			}
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[77-WriteTextLineBreak]
		/// <summary>
		/// Tag 2 marks a line break, which carries only its run properties. It writes no persistent
		/// id of its own.
		/// </summary>
		void IDrawingTextRunVisitor.Visit(DrawingTextLineBreak item) {
			writer.Write((byte)2);
			WriteTextCharacterProperties(item.RunProperties);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[78-WriteTextField]
		/// <summary>
		/// The chart-field subclass is checked first, because it needs tag 3 and an extra
		/// field-type byte. Any other field uses tag 1 with the shared base layout.
		/// </summary>
		void IDrawingTextRunVisitor.Visit(DrawingTextField item) {
			ChartTextField chartField = item as ChartTextField;
			if (chartField != null)
				WriteChartTextField(chartField);
			else
			{
				writer.Write((byte)1);
				WriteDrawingTextFieldBase(item);
			}
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[79-WriteChartTextField]
		/// <summary>
		/// The chart field type is written after the base fields, so a reader parses the base
		/// layout first.
		/// </summary>
		private void WriteChartTextField(ChartTextField item) {
			writer.Write((byte)3);
			WriteDrawingTextFieldBase(item);
			writer.Write((byte)item.ChartFieldType);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[80-WriteDrawingTextFieldBase]
		/// <summary>
		/// Writes the id and text, then the run properties. The field id's bytes come from
		/// ToByteArray with no length prefix here, followed by the field type string and the
		/// paragraph properties.
		/// </summary>
		private void WriteDrawingTextFieldBase(DrawingTextField item) {
			WritePersistentId(item);
			WriteUnicodeString(item.Text);
			WriteTextCharacterProperties(item.RunProperties);
			writer.Write(item.FieldId.ToByteArray());
			WriteUnicodeString(item.FieldType);
			WriteTextParagraphProperties(item.ParagraphProperties);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[81-WriteTextRun]
		/// <summary>
		/// Unlike fields, a plain run writes its tag before the persistent id, then its text and
		/// run properties.
		/// </summary>
		void IDrawingTextRunVisitor.Visit(DrawingTextRun item) {
			writer.Write((byte)0);
			WritePersistentId(item);
			WriteUnicodeString(item.Text);
			WriteTextCharacterProperties(item.RunProperties);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[82-WritePathQuadraticBezier]
		/// <summary>
		/// Tag 5 marks a quadratic Bezier, whose control points follow as a count-prefixed point
		/// list.
		/// </summary>
		void IPathInstructionWalker.Visit(PathQuadraticBezier value) {
			writer.Write((byte)5);
			WriteAdjustablePoints(value.Points);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[83-IPathInstructionWalker[CYMENEX/0]:Visit]
		/// <summary>
		/// Tag 4 marks a move, whose target X and Y are stored as strings.
		/// </summary>
		void IPathInstructionWalker.Visit(PathMove pathMove) {
			writer.Write((byte)4);
			WriteUnicodeString(pathMove.Point.X.ToString());
			WriteUnicodeString(pathMove.Point.Y.ToString());
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[84-IPathInstructionWalker[CYMENEX/0]:Visit]
		/// <summary>
		/// Tag 3 marks a line, whose end point is stored the same way as a move's target.
		/// </summary>
		void IPathInstructionWalker.Visit(PathLine pathLine) {
			writer.Write((byte)3);
			WriteUnicodeString(pathLine.Point.X.ToString());
			WriteUnicodeString(pathLine.Point.Y.ToString());
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[85-WritePathCubicBezier]
		/// <summary>
		/// Tag 2 marks a cubic Bezier, which uses the same point-list layout as the quadratic one.
		/// </summary>
		void IPathInstructionWalker.Visit(PathCubicBezier value) {
			writer.Write((byte)2);
			WriteAdjustablePoints(value.Points);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[86-IPathInstructionWalker[CYMENEX/0]:Visit]
		/// <summary>
		/// Tag 1 marks a close, which has no payload.
		/// </summary>
		void IPathInstructionWalker.Visit(PathClose value) {
			writer.Write((byte)1);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[87-IPathInstructionWalker[CYMENEX/0]:Visit]
		/// <summary>
		/// Tag 0 marks an arc: the width radius, height radius, start angle and swing angle, all as
		/// strings.
		/// </summary>
		void IPathInstructionWalker.Visit(PathArc pathArc) {
			writer.Write((byte)0);
			WriteUnicodeString(pathArc.WidthRadius.ToString());
			WriteUnicodeString(pathArc.HeightRadius.ToString());
			WriteUnicodeString(pathArc.StartAngle.ToString());
			WriteUnicodeString(pathArc.SwingAngle.ToString());
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[91-WriteDrawingObjects]
		/// <summary>
		/// For each object, writes its collection index, its z-order as reported by the container,
		/// and its drawing type as a short, and only then dispatches to the matching
		/// IDrawingObjectVisitor method. Group shapes call this again for their children, so the
		/// nesting shows up as a count-prefixed block inside the group's record.
		/// </summary>
		private void WriteDrawingObjects(IDrawingObjectsContainer container) {
			DrawingObjectsCollection drawingObjects = container.DrawingObjects;
			int count = drawingObjects.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				IDrawingObject item = drawingObjects[i];
				writer.Write(item.IndexInCollection);
				writer.Write(container.GetZOrder(item));
				writer.Write((short)item.DrawingType);
				item.Visit(this);
			}
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[93-WriteAnchorData]
		/// <summary>
		/// Returns without writing anything while any group is on the `groupShapes` stack, so
		/// nested objects carry no anchor data at all. Top-level objects write the anchor id and
		/// the anchor type, then a layout that depends on that type. TwoCell writes the resizing
		/// behavior and two anchor points, OneCell writes one point plus the size, and Absolute
		/// writes the coordinates plus the size. Any other anchor type writes nothing after the
		/// type.
		/// </summary>
		private void WriteAnchorData(IDrawingObject drawingObject) {
			if (groupShapes.Count != 0)
				return;
			WritePersistentId(drawingObject.DrawingObject.GetAnchorData());
			AnchorType anchorType = drawingObject.AnchorType;
			writer.Write((short)anchorType);
			switch (anchorType) {
				case AnchorType.TwoCell:
					writer.Write((short)drawingObject.ResizingBehavior);
					WriteAnchorPoint(drawingObject.From);
					WriteAnchorPoint(drawingObject.To);
					break;
				case AnchorType.OneCell:
					WriteAnchorPoint(drawingObject.From);
					writer.Write(drawingObject.Width);
					writer.Write(drawingObject.Height);
					break;
				case AnchorType.Absolute:
					writer.Write(drawingObject.CoordinateX);
					writer.Write(drawingObject.CoordinateY);
					writer.Write(drawingObject.Width);
					writer.Write(drawingObject.Height);
					break;
			}
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[94-WriteAnchorPoint]
		/// <summary>
		/// Writes the column, row and the two offsets, in that order.
		/// </summary>
		private void WriteAnchorPoint(AnchorPoint point) {
			writer.Write(point.Col);
			writer.Write(point.Row);
			writer.Write(point.ColOffset);
			writer.Write(point.RowOffset);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[95-WriteDrawingObject]
		/// <summary>
		/// Writes the shared drawing-object header: id, properties id, name, info index and the 2D
		/// transform. The locks get their own persistent id, and then their index.
		/// </summary>
		private void WriteDrawingObject(DrawingObject drawingObject) {
			WritePersistentId(drawingObject);
			writer.Write(drawingObject.Properties.Id);
			WriteUnicodeString(drawingObject.Properties.Name);
			writer.Write(drawingObject.DrawingInfoIndex);
			WriteTransform2D(drawingObject.Transform2D);
			WritePersistentId(drawingObject.Locks);
			writer.Write(drawingObject.Locks.Index);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[96-WriteTransform2D]
		/// <summary>
		/// The id is written here, and then the transform serializes its own fields.
		/// </summary>
		private void WriteTransform2D(Transform2D transform) {
			WritePersistentId(transform);
			transform.Write(writer);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[97-WriteOfficeImage]
		/// <summary>
		/// Images are deduplicated by their root image. The first time a root is seen, it gets the
		/// next index, and the index, byte length and bytes are all written. Any later image with
		/// the same root writes only that index. For example, two pictures sharing one root write
		/// "0, length, bytes" and then just "0".
		/// </summary>
		private void WriteOfficeImage(OfficeImage image) {
			OfficeImage rootImage = image.RootImage;
			int imageIndex;
			if (exportedImages.TryGetValue(rootImage, out imageIndex))
				writer.Write(imageIndex);
			else
			{
				// The new index equals the map's size before the insert at the end, so indexes run
				// 0, 1, 2 in first-seen order.
				imageIndex = exportedImages.Count;
				OfficeImageFormat imageFormat = image.RawFormat;
				byte[] imageBytes = image.GetImageBytesSafe(imageFormat);
				writer.Write(imageIndex);
				writer.Write(imageBytes.Length);
				writer.Write(imageBytes);
				exportedImages.Add(rootImage, imageIndex);
			}
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[98-WriteNullableOfficeImage]
		/// <summary>
		/// A boolean presence flag precedes the image, so a null image costs one flag and nothing
		/// else.
		/// </summary>
		private void WriteNullableOfficeImage(OfficeImage image) {
			writer.Write(image != null);
			if (image != null)
				WriteOfficeImage(image);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[99-WriteMacro]
		/// <summary>
		/// A null or empty formula body writes only false. Otherwise true is followed by the body,
		/// written through `writer.Write` and not WriteUnicodeString, so the reader must use the
		/// matching string read.
		/// </summary>
		private void WriteMacro(FormulaData macro) {
			string macroBody = macro.FormulaBody;
			if (string.IsNullOrEmpty(macroBody))
				writer.Write(false);
			else
			{
				writer.Write(true);
				writer.Write(macroBody);
			}
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[100-WritePicture]
		/// <summary>
		/// The anchor data comes before the drawing-object header. The optional picture formula is
		/// guarded by a presence flag, and the macro always follows it.
		/// </summary>
		void IDrawingObjectVisitor.Visit(Picture picture) {
			WritePersistentId(picture);
			WriteAnchorData(picture);
			WriteDrawingObject(picture.DrawingObject);
			writer.Write(picture.Index);
			WriteBlipFill(picture.PictureFill);
			WriteShapeProperties(picture.ShapeProperties);
			WriteShapeStyle(picture.ShapeStyle);
			writer.Write(picture.PictureFormula != null);
			if (picture.PictureFormula != null)
				WriteExpressionBinary(picture.PictureFormula);
			WriteMacro(picture.Macro);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[101-WriteChart]
		/// <summary>
		/// Writes the chart header and the chart-wide properties. The color-map override gets its
		/// persistent id and then serializes itself. Next come the plot area, the floor and the two
		/// walls, the 3D view, title, legend and data table, the primary and secondary axes, the
		/// views, two enum bytes, the pivot data, and finally the external data id and its
		/// auto-update flag.
		/// </summary>
		void IDrawingObjectVisitor.Visit(Chart chart) {
			WritePersistentId(chart);
			WriteAnchorData(chart);
			WriteDrawingObject(chart.DrawingObject);
			writer.Write(chart.Index);
			writer.Write(chart.Style);
			WriteShapeProperties(chart.ShapeProperties);
			WriteTextProperties(chart.TextProperties);
			WritePrintSettings(chart.PrintSettings);
			WritePersistentId(chart.ColorMapOverride);
			chart.ColorMapOverride.Write(writer);
			WritePlotArea(chart.PlotArea);
			WriteSurfaceOptions(chart.Floor);
			WriteSurfaceOptions(chart.SideWall);
			WriteSurfaceOptions(chart.BackWall);
			WriteView3DOptions(chart.View3D);
			WriteTitleOptions(chart.Title);
			WriteLegend(chart.Legend);
			WriteDataTableOptions(chart.DataTable);
			WriteAxisGroup(chart.PrimaryAxes);
			WriteAxisGroup(chart.SecondaryAxes);
			WriteChartViews(chart.Views);
			writer.Write((byte)chart.Antialiasing);
			writer.Write((byte)chart.SeriesDirection);
			WriteChartPivotFormats(chart.PivotFormats);
			WriteChartPivotSource(chart.PivotSource);
			WriteUnicodeString(chart.ExternalData.Id);
			writer.Write(chart.ExternalData.AutoUpdate);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[102-WriteModelShape]
		/// <summary>
		/// The text properties are optional and guarded by HasTextProperties. Both the macro and
		/// the text-link formula use the flag-then-body layout of WriteMacro.
		/// </summary>
		void IDrawingObjectVisitor.Visit(ModelShape shape) {
			WritePersistentId(shape);
			WriteAnchorData(shape);
			WriteDrawingObject(shape.DrawingObject);
			writer.Write(shape.Index);
			WriteShapeProperties(shape.ShapeProperties);
			WriteShapeStyle(shape.ShapeStyle);
			writer.Write(shape.HasTextProperties);
			if (shape.HasTextProperties)
				WriteTextProperties(shape.TextProperties);
			WriteMacro(shape.Macro);
			WriteMacro(shape.TextLinkFormula);
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[103-WriteGroupShape]
		/// <summary>
		/// The group is pushed only after its own anchor data is written, so the group keeps its
		/// anchor while every child, at any depth, skips it. The try/finally pops the group even if
		/// a child throws, which keeps the stack balanced for later siblings.
		/// </summary>
		void IDrawingObjectVisitor.Visit(GroupShape groupShape) {
			WritePersistentId(groupShape);
			WriteAnchorData(groupShape);
			WriteDrawingObject(groupShape.DrawingObject);
			writer.Write(groupShape.Index);
			WriteGroupShapeProperties(groupShape.GroupShapeProperties);
			groupShapes.Push(groupShape);
			try {
				WriteDrawingObjects(groupShape);
			} finally {
				groupShapes.Pop();
			}
		}
		#endregion
		#region ModelExporter[CYMENEX/0]:Methods[104-WriteConnectionShape]
		/// <summary>
		/// The container's persistent id is written right after the connector's own id, before the
		/// anchor data. The start and end connections each have a flag, followed by their id and
		/// site index only when connected.
		/// </summary>
		void IDrawingObjectVisitor.Visit(ConnectionShape connectionShape) {
			WritePersistentId(connectionShape);
			WritePersistentId(connectionShape.DrawingObject.Container);
			WriteAnchorData(connectionShape);
			WriteDrawingObject(connectionShape.DrawingObject);
			writer.Write(connectionShape.Index);
			WriteConnectionShapeProperties(connectionShape.ShapeProperties);
			WriteShapeStyle(connectionShape.ShapeStyle);
			writer.Write(connectionShape.StartConnected);
			if (connectionShape.StartConnected) {
				writer.Write(connectionShape.StartConnectionId);
				writer.Write(connectionShape.StartConnectionIdx);
			}
			writer.Write(connectionShape.EndConnected);
			if (connectionShape.EndConnected) {
				writer.Write(connectionShape.EndConnectionId);
				writer.Write(connectionShape.EndConnectionIdx);
			}
			WriteMacro(connectionShape.Macro);
		}
		#endregion
		#endregion
	}
}
