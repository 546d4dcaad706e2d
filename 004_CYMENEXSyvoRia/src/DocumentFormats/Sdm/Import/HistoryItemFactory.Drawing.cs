/*
 * Rebuilds drawing-related undo history items from a serialized stream during import. Each Produce
 * method receives a document part id and a target object id. It reads that item's payload fields
 * from the shared reader in a fixed order, usually the old value and then the new one. It then
 * resolves the target and any referenced objects through reader.GetObject and passes everything to
 * the matching history item constructor. All methods pull from the same reader in sequence, so the
 * order and types of the reads must match how the record was written, or every later field is
 * misread. Most lookups use as-casts, so an id that resolves to an object of another type gives
 * null rather than an exception.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.DrawingML;
using CYMENEX.Office.History;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.Utils;
using System;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
    internal partial class HistoryItemFactory {
        /// <summary>
        /// Reads two byte-sized values, old then new, and casts each to CompressionState. The cast
        /// does not check that the byte names a defined member, so unknown codes pass through
        /// unchanged.
        /// </summary>
        HistoryItem ProduceDrawingBlipCompressionStateHistoryItem(int documentPartId, int targetObjectId) {
            CompressionState oldValue = (CompressionState)reader.ReadByte();
            CompressionState newValue = (CompressionState)reader.ReadByte();
            return new DrawingBlipCompressionStateHistoryItem(reader.GetObject(targetObjectId) as DrawingBlip, oldValue, newValue);
        }
        /// <summary>
        /// The old and new images are stored as object ids, not as image data. Each Int32 is
        /// resolved through reader.GetObject, so an id that does not map to an OfficeImage gives
        /// null for that side.
        /// </summary>
        HistoryItem ProduceDrawingBlipImageChangeHistoryItem(int documentPartId, int targetObjectId) {
            OfficeImage oldValue = reader.GetObject(reader.ReadInt32()) as OfficeImage;
            OfficeImage newValue = reader.GetObject(reader.ReadInt32()) as OfficeImage;
            return new DrawingBlipImageChangeHistoryItem(reader.GetObject(targetObjectId) as DrawingBlip, oldValue, newValue);
        }
        /// <summary>
        /// Source-rectangle and fill-rectangle records share one layout: two RectangleOffset values
        /// from reader.ReadRectangleOffset, old before new. They differ only in which history item
        /// is built.
        /// </summary>
        HistoryItem ProduceSourceRectangleHistoryItem(int documentPartId, int targetObjectId) {
            RectangleOffset oldValue = reader.ReadRectangleOffset();
            RectangleOffset newValue = reader.ReadRectangleOffset();
            return new SourceRectangleHistoryItem(reader.GetObject(targetObjectId) as DrawingBlipFill, oldValue, newValue);
        }
        HistoryItem ProduceFillRectangleHistoryItem(int documentPartId, int targetObjectId) {
            RectangleOffset oldValue = reader.ReadRectangleOffset();
            RectangleOffset newValue = reader.ReadRectangleOffset();
            return new FillRectangleHistoryItem(reader.GetObject(targetObjectId) as DrawingBlipFill, oldValue, newValue);
        }
        /// <summary>
        /// Reads nothing from the stream; the item is built from the DrawingBlipFill target alone.
        /// The tile-info variant below works the same way.
        /// </summary>
        HistoryItem ProduceDrawingBlipFillInfoIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
            return new DrawingBlipFillInfoIndexChangeHistoryItem(reader.GetObject(targetObjectId) as DrawingBlipFill);
        }
        HistoryItem ProduceDrawingBlipTileInfoIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
            return new DrawingBlipTileInfoIndexChangeHistoryItem(reader.GetObject(targetObjectId) as DrawingBlipFill);
        }
        /// <summary>
        /// The pattern type is stored as a 16-bit value, unlike the byte-sized enums elsewhere
        /// here. It must be read with ReadInt16 to keep the following fields aligned.
        /// </summary>
        HistoryItem ProducePatternTypePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
            DrawingPatternType oldValue = (DrawingPatternType)reader.ReadInt16();
            DrawingPatternType newValue = (DrawingPatternType)reader.ReadInt16();
            // The part handed to this item is model.MainPart, taken from the factory's model. It
            // is not looked up from the stream.
            return new PatternTypePropertyChangedHistoryItem(model.MainPart, reader.GetObject(targetObjectId) as DrawingPatternFill, oldValue, newValue);
        }
        /// <summary>
        /// Stop positions are plain Int32 values, read old then new with no conversion.
        /// </summary>
        HistoryItem ProduceGradientStopPositionPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
            int oldValue = reader.ReadInt32();
            int newValue = reader.ReadInt32();
            return new GradientStopPositionPropertyChangedHistoryItem(model.MainPart, reader.GetObject(targetObjectId) as DrawingGradientStop, oldValue, newValue);
        }
        /// <summary>
        /// Tile and fill rectangles of a gradient use the same two-RectangleOffset layout as the
        /// blip fill rectangles above. Here the target is a DrawingGradientFill.
        /// </summary>
        HistoryItem ProduceGradientTileRectPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
            RectangleOffset oldValue = reader.ReadRectangleOffset();
            RectangleOffset newValue = reader.ReadRectangleOffset();
            return new GradientTileRectPropertyChangedHistoryItem(model.MainPart, reader.GetObject(targetObjectId) as DrawingGradientFill, oldValue, newValue);
        }
        HistoryItem ProduceGradientFillRectPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
            RectangleOffset oldValue = reader.ReadRectangleOffset();
            RectangleOffset newValue = reader.ReadRectangleOffset();
            return new GradientFillRectPropertyChangedHistoryItem(model.MainPart, reader.GetObject(targetObjectId) as DrawingGradientFill, oldValue, newValue);
        }
        /// <summary>
        /// Both fills are object ids resolved as IDrawingFill. The target is any IFillOwner, so one
        /// record shape serves every object that owns a fill.
        /// </summary>
        HistoryItem ProduceDrawingFillPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
            IDrawingFill oldValue = reader.GetObject(reader.ReadInt32()) as IDrawingFill;
            IDrawingFill newValue = reader.GetObject(reader.ReadInt32()) as IDrawingFill;
            return new DrawingFillPropertyChangedHistoryItem(model.MainPart, reader.GetObject(targetObjectId) as IFillOwner, oldValue, newValue);
        }
        /// <summary>
        /// The layout is an Int32 coordinate selector followed by old and new Int64 values. The
        /// selector is passed through unchanged for the history item to interpret.
        /// </summary>
        HistoryItem ProduceScene3DVectorCoordinateChangeHistoryItem(int documentPartId, int targetObjectId) {
            int coordinate = reader.ReadInt32();
            long oldValue = reader.ReadInt64();
            long newValue = reader.ReadInt64();
            return new Scene3DVectorCoordinateChangeHistoryItem(reader.GetObject(targetObjectId) as Scene3DVector, coordinate, oldValue, newValue);
        }
        /// <summary>
        /// Like the other InfoIndexChange producers, this and the two camera and light-rig variants
        /// below read no payload. They take only the Scene3DProperties target.
        /// </summary>
        HistoryItem ProduceScene3DPropertiesInfoIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
            return new Scene3DPropertiesInfoIndexChangeHistoryItem(reader.GetObject(targetObjectId) as Scene3DProperties);
        }
        HistoryItem ProduceScene3DCameraRotationInfoIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
            return new Scene3DCameraRotationInfoIndexChangeHistoryItem(reader.GetObject(targetObjectId) as Scene3DProperties);
        }
        HistoryItem ProduceScene3DLightRigRotationInfoIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
            return new Scene3DLightRigRotationInfoIndexChangeHistoryItem(reader.GetObject(targetObjectId) as Scene3DProperties);
        }
        /// <summary>
        /// Effect names are read as two strings, old then new.
        /// </summary>
        HistoryItem ProduceDrawingContainerEffectNameChangedHistoryItem(int documentPartId, int targetObjectId) {
            string oldValue = reader.ReadString();
            string newValue = reader.ReadString();
            return new DrawingContainerEffectNameChangedHistoryItem(model.MainPart, reader.GetObject(targetObjectId) as ContainerEffect, oldValue, newValue);
        }
        /// <summary>
        /// The container type occupies one byte per value; the cast to DrawingEffectContainerType
        /// does not check the byte against defined members.
        /// </summary>
        HistoryItem ProduceDrawingContainerEffectTypeChangedHistoryItem(int documentPartId, int targetObjectId) {
            DrawingEffectContainerType oldValue = (DrawingEffectContainerType)reader.ReadByte();
            DrawingEffectContainerType newValue = (DrawingEffectContainerType)reader.ReadByte();
            return new DrawingContainerEffectTypeChangedHistoryItem(model.MainPart, reader.GetObject(targetObjectId) as ContainerEffect, oldValue, newValue);
        }
        /// <summary>
        /// Two booleans, old then new, record whether the container effect has an effects list.
        /// </summary>
        HistoryItem ProduceDrawingContainerEffectHasEffectsListChangedHistoryItem(int documentPartId, int targetObjectId) {
            bool oldValue = reader.ReadBoolean();
            bool newValue = reader.ReadBoolean();
            return new DrawingContainerEffectHasEffectsListChangedHistoryItem(model.MainPart, reader.GetObject(targetObjectId) as ContainerEffect, oldValue, newValue);
        }
        /// <summary>
        /// Reads a type code and then two strings parsed by AdjustableCoordinate.FromString into X
        /// and Y. Only this one pair is read, and it is passed as the old X and Y.
        /// </summary>
        HistoryItem ProduceModelAdjustableRectHistoryItem(int documentPartId, int targetObjectId) {
            int type = reader.ReadInt32();
            AdjustableCoordinate oldX = AdjustableCoordinate.FromString(reader.ReadString());
            AdjustableCoordinate oldY = AdjustableCoordinate.FromString(reader.ReadString());
            return new ModelAdjustableRectHistoryItem(reader.GetObject(targetObjectId) as ModelAdjustableRect, type, oldX, oldY);
        }
        /// <summary>
        /// Run text is stored as two strings, old before new.
        /// </summary>
        HistoryItem ProduceDrawingTextRunTextPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
            string oldValue = reader.ReadString();
            string newValue = reader.ReadString();
            return new DrawingTextRunTextPropertyChangedHistoryItem(model.MainPart, reader.GetObject(targetObjectId) as DrawingTextRunStringBase, oldValue, newValue);
        }
        /// <summary>
        /// Each Guid is rebuilt from a byte array read by reader.ReadBytes. The Guid(byte[])
        /// constructor throws ArgumentException unless the array holds exactly 16 bytes, and
        /// ArgumentNullException on null.
        /// </summary>
        HistoryItem ProduceDrawingTextFieldIdPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
            Guid oldValue = new Guid(reader.ReadBytes());
            Guid newValue = new Guid(reader.ReadBytes());
            return new DrawingTextFieldIdPropertyChangedHistoryItem(model.MainPart, reader.GetObject(targetObjectId) as DrawingTextField, oldValue, newValue);
        }
        /// <summary>
        /// The field type is kept as text, read old then new.
        /// </summary>
        HistoryItem ProduceDrawingTextFieldTypePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
            string oldValue = reader.ReadString();
            string newValue = reader.ReadString();
            return new DrawingTextFieldTypePropertyChangedHistoryItem(model.MainPart, reader.GetObject(targetObjectId) as DrawingTextField, oldValue, newValue);
        }
        /// <summary>
        /// Font changes carry an Int32 index selecting which font field changed, followed by old
        /// and new strings. The byte variant below uses the same leading index, then two bytes.
        /// </summary>
        HistoryItem ProduceDrawingTextFontStringChangedHistoryItem(int documentPartId, int targetObjectId) {
            int index = reader.ReadInt32();
            string oldValue = reader.ReadString();
            string newValue = reader.ReadString();
            return new DrawingTextFontStringChangedHistoryItem(reader.GetObject(targetObjectId) as DrawingTextFont, index, oldValue, newValue);
        }
        HistoryItem ProduceDrawingTextFontByteChangedHistoryItem(int documentPartId, int targetObjectId) {
            int index = reader.ReadInt32();
            byte oldValue = reader.ReadByte();
            byte newValue = reader.ReadByte();
            return new DrawingTextFontByteChangedHistoryItem(reader.GetObject(targetObjectId) as DrawingTextFont, index, oldValue, newValue);
        }
        /// <summary>
        /// Reads no payload and takes only the paragraph properties target.
        /// </summary>
        HistoryItem ProduceDrawingTextParagraphInfoIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
            return new DrawingTextParagraphInfoIndexChangeHistoryItem(reader.GetObject(targetObjectId) as DrawingTextParagraphProperties);
        }
        /// <summary>
        /// Reads nothing from the stream. The trailing 0 is passed as a fixed constructor argument.
        /// </summary>
        HistoryItem ProduceDrawingTextSpacingInfoIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
            return new DrawingTextSpacingInfoIndexChangeHistoryItem(reader.GetObject(targetObjectId) as DrawingTextParagraphProperties, 0);
        }
        /// <summary>
        /// Only the old bullet type is stored, as one byte, before the two bullet object ids. The
        /// new bullet's type is not part of the record.
        /// </summary>
        HistoryItem ProduceDrawingTextParagraphPropertiesBulletChangedHistoryItem(int documentPartId, int targetObjectId) {
            DrawingBulletType oldType = (DrawingBulletType)reader.ReadByte();
            IDrawingBullet oldBullet = reader.GetObject(reader.ReadInt32()) as IDrawingBullet;
            IDrawingBullet newBullet = reader.GetObject(reader.ReadInt32()) as IDrawingBullet;
            return new DrawingTextParagraphPropertiesBulletChangedHistoryItem(reader.GetObject(targetObjectId) as DrawingTextParagraphProperties, oldType, oldBullet, newBullet);
        }
        /// <summary>
        /// Inset records read an Int32 coordinate selector, then old and new values as
        /// single-precision floats.
        /// </summary>
        HistoryItem ProduceDrawingTextInsetChangeHistoryItem(int documentPartId, int targetObjectId) {
            int coordinate = reader.ReadInt32();
            float oldValue = reader.ReadSingle();
            float newValue = reader.ReadSingle();
            return new DrawingTextInsetChangeHistoryItem(reader.GetObject(targetObjectId) as DrawingTextInset, coordinate, oldValue, newValue);
        }
        /// <summary>
        /// Same leading coordinate selector as the inset change above, followed by two booleans
        /// instead of floats.
        /// </summary>
        HistoryItem ProduceDrawingTextInsetHasValuesChangeHistoryItem(int documentPartId, int targetObjectId) {
            int coordinate = reader.ReadInt32();
            bool oldValue = reader.ReadBoolean();
            bool newValue = reader.ReadBoolean();
            return new DrawingTextInsetHasValuesChangeHistoryItem(reader.GetObject(targetObjectId) as DrawingTextInset, coordinate, oldValue, newValue);
        }
        /// <summary>
        /// The 3D text settings are objects referenced by id. An id that does not resolve to an
        /// IDrawingText3D gives null for that side.
        /// </summary>
        HistoryItem ProduceDrawingTextBodyPropertiesText3DChangedHistoryItem(int documentPartId, int targetObjectId) {
            IDrawingText3D oldValue = reader.GetObject(reader.ReadInt32()) as IDrawingText3D;
            IDrawingText3D newValue = reader.GetObject(reader.ReadInt32()) as IDrawingText3D;
            return new DrawingTextBodyPropertiesText3DChangedHistoryItem(reader.GetObject(targetObjectId) as DrawingTextBodyProperties, oldValue, newValue);
        }
        /// <summary>
        /// Auto-fit settings follow the same id-reference layout, resolved as IDrawingTextAutoFit.
        /// </summary>
        HistoryItem ProduceDrawingTextBodyPropertiesAutoFitChangedHistoryItem(int documentPartId, int targetObjectId) {
            IDrawingTextAutoFit oldValue = reader.GetObject(reader.ReadInt32()) as IDrawingTextAutoFit;
            IDrawingTextAutoFit newValue = reader.GetObject(reader.ReadInt32()) as IDrawingTextAutoFit;
            return new DrawingTextBodyPropertiesAutoFitChangedHistoryItem(reader.GetObject(targetObjectId) as DrawingTextBodyProperties, oldValue, newValue);
        }
        /// <summary>
        /// The underline stroke and the underline fill below are both stored as pairs of object
        /// ids. Each is resolved against the character properties target.
        /// </summary>
        HistoryItem ProduceDrawingStrokeUnderlineChangedHistoryItem(int documentPartId, int targetObjectId) {
            IStrokeUnderline oldValue = reader.GetObject(reader.ReadInt32()) as IStrokeUnderline;
            IStrokeUnderline newValue = reader.GetObject(reader.ReadInt32()) as IStrokeUnderline;
            return new DrawingStrokeUnderlineChangedHistoryItem(reader.GetObject(targetObjectId) as DrawingTextCharacterProperties, oldValue, newValue);
        }
        HistoryItem ProduceDrawingUnderlineFillChangedHistoryItem(int documentPartId, int targetObjectId) {
            IUnderlineFill oldValue = reader.GetObject(reader.ReadInt32()) as IUnderlineFill;
            IUnderlineFill newValue = reader.GetObject(reader.ReadInt32()) as IUnderlineFill;
            return new DrawingUnderlineFillChangedHistoryItem(reader.GetObject(targetObjectId) as DrawingTextCharacterProperties, oldValue, newValue);
        }
        /// <summary>
        /// Reads a flag passed through as byValue, then the old and new culture names. A null or
        /// empty name becomes CultureInfo.InvariantCulture, and any other name goes to
        /// CultureGlobalization.CreateCultureInfo. For example, an empty old name and a non-empty
        /// new name give the invariant culture for the old side and a created culture for the new
        /// side.
        /// </summary>
        HistoryItem ProduceDrawingLanguageChangedHistoryItem(int documentPartId, int targetObjectId) {
            bool byValue = reader.ReadBoolean();
            string str = reader.ReadString();
            System.Globalization.CultureInfo oldCultureInfo = string.IsNullOrEmpty(str) ? System.Globalization.CultureInfo.InvariantCulture : CultureGlobalization.CreateCultureInfo(str);
            // The same local str is reused for the second name. The old culture must be created
            // before this read overwrites it.
            str = reader.ReadString();
            System.Globalization.CultureInfo newCultureInfo = string.IsNullOrEmpty(str) ? System.Globalization.CultureInfo.InvariantCulture : CultureGlobalization.CreateCultureInfo(str);
            return new DrawingLanguageChangedHistoryItem(reader.GetObject(targetObjectId) as DrawingTextCharacterProperties, byValue, oldCultureInfo, newCultureInfo);
        }
        /// <summary>
        /// Bookmark values are plain strings, old then new.
        /// </summary>
        HistoryItem ProduceDrawingTextCharacterPropertiesBookmarkChangedHistoryItem(int documentPartId, int targetObjectId) {
            string oldValue = reader.ReadString();
            string newValue = reader.ReadString();
            return new DrawingTextCharacterPropertiesBookmarkChangedHistoryItem(reader.GetObject(targetObjectId) as DrawingTextCharacterProperties, oldValue, newValue);
        }
        /// <summary>
        /// An Int32 index picks which paragraph option changed; two booleans then hold its old and
        /// new states.
        /// </summary>
        HistoryItem ProduceDrawingTextParagraphOptionsChangedHistoryItem(int documentPartId, int targetObjectId) {
            int index = reader.ReadInt32();
            bool oldValue = reader.ReadBoolean();
            bool newValue = reader.ReadBoolean();
            return new DrawingTextParagraphOptionsChangedHistoryItem(reader.GetObject(targetObjectId) as DrawingTextParagraph, index, oldValue, newValue);
        }
        /// <summary>
        /// The path fill mode is one byte per value, cast to PathFillMode without range checks.
        /// </summary>
        HistoryItem ProduceModelShapePathFillModeHistoryItem(int documentPartId, int targetObjectId) {
            PathFillMode oldValue = (PathFillMode)reader.ReadByte();
            PathFillMode newValue = (PathFillMode)reader.ReadByte();
            return new ModelShapePathFillModeHistoryItem(reader.GetObject(targetObjectId) as ModelShapePath, oldValue, newValue);
        }
        /// <summary>
        /// Guide formulas are stored as text and parsed by ModelShapeGuideFormula.FromString, old
        /// before new.
        /// </summary>
        HistoryItem ProduceModelShapeGuideFormulaHistoryItem(int documentPartId, int targetObjectId) {
            ModelShapeGuideFormula oldValue = ModelShapeGuideFormula.FromString(reader.ReadString());
            ModelShapeGuideFormula newValue = ModelShapeGuideFormula.FromString(reader.ReadString());
            return new ModelShapeGuideFormulaHistoryItem(reader.GetObject(targetObjectId) as ModelShapeGuide, oldValue, newValue);
        }
        /// <summary>
        /// The bevel preset targets ShapeBevel3DProperties, while the material preset below targets
        /// Shape3DProperties. Both read two bytes.
        /// </summary>
        HistoryItem ProduceShape3DPropertiesPresetTypeHistoryItem(int documentPartId, int targetObjectId) {
            PresetBevelType oldValue = (PresetBevelType)reader.ReadByte();
            PresetBevelType newValue = (PresetBevelType)reader.ReadByte();
            return new Shape3DPropertiesPresetTypeHistoryItem(reader.GetObject(targetObjectId) as ShapeBevel3DProperties, oldValue, newValue);
        }
        HistoryItem ProduceShape3DPropertiesPresetMaterialTypeHistoryItem(int documentPartId, int targetObjectId) {
            PresetMaterialType oldValue = (PresetMaterialType)reader.ReadByte();
            PresetMaterialType newValue = (PresetMaterialType)reader.ReadByte();
            return new Shape3DPropertiesPresetMaterialTypeHistoryItem(reader.GetObject(targetObjectId) as Shape3DProperties, oldValue, newValue);
        }
        /// <summary>
        /// The worksheet comes from documentPartId through a direct cast, so an object of another
        /// type throws InvalidCastException instead of yielding null. The shape collection is taken
        /// from that worksheet's VmlDrawing, and the added shape is referenced by an Int32 id.
        /// </summary>
        HistoryItem ProduceVmlShapeCollectionAddHistoryItem(int documentPartId, int targetObjectId) {
            var worksheet = (Worksheet)reader.GetObject(documentPartId);
            var vmlShapeCollection = worksheet.VmlDrawing.Shapes;
            var item = reader.GetObject(reader.ReadInt32()) as VmlShape;
            return new VmlShapeCollectionAddHistoryItem(worksheet, vmlShapeCollection, item);
        }
        /// <summary>
        /// Removal stores only the position within the worksheet's VML shape collection, not the
        /// shape itself. The worksheet is resolved with the same direct cast as the add case.
        /// </summary>
        HistoryItem ProduceVmlShapeCollectionRemoveHistoryItem(int documentPartId, int targetObjectId) {
            var worksheet = (Worksheet)reader.GetObject(documentPartId);
            var vmlShapeCollection = worksheet.VmlDrawing.Shapes;
            var index = reader.ReadInt32();
            return new VmlShapeCollectionRemoveHistoryItem(worksheet, vmlShapeCollection, index);

        }
        /// <summary>
        /// Reads no payload; only the DrawingObject target is needed.
        /// </summary>
        HistoryItem ProduceDrawingObjectIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
            return new DrawingObjectIndexChangeHistoryItem(reader.GetObject(targetObjectId) as DrawingObject);
        }
        /// <summary>
        /// Anchor points come from reader.ReadAnchorPoint, old then new. The ending-position record
        /// below has the same layout.
        /// </summary>
        HistoryItem ProduceChangeDrawingObjectStartingPositionHistoryItem(int documentPartId, int targetObjectId) {
            AnchorPoint oldValue = reader.ReadAnchorPoint();
            AnchorPoint newValue = reader.ReadAnchorPoint();
            return new ChangeDrawingObjectStartingPositionHistoryItem(reader.GetObject(targetObjectId) as AnchorData, oldValue, newValue);
        }
        HistoryItem ProduceChangeDrawingObjectEndingPositionHistoryItem(int documentPartId, int targetObjectId) {
            AnchorPoint oldValue = reader.ReadAnchorPoint();
            AnchorPoint newValue = reader.ReadAnchorPoint();
            return new ChangeDrawingObjectEndingPositionHistoryItem(reader.GetObject(targetObjectId) as AnchorData, oldValue, newValue);
        }
        /// <summary>
        /// An absolute move stores only the destination, x then y, as floats. No previous position
        /// is read.
        /// </summary>
        HistoryItem ProduceDrawingObjectMoveAbsoluteHistoryItem(int documentPartId, int targetObjectId) {
            float x = reader.ReadSingle();
            float y = reader.ReadSingle();
            return new DrawingObjectMoveAbsoluteHistoryItem(reader.GetObject(targetObjectId) as AnchorData, x, y);
        }
        /// <summary>
        /// Object ids are read as two Int32 values, old then new.
        /// </summary>
        HistoryItem ProduceChangeDrawingObjectIdHistoryItem(int documentPartId, int targetObjectId) {
            int oldValue = reader.ReadInt32();
            int newValue = reader.ReadInt32();
            return new ChangeDrawingObjectIdHistoryItem(reader.GetObject(targetObjectId) as DrawingObject, oldValue, newValue);
        }
        /// <summary>
        /// Names are read as two strings, old then new.
        /// </summary>
        HistoryItem ProduceChangeDrawingObjectNameHistoryItem(int documentPartId, int targetObjectId) {
            string oldValue = reader.ReadString();
            string newValue = reader.ReadString();
            return new ChangeDrawingObjectNameHistoryItem(reader.GetObject(targetObjectId) as DrawingObject, oldValue, newValue);
        }
        /// <summary>
        /// Both picture-insertion items read nothing and take only the worksheet resolved from the
        /// target id.
        /// </summary>
        HistoryItem ProducePictureInsertedHistoryItem(int documentPartId, int targetObjectId) {
            return new PictureInsertedHistoryItem(reader.GetObject(targetObjectId) as Worksheet);
        }
        HistoryItem ProducePictureAtAbsoluteCoordinatesInsertedHistoryItem(int documentPartId, int targetObjectId) {
            return new PictureAtAbsoluteCoordinatesInsertedHistoryItem(reader.GetObject(targetObjectId) as Worksheet);
        }
        /// <summary>
        /// The index is read first. The part, from documentPartId, and the container, from
        /// targetObjectId, are both resolved with as-casts, so either may be null.
        /// </summary>
        HistoryItem ProduceDrawingRemoveAtHistoryItem(int documentPartId, int targetObjectId) {
            int index = reader.ReadInt32();
            return new DrawingRemoveAtHistoryItem(reader.GetObject(documentPartId) as IDocumentModelPart, reader.GetObject(targetObjectId) as IDrawingObjectsContainer, index);
        }
        /// <summary>
        /// Reads the old z-order index before the new one; swapping them would reverse the recorded
        /// move.
        /// </summary>
        HistoryItem ProduceSetZOrderHistoryItem(int documentPartId, int targetObjectId) {
            int oldIndex = reader.ReadInt32();
            int newIndex = reader.ReadInt32();
            return new SetZOrderHistoryItem(reader.GetObject(targetObjectId) as IDrawingObject, oldIndex, newIndex);
        }
        /// <summary>
        /// Reads no payload and acts on the worksheet target alone.
        /// </summary>
        HistoryItem ProduceZOrderNormalizeHistoryItem(int documentPartId, int targetObjectId) {
            return new ZOrderNormalizeHistoryItem(reader.GetObject(targetObjectId) as Worksheet);
        }
        /// <summary>
        /// A column type code and a column index are read as Int32 values in that order. The row
        /// variant below mirrors this with a row type and row index.
        /// </summary>
        HistoryItem ProduceInvalidateAnchorDataByColumnHistoryItem(int documentPartId, int targetObjectId) {
            int columnType = reader.ReadInt32();
            int columnIndex = reader.ReadInt32();
            return new InvalidateAnchorDataByColumnHistoryItem(reader.GetObject(targetObjectId) as Worksheet, columnType, columnIndex);
        }
        HistoryItem ProduceInvalidateAnchorDataByRowHistoryItem(int documentPartId, int targetObjectId) {
            int rowType = reader.ReadInt32();
            int rowIndex = reader.ReadInt32();
            return new InvalidateAnchorDataByRowHistoryItem(reader.GetObject(targetObjectId) as Worksheet, rowType, rowIndex);
        }
        /// <summary>
        /// The width, height and X/Y coordinate setters each read one float carrying only the new
        /// value. No old value is part of these records.
        /// </summary>
        HistoryItem ProduceSetAnchorDataWidthHistoryItem(int documentPartId, int targetObjectId) {
            float newWidth = reader.ReadSingle();
            return new SetAnchorDataWidthHistoryItem(reader.GetObject(targetObjectId) as AnchorData, newWidth);
        }
        HistoryItem ProduceSetAnchorDataHeightHistoryItem(int documentPartId, int targetObjectId) {
            float newWidth = reader.ReadSingle();
            return new SetAnchorDataHeightHistoryItem(reader.GetObject(targetObjectId) as AnchorData, newWidth);
        }
        HistoryItem ProduceSetAnchorDataCoordinateXHistoryItem(int documentPartId, int targetObjectId) {
            float coordinate = reader.ReadSingle();
            return new SetAnchorDataCoordinateXHistoryItem(reader.GetObject(targetObjectId) as AnchorData, coordinate);
        }
        HistoryItem ProduceSetAnchorDataCoordinateYHistoryItem(int documentPartId, int targetObjectId) {
            float coordinate = reader.ReadSingle();
            return new SetAnchorDataCoordinateYHistoryItem(reader.GetObject(targetObjectId) as AnchorData, coordinate);
        }
        /// <summary>
        /// One byte is cast to AnchorType without checking that it names a defined member.
        /// </summary>
        HistoryItem ProduceSetAnchorDataAnchorTypeHistoryItem(int documentPartId, int targetObjectId) {
            AnchorType newValue = (AnchorType)reader.ReadByte();
            return new SetAnchorDataAnchorTypeHistoryItem(reader.GetObject(targetObjectId) as AnchorData, newValue);
        }
        /// <summary>
        /// Reads one byte as the same AnchorType enum used for the anchor type above.
        /// </summary>
        HistoryItem ProduceSetAnchorDataResizingBehaviourHistoryItem(int documentPartId, int targetObjectId) {
            AnchorType newValue = (AnchorType)reader.ReadByte();
            return new SetAnchorDataResizingBehaviourHistoryItem(reader.GetObject(targetObjectId) as AnchorData, newValue);
        }
        /// <summary>
        /// One byte selects the AnchorInvalidateType handed to the item; no other payload follows.
        /// </summary>
        HistoryItem ProduceInvalidateAnchorDataPropertiesHistoryItem(int documentPartId, int targetObjectId) {
            AnchorInvalidateType anchorInvalidateType = (AnchorInvalidateType)reader.ReadByte();
            return new InvalidateAnchorDataPropertiesHistoryItem(reader.GetObject(targetObjectId) as AnchorData, anchorInvalidateType);
        }
    }
}
