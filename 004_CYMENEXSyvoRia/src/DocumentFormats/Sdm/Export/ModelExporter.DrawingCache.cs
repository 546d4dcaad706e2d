/*
 * Serializes the model's formatting caches and drawing object graphs into a binary stream through
 * the shared writer field. Each method emits its fields in a fixed order, and a reader must
 * consume them in exactly that order. The cache writers emit a count and then per-entry data,
 * skipping the leading entries of some caches. Fills, effects and color transforms use double
 * dispatch: a helper calls Visit(this), and the matching explicit visitor method below writes a
 * byte tag and the object's fields. Container effects, blips and gradient stops recurse through
 * these same helpers, so a single call can emit a whole nested subtree.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.History;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model.Numbers;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.Model.Events;
using CYMENEX.Office.ExtendedPropertiesMapping;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.Office.DrawingML;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Office.Export;
using CYMENEX.Office.Data;
using CYMENEX.Office.Internal;
using System.Drawing;
using CYMENEX.Data;
using CYMENEX.Data.Internal;
using CYMENEX.SyvoRia.Model.PivotTables;


namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Export {
	#region ModelExporter

	public partial class ModelExporter : IChartTextVisitor, IAxisVisitor, IChartViewVisitor, ISeriesVisitor, IDataReferenceVisitor, IDrawingEffectVisitor, IColorTransformVisitor, IDrawingFillVisitor, IDrawingText3DVisitor, IDrawingTextAutoFitVisitor, IDrawingBulletVisitor, IDrawingTextRunVisitor, IPathInstructionWalker, 
		IDrawingObjectVisitor, IChainPrecedentVisitor, IHistoryWriter, IPivotCacheRecordValueVisitor, IPivotCellDataFieldCalculationInfoVisitor {
		#region Cache
		/// <summary>
		/// Writes only the entries from index 3 onward, and the count it writes matches that
		/// number. For example, a cache of 5 entries writes 2 and then entries 3 and 4. If the
		/// cache holds fewer than three entries, the written count is negative and no entries
		/// follow. Each entry serializes itself through its own Write method.
		/// </summary>
		void WriteConditionalFormattingInfoCache() {
			ConditionalFormattingInfoCache cache = model.Cache.ConditionalFormattingInfoCache;
			int count = cache.Count;
			writer.Write(count - 3);
			for(int i = 3; i < count; i++)
				cache[i].Write(writer);
		}
		/// <summary>
		/// Unlike the index-based caches, this writes every entry of the list from index 0, so the
		/// count is the full list size. An empty list writes 0 and nothing else.
		/// </summary>
		void WriteSlicersDifferentialFormats() {
			List<DifferentialFormat> items = model.Cache.SlicerDifferentialFormats;
			int count = items.Count;
			writer.Write(count);
			for(int i = 0; i < count; i++) {
				DifferentialFormat info = items[i];
				WriteDifferentialFormat(info);
			}
		}
		/// <summary>
		/// Has the same layout as the slicer formats: the full count, then each DifferentialFormat
		/// in list order.
		/// </summary>
		void WriteTimelinesDifferentialFormats() {
			List<DifferentialFormat> items = model.Cache.TimelineDifferentialFormats;
			int count = items.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				DifferentialFormat info = items[i];
				WriteDifferentialFormat(info);
			}
		}
		/// <summary>
		/// Skips entry 0, so the written count is count - 1. Each entry is written as its packed
		/// values followed by six strings. The reader relies on the order Macro, Title,
		/// Description, tooltip, target frame, URL.
		/// </summary>
		void WriteDrawingObjectInfoCache() {
			DrawingObjectInfoCache cache = model.Cache.DrawingObjectInfoCache;
			int count = cache.Count;
			writer.Write(count - 1);
			for(int i = 1; i < count; i++) {
				DrawingObjectInfo info = cache[i];
				info.WritePackedValues(writer);
				WriteUnicodeString(info.Macro);
				WriteUnicodeString(info.Title);
				WriteUnicodeString(info.Description);
				WriteUnicodeString(info.HyperlinkClickTooltip);
				WriteUnicodeString(info.HyperlinkClickTargetFrame);
				WriteUnicodeString(info.HyperlinkClickUrl);
			}
		}
		/// <summary>
		/// Skips entry 0 like the drawing object cache. Each entry is written as packed values and
		/// then the Macro string.
		/// </summary>
		void WritePictureInfoCache() {
			PictureInfoCache cache = model.Cache.PictureInfoCache;
			int count = cache.Count;
			writer.Write(count - 1);
			for(int i = 1; i < count; i++) {
				PictureInfo info = cache[i];
				info.WritePackedValues(writer);
				WriteUnicodeString(info.Macro);
			}
		}
		/// <summary>
		/// Skips entry 0. Each entry is written through WritePackedValues alone, with no string
		/// fields after it.
		/// </summary>
		void WriteModelShapeInfoCache() {
			ModelShapeInfoCache cache = model.Cache.ModelShapeInfoCache;
			int count = cache.Count;
			writer.Write(count - 1);
			for (int i = 1; i < count; i++) {
				ModelShapeInfo info = cache[i];
				info.WritePackedValues(writer);
			}
		}
		/// <summary>
		/// Skips entry 0. Fields are written individually rather than packed, so their order here
		/// defines the format.
		/// </summary>
		void WriteVmlShapeInfoCache() {
			VmlShapeInfoCache cache = model.Cache.VmlShapeInfoCache;
			int count = cache.Count;
			writer.Write(count - 1);
			for(int i = 1; i < count; i++) {
				VmlShapeInfo info = cache[i];
				WriteUnicodeString(info.Type);
				WriteColor(info.FillColor);
				// The nullable Filled is encoded as a presence flag. The bool value follows only
				// when the flag is true, so the reader must check the flag before reading the
				// value.
				writer.Write(info.Filled.HasValue);
				if(info.Filled.HasValue)
					writer.Write(info.Filled.Value);
				// InsetMode is narrowed to a byte. This assumes its underlying values fit in
				// 0–255.
				writer.Write((byte)info.InsetMode);
				WriteColor(info.StrokeColor);
				writer.Write(info.StrokeWeight);
				writer.Write(info.Stroked);
				writer.Write(info.LockAspectRatio);
			}
		}
		#endregion
		#region DrawingCache

		/// <summary>
		/// Emits a part header and then fourteen unique-item caches in a fixed sequence. Reordering
		/// these calls changes the stream layout that any reader of this part expects.
		/// </summary>
		void ExportDrawingCache() {
			WritePartHeader("DrawingCache", 1);
			WriteUniqueItemsCache(model.DrawingCache.DrawingColorModelInfoCache);
			WriteUniqueItemsCache(model.DrawingCache.DrawingBlipFillInfoCache);
			WriteUniqueItemsCache(model.DrawingCache.DrawingBlipTileInfoCache);
			WriteUniqueItemsCache(model.DrawingCache.DrawingGradientFillInfoCache);
			WriteUniqueItemsCache(model.DrawingCache.OutlineInfoCache);
			WriteUniqueItemsCache(model.DrawingCache.Scene3DPropertiesInfoCache);
			WriteUniqueItemsCache(model.DrawingCache.Scene3DRotationInfoCache);
			WriteUniqueItemsCache(model.DrawingCache.DrawingTextCharacterInfoCache);
			WriteUniqueItemsCache(model.DrawingCache.DrawingTextParagraphInfoCache);
			WriteUniqueItemsCache(model.DrawingCache.DrawingTextSpacingInfoCache);
			WriteUniqueItemsCache(model.DrawingCache.DrawingTextBodyInfoCache);
			WriteUniqueItemsCache(model.DrawingCache.ShapeStyleInfoCache);
			WriteUniqueItemsCache(model.DrawingCache.CommonDrawingLocksInfoCache);
			WriteUniqueItemsCache(model.DrawingCache.ShapePropertiesInfoCache);
		}
		/// <summary>
		/// The FillType byte is written here, before dispatch. That is why the IDrawingFillVisitor
		/// methods below write no tag of their own. Visit then routes to the overload for the
		/// fill's concrete type.
		/// </summary>
		void WriteDrawingFill(IDrawingFill fill) {
			writer.Write((byte)fill.FillType);
			fill.Visit(this);
		}
		/// <summary>
		/// The fill and tile settings are written as integer indexes, not as expanded values. The
		/// blip, with its image and effects, follows the two rectangles.
		/// </summary>
		void WriteBlipFill(DrawingBlipFill blipFill) {
			WritePersistentId(blipFill);
			writer.Write(blipFill.FillInfoIndex);
			writer.Write(blipFill.TileInfoIndex);
			WriteRectangleOffset(blipFill.SourceRectangle);
			WriteRectangleOffset(blipFill.FillRectangle);
			WriteBlip(blipFill.Blip);
		}
		/// <summary>
		/// Always writes four values in the order bottom, left, right, top. Both blip and gradient
		/// fills reuse this layout.
		/// </summary>
		void WriteRectangleOffset(RectangleOffset rectangleOffset) {
			writer.Write(rectangleOffset.BottomOffset);
			writer.Write(rectangleOffset.LeftOffset);
			writer.Write(rectangleOffset.RightOffset);
			writer.Write(rectangleOffset.TopOffset);
		}
		/// <summary>
		/// The persistent id of the image is written separately from the image data itself. The
		/// blip's effect collection is written last and can nest further effects.
		/// </summary>
		void WriteBlip(DrawingBlip blip) {
			WritePersistentId(blip);
			writer.Write(blip.Embedded);
			writer.Write((byte)blip.CompressionState);
			WriteUnicodeString(blip.Link);
			WritePersistentId(blip.Image);
			WriteNullableOfficeImage(blip.Image);
			WriteDrawingEffects(blip.Effects);
		}
		/// <summary>
		/// Writes the collection's own persistent id, then its count, then each effect in
		/// enumeration order. An empty collection writes only the id and 0.
		/// </summary>
		void WriteDrawingEffects(DrawingEffectCollection collection) {
			WritePersistentId(collection);
			writer.Write(collection.Count);
			foreach(IDrawingEffect item in collection)
				WriteDrawingEffect(item);
		}
		/// <summary>
		/// Each effect gets a persistent id before its visitor writes a type tag and payload. The
		/// result is id, tag, fields.
		/// </summary>
		void WriteDrawingEffect(IDrawingEffect item) {
			WritePersistentId(item);
			item.Visit(this);
		}
		/// <summary>
		/// Used both for the tag-19 container effect and for the containers embedded in blend,
		/// alpha-modulate and effect-style data. The nested WriteDrawingEffects call makes
		/// container effects recursive to any depth.
		/// </summary>
		void WriteContainerEffect(ContainerEffect effect) {
			WritePersistentId(effect);
			writer.Write(effect.HasEffectsList);
			writer.Write(effect.ApplyEffectList);
			writer.Write((byte)effect.Type);
			WriteUnicodeString(effect.Name);
			WriteDrawingEffects(effect.Effects);
		}
		void WriteScalingFactorInfo(ScalingFactorInfo info) {
			writer.Write(info.Horizontal);
			writer.Write(info.Vertical);
		}
		void WriteSkewAnglesInfo(SkewAnglesInfo info) {
			writer.Write(info.Horizontal);
			writer.Write(info.Vertical);
		}
		void WriteReflectionOpacityInfo(ReflectionOpacityInfo info) {
			writer.Write(info.StartOpacity);
			writer.Write(info.StartPosition);
			writer.Write(info.EndOpacity);
			writer.Write(info.EndPosition);
			writer.Write(info.FadeDirection);
		}
		void WriteOffsetShadowInfo(OffsetShadowInfo info) {
			writer.Write(info.Distance);
			writer.Write(info.Direction);
		}
		/// <summary>
		/// Combines offset, scaling and skew sub-records with alignment, blur and rotation flags.
		/// Reflection effects reuse this sequence as well as outer shadows.
		/// </summary>
		void WriteOuterShadowEffectInfo(OuterShadowEffectInfo info) {
			WriteOffsetShadowInfo(info.OffsetShadow);
			WriteScalingFactorInfo(info.ScalingFactor);
			WriteSkewAnglesInfo(info.SkewAngles);
			writer.Write((byte)info.ShadowAlignment);
			writer.Write(info.BlurRadius);
			writer.Write(info.RotateWithShape);
		}
		/// <summary>
		/// A color is written as its persistent id, its Index value and its transform chain. This
		/// makes every colored effect or fill carry a variable-length transform list.
		/// </summary>
		void WriteDrawingColor(DrawingColor color) {
			WritePersistentId(color);
			writer.Write(color.Index);
			WriteColorTransforms(color.Transforms);
		}
		/// <summary>
		/// Has the same shape as the effect collection: id, count, then each transform, each
		/// prefixed by its own persistent id through WriteColorTransform.
		/// </summary>
		void WriteColorTransforms(ColorTransformCollection collection) {
			WritePersistentId(collection);
			writer.Write(collection.Count);
			foreach(ColorTransformBase item in collection)
				WriteColorTransform(item);
		}
		void WriteColorTransform(ColorTransformBase item) {
			WritePersistentId(item);
			item.Visit(this);
		}
		/// <summary>
		/// Writes stops by index in collection order. Each stop is written as id, color (with
		/// transforms) and then position, so stop order is kept.
		/// </summary>
		void WriteGradientStops(GradientStopCollection collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				DrawingGradientStop item = collection[i];
				WriteDrawingGradientStop(item);
			}
		}
		void WriteDrawingGradientStop(DrawingGradientStop item) {
			WritePersistentId(item);
			WriteDrawingColor(item.Color);
			writer.Write(item.Position);
		}
#endregion
#region IDrawingEffectVisitor Members

		/// <summary>
		/// Effect type tags run from 0 to 29, one per visitor method. The tag is always the first
		/// byte after the effect's persistent id, and a reader dispatches on it. The first three
		/// tags carry no payload.
		/// </summary>
		void IDrawingEffectVisitor.AlphaCeilingEffectVisit() {
			writer.Write((byte)0);
		}

		void IDrawingEffectVisitor.AlphaFloorEffectVisit() {
			writer.Write((byte)1);
		}

		void IDrawingEffectVisitor.GrayScaleEffectVisit() {
			writer.Write((byte)2);
		}

		/// <summary>
		/// The coordinate shift is written inline as two values rather than through a helper. It
		/// follows the scaling and skew records.
		/// </summary>
		void IDrawingEffectVisitor.Visit(TransformEffect drawingEffect) {
			writer.Write((byte)3);
			WriteScalingFactorInfo(drawingEffect.ScalingFactor);
			WriteSkewAnglesInfo(drawingEffect.SkewAngles);
			writer.Write(drawingEffect.CoordinateShift.Horizontal);
			writer.Write(drawingEffect.CoordinateShift.Vertical);
		}

		void IDrawingEffectVisitor.Visit(TintEffect drawingEffect) {
			writer.Write((byte)4);
			writer.Write(drawingEffect.Hue);
			writer.Write(drawingEffect.Amount);
		}

		void IDrawingEffectVisitor.Visit(SolidColorReplacementEffect drawingEffect) {
			writer.Write((byte)5);
			WriteDrawingColor(drawingEffect.Color);
		}

		void IDrawingEffectVisitor.Visit(SoftEdgeEffect drawingEffect) {
			writer.Write((byte)6);
			writer.Write(drawingEffect.Radius);
		}

		void IDrawingEffectVisitor.Visit(RelativeOffsetEffect drawingEffect) {
			writer.Write((byte)7);
			writer.Write(drawingEffect.OffsetX);
			writer.Write(drawingEffect.OffsetY);
		}

		void IDrawingEffectVisitor.Visit(ReflectionEffect drawingEffect) {
			writer.Write((byte)8);
			WriteReflectionOpacityInfo(drawingEffect.ReflectionOpacity);
			WriteOuterShadowEffectInfo(drawingEffect.OuterShadowEffectInfo);
		}

		void IDrawingEffectVisitor.Visit(PresetShadowEffect drawingEffect) {
			writer.Write((byte)9);
			WriteDrawingColor(drawingEffect.Color);
			writer.Write((byte)drawingEffect.Type);
			WriteOffsetShadowInfo(drawingEffect.OffsetShadow);
		}

		void IDrawingEffectVisitor.Visit(OuterShadowEffect drawingEffect) {
			writer.Write((byte)10);
			WriteDrawingColor(drawingEffect.Color);
			WriteOuterShadowEffectInfo(drawingEffect.Info);
		}

		void IDrawingEffectVisitor.Visit(LuminanceEffect drawingEffect) {
			writer.Write((byte)11);
			writer.Write(drawingEffect.Bright);
			writer.Write(drawingEffect.Contrast);
		}

		void IDrawingEffectVisitor.Visit(InnerShadowEffect drawingEffect) {
			writer.Write((byte)12);
			WriteDrawingColor(drawingEffect.Color);
			WriteOffsetShadowInfo(drawingEffect.OffsetShadow);
			writer.Write(drawingEffect.BlurRadius);
		}

		void IDrawingEffectVisitor.Visit(HSLEffect drawingEffect) {
			writer.Write((byte)13);
			writer.Write(drawingEffect.Hue);
			writer.Write(drawingEffect.Saturation);
			writer.Write(drawingEffect.Luminance);
		}

		void IDrawingEffectVisitor.Visit(GlowEffect drawingEffect) {
			writer.Write((byte)14);
			WriteDrawingColor(drawingEffect.Color);
			writer.Write(drawingEffect.Radius);
		}

		/// <summary>
		/// Writing a fill inside an effect can recurse back into effects. For example, a blip fill
		/// writes a blip, whose effect collection may contain another fill overlay.
		/// </summary>
		void IDrawingEffectVisitor.Visit(FillOverlayEffect drawingEffect) {
			writer.Write((byte)15);
			WriteDrawingFill(drawingEffect.Fill);
			writer.Write((byte)drawingEffect.BlendMode);
		}

		void IDrawingEffectVisitor.Visit(FillEffect drawingEffect) {
			writer.Write((byte)16);
			WriteDrawingFill(drawingEffect.Fill);
		}

		void IDrawingEffectVisitor.Visit(Effect drawingEffect) {
			writer.Write((byte)17);
			WriteUnicodeString(drawingEffect.Reference);
		}

		void IDrawingEffectVisitor.Visit(DuotoneEffect drawingEffect) {
			writer.Write((byte)18);
			WriteDrawingColor(drawingEffect.FirstColor);
			WriteDrawingColor(drawingEffect.SecondColor);
		}

		/// <summary>
		/// The tag 19 comes first and the container's id and fields follow. This means container
		/// effects have the effect-level id written before the tag and another id from
		/// WriteContainerEffect.
		/// </summary>
		void IDrawingEffectVisitor.Visit(ContainerEffect drawingEffect) {
			writer.Write((byte)19);
			WriteContainerEffect(drawingEffect);
		}

		void IDrawingEffectVisitor.Visit(ColorChangeEffect drawingEffect) {
			writer.Write((byte)20);
			WriteDrawingColor(drawingEffect.ColorFrom);
			WriteDrawingColor(drawingEffect.ColorTo);
			writer.Write(drawingEffect.UseAlpha);
		}

		void IDrawingEffectVisitor.Visit(BlurEffect drawingEffect) {
			writer.Write((byte)21);
			writer.Write(drawingEffect.Radius);
			writer.Write(drawingEffect.Grow);
		}

		/// <summary>
		/// The embedded container is written before the blend mode byte. A reader must parse the
		/// full nested container before it reaches the mode.
		/// </summary>
		void IDrawingEffectVisitor.Visit(BlendEffect drawingEffect) {
			writer.Write((byte)22);
			WriteContainerEffect(drawingEffect.Container);
			writer.Write((byte)drawingEffect.BlendMode);
		}

		void IDrawingEffectVisitor.Visit(BiLevelEffect drawingEffect) {
			writer.Write((byte)23);
			writer.Write(drawingEffect.Thresh);
		}

		void IDrawingEffectVisitor.Visit(AlphaReplaceEffect drawingEffect) {
			writer.Write((byte)24);
			writer.Write(drawingEffect.Alpha);
		}

		void IDrawingEffectVisitor.Visit(AlphaOutsetEffect drawingEffect) {
			writer.Write((byte)25);
			writer.Write(drawingEffect.Radius);
		}

		void IDrawingEffectVisitor.Visit(AlphaModulateFixedEffect drawingEffect) {
			writer.Write((byte)26);
			writer.Write(drawingEffect.Amount);
		}

		void IDrawingEffectVisitor.Visit(AlphaModulateEffect drawingEffect) {
			writer.Write((byte)27);
			WriteContainerEffect(drawingEffect.Container);
		}

		void IDrawingEffectVisitor.Visit(AlphaInverseEffect drawingEffect) {
			writer.Write((byte)28);
			WriteDrawingColor(drawingEffect.Color);
		}

		void IDrawingEffectVisitor.Visit(AlphaBiLevelEffect drawingEffect) {
			writer.Write((byte)29);
			writer.Write(drawingEffect.Thresh);
		}

#endregion
#region IColorTransformVisitor Members
		/// <summary>
		/// Color transform tags are numbered independently of effect tags and also start at 0. A
		/// tag byte is only meaningful in the context where it was written. The gamma,
		/// inverse-gamma, grayscale, inverse and complement transforms write a tag only. All others
		/// follow the tag with their Value.
		/// </summary>
		void IColorTransformVisitor.Visit(InverseGammaColorTransform transform) {
			writer.Write((byte)27);
		}
		void IColorTransformVisitor.Visit(GammaColorTransform transform) {
			writer.Write((byte)26);
		}
		void IColorTransformVisitor.Visit(BlueModulationColorTransform transform) {
			writer.Write((byte)25);
			writer.Write(transform.Value);
		}
		void IColorTransformVisitor.Visit(BlueOffsetColorTransform transform) {
			writer.Write((byte)24);
			writer.Write(transform.Value);
		}
		void IColorTransformVisitor.Visit(BlueColorTransform transform) {
			writer.Write((byte)23);
			writer.Write(transform.Value);
		}
		void IColorTransformVisitor.Visit(GreenModulationColorTransform transform) {
			writer.Write((byte)22);
			writer.Write(transform.Value);
		}
		void IColorTransformVisitor.Visit(GreenOffsetColorTransform transform) {
			writer.Write((byte)21);
			writer.Write(transform.Value);
		}
		void IColorTransformVisitor.Visit(GreenColorTransform transform) {
			writer.Write((byte)20);
			writer.Write(transform.Value);
		}
		void IColorTransformVisitor.Visit(RedModulationColorTransform transform) {
			writer.Write((byte)19);
			writer.Write(transform.Value);
		}
		void IColorTransformVisitor.Visit(RedOffsetColorTransform transform) {
			writer.Write((byte)18);
			writer.Write(transform.Value);
		}
		void IColorTransformVisitor.Visit(RedColorTransform transform) {
			writer.Write((byte)17);
			writer.Write(transform.Value);
		}
		void IColorTransformVisitor.Visit(SaturationModulationColorTransform transform) {
			writer.Write((byte)16);
			writer.Write(transform.Value);
		}
		void IColorTransformVisitor.Visit(SaturationOffsetColorTransform transform) {
			writer.Write((byte)15);
			writer.Write(transform.Value);
		}
		void IColorTransformVisitor.Visit(SaturationColorTransform transform) {
			writer.Write((byte)14);
			writer.Write(transform.Value);
		}
		void IColorTransformVisitor.Visit(LuminanceModulationColorTransform transform) {
			writer.Write((byte)13);
			writer.Write(transform.Value);
		}
		void IColorTransformVisitor.Visit(LuminanceOffsetColorTransform transform) {
			writer.Write((byte)12);
			writer.Write(transform.Value);
		}
		void IColorTransformVisitor.Visit(LuminanceColorTransform transform) {
			writer.Write((byte)11);
			writer.Write(transform.Value);
		}
		void IColorTransformVisitor.Visit(HueModulationColorTransform transform) {
			writer.Write((byte)10);
			writer.Write(transform.Value);
		}
		void IColorTransformVisitor.Visit(HueOffsetColorTransform transform) {
			writer.Write((byte)9);
			writer.Write(transform.Value);
		}
		void IColorTransformVisitor.Visit(HueColorTransform transform) {
			writer.Write((byte)8);
			writer.Write(transform.Value);
		}
		void IColorTransformVisitor.Visit(AlphaModulationColorTransform transform) {
			writer.Write((byte)7);
			writer.Write(transform.Value);
		}
		void IColorTransformVisitor.Visit(AlphaOffsetColorTransform transform) {
			writer.Write((byte)6);
			writer.Write(transform.Value);
		}
		void IColorTransformVisitor.Visit(AlphaColorTransform transform) {
			writer.Write((byte)5);
			writer.Write(transform.Value);
		}
		void IColorTransformVisitor.Visit(GrayscaleColorTransform transform) {
			writer.Write((byte)4);
		}
		void IColorTransformVisitor.Visit(InverseColorTransform transform) {
			writer.Write((byte)3);
		}
		void IColorTransformVisitor.Visit(ComplementColorTransform transform) {
			writer.Write((byte)2);
		}
		void IColorTransformVisitor.Visit(ShadeColorTransform transform) {
			writer.Write((byte)1);
			writer.Write(transform.Value);
		}
		/// <summary>
		/// Tint is tag 0 and shade is tag 1. Each writes its Value after the tag, like the channel
		/// transforms above.
		/// </summary>
		void IColorTransformVisitor.Visit(TintColorTransform transform) {
			writer.Write((byte)0);
			writer.Write(transform.Value);
		}

#endregion
#region IDrawingFillVisitor Members

		/// <summary>
		/// No tag is written here because WriteDrawingFill has already written FillType. This
		/// delegates to WriteBlipFill.
		/// </summary>
		void IDrawingFillVisitor.Visit(DrawingBlipFill fill) {
			WriteBlipFill(fill);
		}

		/// <summary>
		/// The flip and gradient type are narrowed to bytes. The two rectangles come before the
		/// stop list, which is variable length and so comes last.
		/// </summary>
		void IDrawingFillVisitor.Visit(DrawingGradientFill fill) {
			WritePersistentId(fill);
			writer.Write((byte)fill.GradientType);
			writer.Write((byte)fill.Flip);
			writer.Write(fill.RotateWithShape);
			writer.Write(fill.Scaled);
			writer.Write(fill.Angle);
			WriteRectangleOffset(fill.FillRect);
			WriteRectangleOffset(fill.TileRect);
			WriteGradientStops(fill.GradientStops);
		}

		void IDrawingFillVisitor.Visit(DrawingPatternFill fill) {
			WritePersistentId(fill);
			writer.Write((byte)fill.PatternType);
			WriteDrawingColor(fill.ForegroundColor);
			WriteDrawingColor(fill.BackgroundColor);
		}

		void IDrawingFillVisitor.Visit(DrawingSolidFill fill) {
			WritePersistentId(fill);
			WriteDrawingColor(fill.Color);
		}

		/// <summary>
		/// The base fill carries no fields beyond its persistent id. The FillType byte written
		/// earlier is what distinguishes it.
		/// </summary>
		void IDrawingFillVisitor.Visit(DrawingFill fill) {
			WritePersistentId(fill);
		}

#endregion
		#region Shape Properties

		/// <summary>
		/// Writes outline, fill, effect style, transform, custom geometry and preset adjustments in
		/// that order. Each is delegated to its own writer, so each brings its own nested layout.
		/// </summary>
		void WriteShapeProperties(ShapeProperties properties) {
			WritePersistentId(properties);
			writer.Write(properties.Index);
			WriteOutline(properties.Outline);
			WriteDrawingFill(properties.Fill);
			WriteDrawingEffectStyle(properties.EffectStyle);
			WriteTransform2D(properties.Transform2D);
			WriteShapeCustomGeometry(properties.CustomGeometry);
			WriteShapeGuideList(properties.PresetAdjustList);
		}
		/// <summary>
		/// The base shape properties come first and the ShapeType byte is appended after them. A
		/// reader must finish the full base record before reading the type.
		/// </summary>
		void WriteConnectionShapeProperties(ConnectionShapeProperties properties) {
			WriteShapeProperties(properties);
			writer.Write((byte)properties.ShapeType);
		}
		/// <summary>
		/// Group properties write no outline, custom geometry or adjust list. Their record instead
		/// carries two transforms, the group's own and then the child transform.
		/// </summary>
		void WriteGroupShapeProperties(GroupShapeProperties properties) {
			WritePersistentId(properties);
			writer.Write(properties.Index);
			WriteDrawingFill(properties.Fill);
			WriteDrawingEffectStyle(properties.EffectStyle);
			WriteTransform2D(properties.Transform2D);
			WriteTransform2D(properties.ChildTransform2D);
		}

#endregion
#region Outline

		/// <summary>
		/// An outline is written as id, Index and fill only. Nothing else of the outline is written
		/// here.
		/// </summary>
		void WriteOutline(Outline outline) {
			WritePersistentId(outline);
			writer.Write(outline.Index);
			WriteDrawingFill(outline.Fill);
		}

#endregion
#region DrawingEffectStyle

		/// <summary>
		/// No persistent id is written for the style itself. Its three parts are written back to
		/// back, starting with the container effect.
		/// </summary>
		void WriteDrawingEffectStyle(DrawingEffectStyle style) {
			WriteContainerEffect(style.ContainerEffect);
			WriteScene3DProperties(style.Scene3DProperties);
			WriteShape3DProperties(style.Shape3DProperties);
		}

#endregion
		/// <summary>
		/// The three values after the id are written as plain integer indexes. The backdrop plane
		/// follows as three vectors in the order anchor, normal, up.
		/// </summary>
		void WriteScene3DProperties(Scene3DProperties properties) {
			WritePersistentId(properties);
			writer.Write(properties.InfoIndex);
			writer.Write(properties.CameraRotationInfoIndex);
			writer.Write(properties.LightRigRotationInfoIndex);
			WriteScene3DVector(properties.BackdropPlane.AnchorPoint);
			WriteScene3DVector(properties.BackdropPlane.NormalVector);
			WriteScene3DVector(properties.BackdropPlane.UpVector);
		}
	}

	#endregion
}
