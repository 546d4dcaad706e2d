/*
 * Rebuilds a workbook model from a binary stream read through the shared reader field, which every
 * method advances strictly in the order the values were written. Small helpers decode primitive
 * shapes: a leading boolean flag for optional values, count-prefixed arrays, tagged colors and
 * variant values, cell ranges, and binary formula expressions. The VML readers fill a sheet's
 * drawing layout, shape types and shapes, and ImportWorkbookGlobals reads workbook properties,
 * bound sheets, sheet definitions, external links and related parts in a fixed sequence. Many
 * objects are passed to RegisterHistoryTarget with an integer id taken from the stream. Reading
 * one field more or fewer in any method shifts every value that follows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using CYMENEX.Export.Xl;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.External;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import;

#nullable disable

public partial class ModelImporter : IHistoryReader
{
    #region Reader
    /// <summary>
    /// Reads a count and then that many items, each created through the parameterless constructor
    /// and left to read its own fields from the shared reader before it is handed to the cache in
    /// stream order.
    /// </summary>
    void ReadUniqueItemsCache<T>(UniqueItemsCache<T> cache) where T : ISupportsBinaryReadWrite, ISupportsSizeOf, ICloneable<T>, new()
    {
        int count = reader.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            T item = new T();
            item.Read(reader);
            cache.AddItem(item);
        }
    }
    /// <summary>
    /// A one-byte tag selects which payload follows: 1 a double, 2 a shared string index resolved
    /// against the model's table, 3 inline text, 4 a boolean, 5 an error code byte. Any other tag
    /// reads nothing more and returns a default-constructed value, so an empty cell value costs a
    /// single byte.
    /// </summary>
    VariantValue ReadVariantValue()
    {
        VariantValue result = new();
        byte valueType = reader.ReadByte();
        if (valueType == 1) // NumericValue
            result.NumericValue = reader.ReadDouble();
        else if (valueType == 2) // SharedStringValue
            result.SetSharedString(model.SharedStringTable, new SharedStringIndex(reader.ReadInt32()));
        else if (valueType == 3)
            result.InlineTextValue = ReadUnicodeString();
        else if (valueType == 4) // BooleanValue
            result.BooleanValue = reader.ReadBoolean();
        else if (valueType == 5) // ErrorValue
            result.ErrorValue = ErrorConverter.ErrorCodeToCellError(reader.ReadByte());
        return result;
    }
    /// <summary>
    /// A one-byte tag picks the encoding: 0 is the empty color with no payload, 1 a 16-bit
    /// known-color id, 2 a color name string, and any other tag a 32-bit ARGB value. For example,
    /// tag 3 followed by an int reads that int as ARGB.
    /// </summary>
    Color ReadColor()
    {
        byte exportValueType = reader.ReadByte();
        if (exportValueType == 0)
            return DXColor.Empty;
        if (exportValueType == 1)
            return Color.FromKnownColor((KnownColor)reader.ReadInt16());
        if (exportValueType == 2)
            return Color.FromName(ReadUnicodeString());
        return Color.FromArgb(reader.ReadInt32());
    }
    /// <summary>
    /// The leading flag is true when the range is absent, which is the reverse of the has-value
    /// flags used by the nullable helpers below. Otherwise two cell positions follow, start before
    /// end.
    /// </summary>
    CellRange ReadCellRange(Worksheet sheet)
    {
        bool hasNoValue = reader.ReadBoolean();
        if (hasNoValue)
            return null;
        CellPosition start = CellPosition.Read(reader);
        CellPosition end = CellPosition.Read(reader);

        return new CellRange(sheet, start, end);
    }
    /// <summary>
    /// The sheet comes from GetTargetWorksheet, and the result is still null when the stream marks
    /// the range as absent.
    /// </summary>
    CellRange ReadCellRangeWithSheet()
    {
        var sheet = GetTargetWorksheet();
        return ReadCellRange(sheet);
    }
    /// <summary>
    /// After the absence flag, a count of 1 yields a single CellRange; any other count, including
    /// 0, yields a CellUnion. Each member range carries its own absence flag.
    /// </summary>
    CellRangeBase ReadCellRangeBase(Worksheet sheet)
    {
        bool hasNoValue = reader.ReadBoolean();
        if (hasNoValue)
            return null;
        int count = reader.ReadInt32();
        if (count == 1)
            return ReadCellRange(sheet);

        // Capacity is capped at 1024 so a large count from the stream does not preallocate a huge
        // list; the list still grows to hold every range actually read.
        List<CellRangeBase> ranges = new List<CellRangeBase>(Math.Min(count, 1024));
        for (int i = 0; i < count; i++)
            ranges.Add((CellRangeBase)ReadCellRange(sheet));       
        return new CellUnion(sheet, ranges);            
    }
    /// <summary>
    /// A zero byte count yields an empty ParsedExpression rather than null; null only comes from
    /// ReadNullableExpressionBinary. The bytes are decoded by the model's RPN context.
    /// </summary>
    ParsedExpression ReadExpressionBinary()
    {
        int count = reader.ReadInt32();
        if (count == 0)
            return new ParsedExpression();
        byte[] bytes = ReadByteBlock(count);
        return model.DataContext.RPNContext.BinaryToExpression(bytes);
    }
    /// <summary>
    /// Blocks up to 81920 bytes are read in one call. Larger blocks are gathered in chunks, so
    /// memory grows only with the data actually present. For example, 200000 bytes arrive as 81920,
    /// 81920 and 36160.
    /// </summary>
    byte[] ReadByteBlock(int count)
    {
        const int chunkSize = 81920;
        if (count <= chunkSize)
            return reader.ReadBytes(count);
        using MemoryStream buffer = new MemoryStream();
        int remaining = count;
        while (remaining > 0)
        {
            byte[] chunk = reader.ReadBytes(Math.Min(remaining, chunkSize));
            // An empty chunk means the stream has ended, so the loop stops and the returned array
            // can be shorter than the requested count.
            if (chunk.Length == 0)
                break;
            buffer.Write(chunk, 0, chunk.Length);
            remaining -= chunk.Length;
        }
        return buffer.ToArray();
    }
    ParsedExpression ReadNullableExpressionBinary()
    {
        bool hasObject = reader.ReadBoolean();
        if (hasObject) 
            return ReadExpressionBinary();
        return null;
    }
    /// <summary>
    /// The history target id comes first in the stream, but it is registered only after the
    /// expression, cached value and formula body are set, so the registered object is complete.
    /// </summary>
    void ReadFormulaData(FormulaData formulaData)
    {
        int formulaTargetId = reader.ReadInt32();
        // The expression is set without notifications, so nothing reacts to the change while the
        // model is still being built.
        formulaData.SetExpressionWithoutNotifications(ReadNullableExpressionBinary());
        formulaData.CachedValue = ReadVariantValue();
        formulaData.SetFormulaBodyTemporarily(ReadUnicodeString());
        RegisterHistoryTarget(formulaTargetId, formulaData);
    }
    /// <summary>
    /// Null and an empty array are different: a false flag gives null, while a true flag followed
    /// by a zero count gives a zero-length array.
    /// </summary>
    byte[] ReadByteArray()
    {
        bool hasObject = reader.ReadBoolean();
        if (hasObject)
        {
            int count = reader.ReadInt32();
            return ReadByteBlock(count);
        }
        return null;
    }
    int[] ReadIntArray()
    {
        bool hasObject = reader.ReadBoolean();
        if (hasObject)
        {
            int count = reader.ReadInt32();
            // Same 1024 capacity cap as in ReadCellRangeBase, so an oversized count does not
            // preallocate memory up front.
            List<int> result = new List<int>(Math.Min(count, 1024));
            for (int i = 0; i < count; i++)
                result.Add(reader.ReadInt32());
            return result.ToArray();
        }
        return null;
    }
    /// <summary>
    /// Each element carries its own presence flag. For example, {5, null} is stored as true, count
    /// 2, true, 5, false.
    /// </summary>
    int?[] ReadIntNullableArray()
    {
        bool hasObject = reader.ReadBoolean();
        if (hasObject)
        {
            int count = reader.ReadInt32();
            List<int?> result = new List<int?>(Math.Min(count, 1024));
            for (int i = 0; i < count; i++)
            {
                bool hasElement = reader.ReadBoolean();
                if (hasElement)
                    result.Add(reader.ReadInt32());
                else
                    result.Add(null);
            }
            return result.ToArray();
        }
        return null;
    }
    /// <summary>
    /// The nullable scalar readers share one layout: a presence flag, then the value only when the
    /// flag is true.
    /// </summary>
    bool? ReadNullableBool()
    {
        bool hasObject = reader.ReadBoolean();
        if (hasObject)
            return reader.ReadBoolean();
        return null;
    }
    float? ReadNullableFloat()
    {
        bool hasObject = reader.ReadBoolean();
        if (hasObject)
            return reader.ReadSingle();
        return null;
    }
    int? ReadNullableInt()
    {
        bool hasObject = reader.ReadBoolean();
        if (hasObject)
            return reader.ReadInt32();
        return null;
    }
    long? ReadNullableLong()
    {
        bool hasObject = reader.ReadBoolean();
        if (hasObject)
            return reader.ReadInt64();
        return null;
    }
    /// <summary>
    /// Returns true when the flag read is false. The flag marks the object as null, so true means
    /// content follows and must be read.
    /// </summary>
    bool ShouldReadContent()
    {
        bool hasObject = reader.ReadBoolean(); // isNull
        return !hasObject;
    }
    #endregion
    #region VML Import
    /// <summary>
    /// A drawing already attached to the sheet is reused and filled in place; a new one is created
    /// only when the sheet has none. The layout, shape types and shapes must be read in this order.
    /// </summary>
    void ReadVmlDrawing(InternalSheetBase sheet)
    {
        var hasVmlDrawing = reader.ReadBoolean();
        if (!hasVmlDrawing)
            return;
        if (sheet.VmlDrawing == null)
            sheet.VmlDrawing = new VmlDrawing(sheet);
        VmlDrawing vmlDrawing = sheet.VmlDrawing;
        ReadVmlShapeLayout(vmlDrawing.ShapeLayout);
        ReadVmlShapeTypes(vmlDrawing.ShapeTypes);
        ReadVmlShapes(vmlDrawing.Shapes, sheet);
    }
    void ReadVmlShapeLayout(VmlShapeLayout layout)
    {
        // The layout and its id map each store their own extension-handling byte, and the id map's
        // data string comes after both bytes.
        layout.ExtensionHandlingBehavior = (VmlExtensionHandlingBehavior)reader.ReadByte();
        layout.Idmap.ExtensionHandlingBehavior = (VmlExtensionHandlingBehavior)reader.ReadByte();
        layout.Idmap.Data = ReadUnicodeString();
    }
    /// <summary>
    /// Clearing first means the stream replaces any existing shape types instead of adding to them.
    /// </summary>
    void ReadVmlShapeTypes(VmlShapeTypeCollection collection)
    {
        collection.Clear();
        int count = reader.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            // Scalar fields are read first, then the optional sub-objects, each behind its own
            // presence flag: fill, stroke, formulas, path, shadow and protections.
            VmlShapeType item = new VmlShapeType(model);
            item.Id = ReadUnicodeString();
            item.Path = ReadUnicodeString();
            item.Spt = reader.ReadSingle();
            ReadVmlCoordUnit(item.CoordOrigin);
            ReadVmlCoordUnit(item.CoordSize);
            item.AdjustValues = ReadIntNullableArray();
            item.BlackAndWhiteMode = (VmlBlackAndWhiteMode)reader.ReadByte();
            item.Filled = ReadNullableBool();
            item.FillColor = ReadColor();
            item.Fill = ReadVmlShapeFillProperties();
            item.Stroked = ReadNullableBool();
            item.StrokeColor = ReadColor();
            item.StrokeWeight = reader.ReadInt32();
            item.Stroke = ReadVmlLineStrokeSettings();
            item.Formulas = ReadVmlSingleFormulas();
            item.ShapePath = ReadVmlShapePath();
            item.ShadowEffect = ReadVmlShadowEffect();
            item.ShapeProtections = ReadVmlShapeProtections();
            collection.Add(item);
        }
    }
    /// <summary>
    /// Each entry stores its key in the inner collection and its drawing type ahead of the shape
    /// body. The key is kept as read, so keys need not be consecutive.
    /// </summary>
    void ReadVmlShapes(VmlShapeCollection collection, InternalSheetBase sheet)
    {
        collection.Clear();
        int count = reader.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            int index = reader.ReadInt32();
            VmlDrawingType drawingType = (VmlDrawingType)reader.ReadByte();
            // The concrete class has to exist before the body is read, because ReadVmlShape reads
            // the extra arc size only for round rectangles.
            var item = CreateVmlShape(drawingType, sheet);
            ReadVmlShape(item);
            collection.InnerCollection.Add(index, item);
        }
        // LastIndex follows all the shapes and is read only after the loop.
        collection.LastIndex = reader.ReadInt32();
    }
    /// <summary>
    /// Drawing types other than Rectangle and RoundRectangle fall back to the base VmlShape.
    /// </summary>
    VmlShape CreateVmlShape(VmlDrawingType drawingType, InternalSheetBase sheet)
    {
        switch (drawingType)
        {
            case VmlDrawingType.Rectangle:
                return new VmlRectangle(sheet);
            case VmlDrawingType.RoundRectangle:
                return new VmlRoundRectangle(sheet);
            default:
                return new VmlShape(sheet);
        }
    }
    void ReadVmlCoordUnit(VmlCoordUnit unit)
    {
        unit.X = reader.ReadInt32();
        unit.Y = reader.ReadInt32();
    }
    /// <summary>
    /// The wrapper creates a new instance behind a presence flag. The Core method fills an existing
    /// instance, which is how ReadVmlShape fills the fill object a shape already owns. The stroke,
    /// path and shadow readers are split the same way.
    /// </summary>
    VmlShapeFillProperties ReadVmlShapeFillProperties()
    {
        bool hasValue = reader.ReadBoolean();
        if (hasValue)
        {
            VmlShapeFillProperties result = new VmlShapeFillProperties(model);
            ReadVmlShapeFillPropertiesCore(result);
            return result;
        }
        return null;
    }
    void ReadVmlShapeFillPropertiesCore(VmlShapeFillProperties properties)
    {
        properties.Filled = ReadNullableBool();
        properties.Type = (VmlFillType)reader.ReadByte();
        properties.Method = (VmlFillMethod)reader.ReadByte();
        properties.Title = ReadUnicodeString();
        properties.Angle = reader.ReadSingle();
        properties.Color = ReadColor();
        properties.Color2 = ReadColor();
        // The intermediate gradient colors are a count-prefixed list, and each color reads itself
        // through OfficeShadeColor.FromStream.
        ReadVmlIntermediateColors(properties.Colors);
        properties.Focus = reader.ReadSingle();
        properties.FocusPosition.Left = reader.ReadSingle();
        properties.FocusPosition.Top = reader.ReadSingle();
        properties.FocusSize.Width = reader.ReadSingle();
        properties.FocusSize.Height = reader.ReadSingle();
        properties.Opacity = reader.ReadSingle();
        properties.Opacity2 = reader.ReadSingle();
        properties.OriginX = reader.ReadSingle();
        properties.OriginY = reader.ReadSingle();
        properties.PositionX = reader.ReadSingle();
        properties.PositionY = reader.ReadSingle();
        properties.SizeX = reader.ReadSingle();
        properties.SizeY = reader.ReadSingle();
        properties.Recolor = reader.ReadBoolean();
        properties.Rotate = reader.ReadBoolean();
        properties.Aspect = (VmlImageAspect)reader.ReadByte();
        // The embedded image is the last fill field and is optional.
        properties.EmbeddedImage = ReadNullableOfficeImage();
    }
    void ReadVmlIntermediateColors(VmlIntermediateColors collection)
    {
        collection.Clear();
        int count = reader.ReadInt32();
        for (int i = 0; i < count; i++)
            collection.Add(OfficeShadeColor.FromStream(reader));
    }
    /// <summary>
    /// Protections are only ever created new here. The extension byte comes first, then eleven
    /// nullable flags in a fixed order.
    /// </summary>
    VmlShapeProtections ReadVmlShapeProtections()
    {
        bool hasValue = reader.ReadBoolean();
        if (hasValue)
        {
            VmlShapeProtections result = new VmlShapeProtections();
            result.Ext = (VmlExtensionHandlingBehavior)reader.ReadByte();
            result.AdjustHandles = ReadNullableBool();
            result.AspectRatio = ReadNullableBool();
            result.Cropping = ReadNullableBool();
            result.Grouping = ReadNullableBool();
            result.Position = ReadNullableBool();
            result.Rotation = ReadNullableBool();
            result.Selection = ReadNullableBool();
            result.ShapeType = ReadNullableBool();
            result.Text = ReadNullableBool();
            result.Ungrouping = ReadNullableBool();
            result.Vertices = ReadNullableBool();
            return result;
        }
        return null;
    }
    VmlLineStrokeSettings ReadVmlLineStrokeSettings()
    {
        bool hasValue = reader.ReadBoolean();
        if (hasValue)
        {
            VmlLineStrokeSettings result = new VmlLineStrokeSettings(model);
            ReadVmlLineStrokeSettingsCore(result);
            return result;
        }
        return null;
    }
    /// <summary>
    /// The field order here must match the writer. Stroke settings share the Color, Color2 and
    /// Opacity layout seen in fill properties, but the title comes first.
    /// </summary>
    void ReadVmlLineStrokeSettingsCore(VmlLineStrokeSettings settings)
    {
        settings.Title = ReadUnicodeString();
        settings.FillType = (VmlFillType)reader.ReadByte();
        settings.LineStyle = (VmlLineStyle)reader.ReadByte();
        settings.DashStyle = (VmlDashStyle)reader.ReadByte();
        settings.JoinStyle = (VmlStrokeJoinStyle)reader.ReadByte();
        settings.Color = ReadColor();
        settings.Color2 = ReadColor();
        settings.Opacity = reader.ReadSingle();
        settings.Stroked = ReadNullableBool();
        settings.StrokeWeight = reader.ReadInt32();
        settings.EmbeddedImage = ReadNullableOfficeImage();
    }
    VmlShapePath ReadVmlShapePath()
    {
        bool hasValue = reader.ReadBoolean();
        if (hasValue)
        {
            VmlShapePath result = new VmlShapePath();
            ReadVmlShapePathCore(result);
            return result;
        }
        return null;
    }
    /// <summary>
    /// The four string fields come first, then the connect type byte, the five capability flags and
    /// the two limo integers.
    /// </summary>
    void ReadVmlShapePathCore(VmlShapePath path)
    {
        path.Path = ReadUnicodeString();
        path.TextboxRect = ReadUnicodeString();
        path.ConnectionAngles = ReadUnicodeString();
        path.ConnectionSites = ReadUnicodeString();
        path.ConnectType = (VmlConnectType)reader.ReadByte();
        path.ExtrusionOk = reader.ReadBoolean();
        path.FillOk = reader.ReadBoolean();
        path.GradientShapeOk = reader.ReadBoolean();
        path.ShadowOk = reader.ReadBoolean();
        path.StrokeOk = reader.ReadBoolean();
        path.LimoX = reader.ReadInt32();
        path.LimoY = reader.ReadInt32();
    }
    VmlShadowEffect ReadVmlShadowEffect()
    {
        bool hasValue = reader.ReadBoolean();
        if (hasValue)
        {
            VmlShadowEffect result = new VmlShadowEffect(model);
            ReadVmlShadowEffectCore(result);
            return result;
        }
        return null;
    }
    /// <summary>
    /// The shadow's transform is read through ReadVmlMatrix in the middle of the effect fields, and
    /// its two offsets use the same X/Y integer pair as coordinate units.
    /// </summary>
    void ReadVmlShadowEffectCore(VmlShadowEffect effect)
    {
        effect.IsDefault = reader.ReadBoolean();
        effect.ShadowType = (VmlShadowType)reader.ReadByte();
        effect.Color = ReadColor();
        effect.Color2 = ReadColor();
        ReadVmlMatrix(effect.Matrix);
        effect.On = reader.ReadBoolean();
        effect.Obscured = reader.ReadBoolean();
        ReadVmlCoordUnit(effect.Offset);
        ReadVmlCoordUnit(effect.Offset2);
        effect.Opacity = reader.ReadSingle();
        effect.OriginX = reader.ReadSingle();
        effect.OriginY = reader.ReadSingle();
    }
    /// <summary>
    /// The six matrix components are read in the order Px, Py, Sxx, Sxy, Syx, Syy.
    /// </summary>
    void ReadVmlMatrix(VmlMatrix matrix)
    {
        matrix.Px = reader.ReadSingle();
        matrix.Py = reader.ReadSingle();
        matrix.Sxx = reader.ReadSingle();
        matrix.Sxy = reader.ReadSingle();
        matrix.Syx = reader.ReadSingle();
        matrix.Syy = reader.ReadSingle();
    }
    /// <summary>
    /// A false flag gives a null collection, while a true flag with a zero count gives an empty
    /// one. Each formula is stored as a single string.
    /// </summary>
    VmlSingleFormulasCollection ReadVmlSingleFormulas()
    {
        bool hasValue = reader.ReadBoolean();
        if (hasValue)
        {
            VmlSingleFormulasCollection result = new VmlSingleFormulasCollection();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                VmlSingleFormula item = new VmlSingleFormula(ReadUnicodeString());
                result.Add(item);
            }
            return result;
        }
        return null;
    }
    /// <summary>
    /// The history id comes before any other field and is registered against the shape itself. Each
    /// optional part then follows the same pattern: a has-flag is applied to the shape, and the
    /// part is read into the object the shape exposes only when that flag reports true.
    /// </summary>
    void ReadVmlShape(VmlShape shape)
    {
        RegisterHistoryTarget(reader.ReadInt32(), shape);
        shape.SetIndexInitial(reader.ReadInt32());
        shape.Id = ReadUnicodeString();
        shape.SpId = ReadUnicodeString();
        shape.Alt = ReadUnicodeString();
        shape.SetIsHiddenCore(reader.ReadBoolean());
        // The arc size appears in the stream only for round rectangles, so the shape's DrawingType
        // must match the class CreateVmlShape built from the stored type byte.
        if (shape.DrawingType == VmlDrawingType.RoundRectangle)
            ((VmlRoundRectangle)shape).ArcSize = reader.ReadSingle();
        shape.SetHasShadowCore(reader.ReadBoolean());
        if (shape.HasShadow)
            ReadVmlShadowEffectCore(shape.Shadow);
        shape.SetHasFillPropertiesCore(reader.ReadBoolean());
        if (shape.HasFillProperties)
            ReadVmlShapeFillPropertiesCore(shape.Fill);
        shape.SetHasStrokeSettingsCore(reader.ReadBoolean());
        if (shape.HasStrokeSettings)
            ReadVmlLineStrokeSettingsCore(shape.StrokeSettings);
        shape.SetHasPathCore(reader.ReadBoolean());
        if (shape.HasPath)
            ReadVmlShapePathCore(shape.Path);
        shape.SetHasTextBoxCore(reader.ReadBoolean());
        if (shape.HasTextBox)
            ReadVmlTextBox(shape.TextBox);
        shape.SetHasClientDataCore(reader.ReadBoolean());
        if (shape.HasClientData)
            ReadVmlClientData(shape.ClientData);
        shape.SetHasImageDataCore(reader.ReadBoolean());
        if (shape.HasImageData)
            ReadVmlShapeImageData(shape.ImageData);
    }
    /// <summary>
    /// The font fields are read whether or not HasFont is true, so they always take their place in
    /// the stream. The inset is optional and comes last.
    /// </summary>
    void ReadVmlTextBox(VmlTextBox textBox)
    {
        textBox.Text = ReadUnicodeString();
        textBox.HasFont = reader.ReadBoolean();
        textBox.TextStyle = ReadUnicodeString();
        textBox.FontFace = ReadUnicodeString();
        textBox.FontSize = reader.ReadSingle();
        textBox.FontColor = ReadColor();
        textBox.FontBold = reader.ReadBoolean();
        textBox.FontItalic = reader.ReadBoolean();
        textBox.FontUnderline = reader.ReadBoolean();
        textBox.FontStrikethrough = reader.ReadBoolean();
        textBox.FontSuperscript = reader.ReadBoolean();
        textBox.FontSubscript = reader.ReadBoolean();
        textBox.Style = ReadUnicodeString();
        textBox.Inset = ReadVmlInsetData();
    }
    void ReadVmlClientData(VmlClientData data)
    {
        // One history id registers the client data object. A second id, read after the anchor
        // string, registers the anchor's AnchorData, so the anchor must be parsed first.
        RegisterHistoryTarget(reader.ReadInt32(), data);

        // We then import all the primary properties of the data:
        data.PackedValues = reader.ReadInt32();
        data.ObjectType = (VmlObjectType)reader.ReadByte();
        // The anchor is stored as text and parsed against the data's own sheet.
        data.Anchor = VmlAnchorData.FromString(ReadUnicodeString(), data.Sheet);
        RegisterHistoryTarget(reader.ReadInt32(), data.Anchor.AnchorData);
        data.Column = reader.ReadInt32();
        data.Row = reader.ReadInt32();
        data.Checked = (VmlCheckedState)reader.ReadByte();
        data.ClipboardFormat = (ClipboardFormat)reader.ReadByte();
        data.DropLines = reader.ReadInt32();
        data.DropStyle = (VmlDropStyle)reader.ReadByte();
        data.DX = reader.ReadInt32();
        data.Increment = reader.ReadInt32();
        data.Min = reader.ReadInt32();
        data.Max = reader.ReadInt32();
        data.Val = reader.ReadInt32();
        data.Page = reader.ReadInt32();
        data.TextHAlign = (XlHorizontalAlignment)reader.ReadByte();
        data.TextVAlign = (XlVerticalAlignment)reader.ReadByte();
        data.SelectionType = (VmlSelectionType)reader.ReadByte();
        data.Selection = reader.ReadInt32();
        // The selected items are a count-prefixed list of integers that replaces the collection's
        // current contents.
        ReadVmlMultiSelectedItems(data.SelectedItems);

        // We then import the formulas of the data.
        // These require a current worksheet in certain cases.
        Worksheet worksheet = data.Worksheet;
        // When Worksheet is null, the formulas are read without pushing a worksheet.
        if (worksheet != null)
            worksheet.DataContext.PushCurrentWorksheet(worksheet);
        // The pop runs in finally, so the data context's worksheet stack stays balanced even if
        // reading a formula throws.
        try
        {
            data.CameraPictureFormula = ReadNullableExpressionBinary();
            data.LinkedFormula = ReadNullableExpressionBinary();
            data.FormulaMacro = ReadNullableExpressionBinary();
            data.ListItemsSourceRangeFormula = ReadNullableExpressionBinary();
        }
        finally
        {
            if (worksheet != null)
                worksheet.DataContext.PopCurrentWorksheet();
        }
    }
    /// <summary>
    /// The crop, gain, gamma and black-level values are kept as the strings read, not parsed into
    /// numbers.
    /// </summary>
    void ReadVmlShapeImageData(VmlShapeImageData data)
    {
        data.Id = ReadUnicodeString();
        data.Title = ReadUnicodeString();
        data.Src = ReadUnicodeString();
        data.AlternateRef = ReadUnicodeString();
        data.BlackLevel = ReadUnicodeString();
        data.CropLeft = ReadUnicodeString();
        data.CropTop = ReadUnicodeString();
        data.CropRight = ReadUnicodeString();
        data.CropBottom = ReadUnicodeString();
        data.Gain = ReadUnicodeString();
        data.Gamma = ReadUnicodeString();
        data.Href = ReadUnicodeString();
        data.BiLevel = ReadNullableBool();
        data.Grayscale = ReadNullableBool();
        data.DetectMouseClick = ReadNullableBool();
        data.Movie = ReadNullableFloat();
        data.OleId = ReadNullableFloat();
        data.ChromaKey = ReadColor();
        data.EmbossColor = ReadColor();
        data.RecolorTarget = ReadColor();
        data.Image = ReadNullableOfficeImage();
    }
    /// <summary>
    /// The four margins are read in the order left, top, right, bottom.
    /// </summary>
    VmlInsetData ReadVmlInsetData()
    {
        bool hasValue = reader.ReadBoolean();
        if (hasValue)
        {
            VmlInsetData result = new VmlInsetData();
            result.LeftMargin = reader.ReadInt32();
            result.TopMargin = reader.ReadInt32();
            result.RightMargin = reader.ReadInt32();
            result.BottomMargin = reader.ReadInt32();
            return result;
        }
        return null;
    }
    void ReadVmlMultiSelectedItems(VmlMultiSelectedItems collection)
    {
        collection.Clear();
        int count = reader.ReadInt32();
        for (int i = 0; i < count; i++)
            collection.Add(reader.ReadInt32());
    }
    #endregion


    /// <summary>
    /// The part header is checked against the name and the value 1 before anything else is read.
    /// Bound sheets are created before sheet definitions and external links, and threaded comment
    /// persons are read last.
    /// </summary>
    void ImportWorkbookGlobals()
    {
        ReadPartHeader("WorkbookGlobals", 1);
        ReadWorkbookProperties();
        ReadBoundSheets();
        ReadSheetDefinitions(model.SheetDefinitions);
        ReadExternalLinks();
        ReadCommentAuthors();
        ReadSupplementalContent();
        ReadThreadedCommentPersons();
    }
    /// <summary>
    /// The property object reads its own block first. The fields after it are read here: encryption
    /// type as a 16-bit value, password, code name, the five file-version strings, then mail
    /// options and the persistent ids.
    /// </summary>
    void ReadWorkbookProperties()
    {
        WorkbookProperties modelProperties = model.Properties;
        modelProperties.Read(reader);
        var encryption = modelProperties.Encryption;
        encryption.Type = (CYMENEX.Office.Crypto.ModelEncryptionType)reader.ReadInt16();
        encryption.Password = ReadUnicodeString();
        modelProperties.CodeName = ReadUnicodeString();

        var fileVersion = modelProperties.FileVersion;
        fileVersion.ApplicationName = ReadUnicodeString();
        fileVersion.BuildVersion = ReadUnicodeString();
        fileVersion.CodeName = ReadUnicodeString();
        fileVersion.LastEditedVersion = ReadUnicodeString();
        fileVersion.LowestEditedVersion = ReadUnicodeString();
        model.MailOptions.Read(reader);
        ReadWorkbookPropertiesPersistentIds(modelProperties);
    }
    /// <summary>
    /// The first id belongs to the calculation options. Then a count of ids follows, matched by
    /// position to the workbook window property list, which must already hold at least that many
    /// entries from modelProperties.Read.
    /// </summary>
    void ReadWorkbookPropertiesPersistentIds(WorkbookProperties properties)
    {
        RegisterHistoryTarget(reader.ReadInt32(), properties.CalculationOptions);
        int count = reader.ReadInt32();
        for (int i = 0; i < count; i++)
            RegisterHistoryTarget(reader.ReadInt32(), properties.WorkbookWindowPropertiesList[i]);
    }
    /// <summary>
    /// Each entry is read in full before its type is checked. Types other than regular worksheets
    /// and chart sheets are dropped, but their fields are still consumed, so the stream stays
    /// aligned.
    /// </summary>
    void ReadBoundSheets()
    {
        int count = reader.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            SheetType type = (SheetType)reader.ReadInt16();
            SheetVisibleState visibleState = (SheetVisibleState)reader.ReadInt16();
            int sheetId = reader.ReadInt32();
            int sheetTargetId = reader.ReadInt32();
            string name = ReadUnicodeString();

            if (type == SheetType.RegularWorksheet)
            {
                Worksheet sheet = new Worksheet(model, sheetId, name);
                sheet.VisibleState = visibleState;
                RegisterHistoryTarget(sheetTargetId, sheet);
                // Worksheets and chart sheets go to separate collections, so each keeps the
                // relative order of the stream.
                model.Sheets.Add(sheet);
            }
            else if (type == SheetType.ChartSheet)
            {
                Chartsheet chartSheet = new Chartsheet(model, sheetId, name);
                chartSheet.VisibleState = visibleState;
                RegisterHistoryTarget(sheetTargetId, chartSheet);
                model.Chartsheets.Add(chartSheet);
            }
        }
    }
    /// <summary>
    /// The collection is cleared first. Each definition carries its own flag, passed to AddIndexed,
    /// that chooses whether the item is added without an index insert.
    /// </summary>
    void ReadSheetDefinitions(SheetDefinitionCollection collection)
    {
        collection.Clear();
        int count = reader.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            SheetDefinition item = new SheetDefinition();
            item.SheetNameStart = ReadUnicodeString();
            item.SheetNameEnd = ReadUnicodeString();
            item.ExternalReferenceIndex = reader.ReadInt32();
            item.ValidReference = reader.ReadBoolean();
            bool addWithoutIndexInsert = reader.ReadBoolean();
            collection.AddIndexed(item, addWithoutIndexInsert);
        }
    }
    void ReadExternalLinks()
    {
        int count = reader.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            ExternalLink link = ReadExternalLink();
            // Links are added to the inner list directly, in stream order.
            model.ExternalLinks.InnerList.Add(link);
        }
    }
    /// <summary>
    /// The link's history id comes first in the stream, but it is registered only after the DDE or
    /// regular external workbook has been read and wrapped.
    /// </summary>
    ExternalLink ReadExternalLink()
    {
        int targetId = reader.ReadInt32();
        bool isDdeExternalWorkbook = reader.ReadBoolean();
        ExternalLink result;
        if (isDdeExternalWorkbook)
        {
            DdeExternalWorkbook workbook = new DdeExternalWorkbook(model);
            ReadDdeExternalWorkbook(workbook);
            result = new ExternalLink(workbook);
        }
        else
        {
            ExternalWorkbook workbook = new ExternalWorkbook(model);
            ReadExternalWorkbook(workbook);
            result = new ExternalLink(workbook);
        }
        RegisterHistoryTarget(targetId, result);
        return result;
    }
    /// <summary>
    /// The per-sheet data has no count of its own: it reuses the number of sheets just read by
    /// ReadExternalSheetNames, so sheet names must be read before the sheet data.
    /// </summary>
    void ReadExternalWorkbook(ExternalWorkbook workbook)
    {
        workbook.Path = ReadExternalWorkbookPath();
        ReadSheetDefinitions(workbook.SheetDefinitions);
        ReadExternalSheetNames(workbook);
        ReadExternalDefinedNames(workbook);
        int count = workbook.Sheets.Count;
        for (int i = 0; i < count; i++)
            ReadExternalSheetData(workbook.Sheets[i]);
    }
    ExternalWorkbookPath ReadExternalWorkbookPath()
    {
        // The path string comes first, followed by a one-byte path type.
        return new ExternalWorkbookPath(ReadUnicodeString(), (ExternalWorkbookPathType)reader.ReadByte());
    }
    /// <summary>
    /// Sheets are added in stream order, which the per-sheet defined names and sheet data read
    /// later rely on.
    /// </summary>
    void ReadExternalSheetNames(ExternalWorkbook workbook)
    {
        int count = reader.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            int sheetId = reader.ReadInt32();
            string name = ReadUnicodeString();
            ExternalWorksheet sheet = new ExternalWorksheet(workbook, sheetId, name);
            workbook.Sheets.Add(sheet);
        }
    }
    /// <summary>
    /// Workbook-level names come first, then each sheet's names in the same order as
    /// workbook.Sheets.
    /// </summary>
    void ReadExternalDefinedNames(ExternalWorkbook workbook)
    {
        ReadExternalDefinedNames(workbook, workbook.DefinedNames);
        int count = workbook.Sheets.Count;
        for (int i = 0; i < count; i++)
            ReadExternalDefinedNames(workbook, workbook.Sheets[i].DefinedNames);
    }
}
