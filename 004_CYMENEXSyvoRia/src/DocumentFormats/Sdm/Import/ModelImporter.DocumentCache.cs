/*
 * Loads the workbook's shared format caches and drawing caches from a sequential binary stream
 * into the model during import. ImportDocumentCache reads its part header and then fills the
 * caches under model.Cache in one fixed order. ImportDrawingCache does the same for
 * model.DrawingCache. All readers share one reader, so the call order and the field order inside
 * each reader must match the stream byte for byte. The drawing fill readers build fill, blip and
 * effect objects in nested calls, and they register most of them under an Int32 history id through
 * RegisterHistoryTarget.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CYMENEX.Export.Xl;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
    #region ModelImporter
    public partial class ModelImporter : IHistoryReader {
        /// <summary>
        /// Reads every document-level cache in one fixed sequence. No cache records its own length,
        /// so moving or dropping one call shifts every later read onto the wrong bytes. Later
        /// records also carry plain integer indices into earlier caches: cell formats point into
        /// the alignment, border, font, number format and fill caches, and sort conditions point
        /// into differential formats. Keeping the referenced caches earlier in the sequence keeps
        /// those indices meaningful.
        /// </summary>
        void ImportDocumentCache() {
            // Consumes the section header for this part, passing the name "DocumentCache" and
            // version 1, before any cache data is read.
            ReadPartHeader("DocumentCache", 1);
            ReadColorModelInfoCache();
            ReadRunFontInfoCache();
            ReadCellAlignmentInfoCache();
            ReadBorderInfoCache();
            ReadFillInfoCache();
            ReadUniqueItemsCache(model.Cache.GradientFillInfoCache);
            ReadUniqueItemsCache(model.Cache.GradientStopInfoCache);
            ReadNumberFormatCache();
            ReadCellFormatCache();
            ReadDifferentialFormatCache();
            ReadUniqueItemsCache(model.Cache.MarginInfoCache);
            ReadUniqueItemsCache(model.Cache.PrintSetupInfoCache);
            ReadUniqueItemsCache(model.Cache.GroupAndOutlinePropertiesInfoCache);
            ReadUniqueItemsCache(model.Cache.AutoFilterColumnInfoCache);
            ReadUniqueItemsCache(model.Cache.SortStateInfoCache);
            ReadSortConditionInfoCache();
            ReadUniqueItemsCache(model.Cache.DateGroupingInfoCache);
            ReadTableInfoCache();
            ReadUniqueItemsCache(model.Cache.WindowInfoCache);
            ReadWorksheetProtectionInfoCache();
            ReadDataValidationInfoCache();
            ReadUniqueItemsCache(model.Cache.CalculationOptionsInfoCache);
            ReadTableStyleElementFormatCache();
            ReadConditionalFormattingValueInfoCache();
            ReadConditionalFormattingInfoCache();
            ReadUniqueItemsCache(model.Cache.HeaderFooterInfoCache);
            ReadUniqueItemsCache(model.Cache.HFPictureInfoCache);
            ReadUniqueItemsCache(model.Cache.IgnoredErrorInfoCache);
            ReadUniqueItemsCache(model.Cache.SparklineGroupInfoCache);
            ReadUniqueItemsCache(model.Cache.PivotTableCache);
            ReadUniqueItemsCache(model.Cache.PivotFieldCache);

            // Slicer and timeline formats go into plain lists rather than caches, but each entry
            // uses the same record layout as the differential format cache.
            ReadSlicersDifferentialFormats();
            ReadTimelinesDifferentialFormats();

            // Drawing object, picture, shape and VML records follow; each is read by its own
            // method because of string or optional fields.
            ReadDrawingObjectInfoCache();
            ReadPictureInfoCache();
            ReadModelShapeInfoCache();
            ReadVmlShapeInfoCache();
            ReadUniqueItemsCache(model.Cache.ChartInfoCache);
            ReadUniqueItemsCache(model.Cache.View3DInfoCache);
            ReadUniqueItemsCache(model.Cache.PictureOptionsInfoCache);

            ReadUniqueItemsCache(model.Cache.DataTableInfoCache);
            ReadUniqueItemsCache(model.Cache.AxisInfoCache);
            ReadUniqueItemsCache(model.Cache.ScalingInfoCache);
            ReadUniqueItemsCache(model.Cache.DisplayUnitInfoCache);
            ReadUniqueItemsCache(model.Cache.ChartViewInfoCache);
            ReadUniqueItemsCache(model.Cache.DataLabelInfoCache);
            ReadUniqueItemsCache(model.Cache.ErrorBarsInfoCache);
            ReadUniqueItemsCache(model.Cache.TrendlineInfoCache);
        }

        /// <summary>
        /// Each entry starts with a color type byte, and the payload after it depends on that type.
        /// Automatic has no payload. ColorIndexed has one Int32. DrawingColor is a color read by
        /// ReadColor. ThemeIndexed is an Int32 theme index followed by a double tint.
        /// </summary>
        void ReadColorModelInfoCache() {
            ColorModelInfoCache cache = model.Cache.ColorModelInfoCache;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i) {
                ColorType colorType = (ColorType)reader.ReadByte();
                switch (colorType) {
                    case ColorType.Automatic:
                        cache.AddItem(ColorModelInfo.CreateAutomatic());
                        break;
                    case ColorType.ColorIndexed:
                        cache.AddItem(ColorModelInfo.Create(reader.ReadInt32()));
                        break;
                    case ColorType.DrawingColor:
                        cache.AddItem(ColorModelInfo.Create(ReadColor()));
                        break;
                    case ColorType.ThemeIndexed:
                        // For example, the bytes for ThemeIndexed, then Int32 4, then double
                        // -0.25, add ColorModelInfo.Create(new ThemeColorIndex(4), -0.25). The
                        // index must be read before the tint because that is their order in the
                        // stream.
                        int themeColorIndex = reader.ReadInt32();
                        double tint = reader.ReadDouble();
                        cache.AddItem(ColorModelInfo.Create(new ThemeColorIndex(themeColorIndex), tint));
                        break;
                }
            }
        }

        /// <summary>
        /// Each font record is read field by field in this exact order. Enum fields are single
        /// bytes, Size is a double, and ColorIndex is an integer index rather than a color.
        /// </summary>
        void ReadRunFontInfoCache() {
            RunFontInfoCache cache = model.Cache.FontInfoCache;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i) {
                RunFontInfo info = new RunFontInfo();
                info.Name = ReadUnicodeString();
                info.Bold = reader.ReadBoolean();
                info.Charset = reader.ReadInt32();
                info.ColorIndex = reader.ReadInt32();
                info.Condense = reader.ReadBoolean();
                info.Extend = reader.ReadBoolean();
                info.FontFamily = reader.ReadInt32();
                info.Italic = reader.ReadBoolean();
                info.Outline = reader.ReadBoolean();
                info.SchemeStyle = (XlFontSchemeStyles)reader.ReadByte();
                info.Script = (XlScriptType)reader.ReadByte();
                info.Shadow = reader.ReadBoolean();
                info.Size = reader.ReadDouble();
                info.StrikeThrough = reader.ReadBoolean();
                info.TextRotation = reader.ReadInt32();
                info.Underline = (XlUnderlineType)reader.ReadByte();
                cache.AddItem(info);
            }
        }

        /// <summary>
        /// Indent is stored as one byte, so it is limited to 0–255. RelativeIndent and TextRotation
        /// are full Int32 values.
        /// </summary>
        void ReadCellAlignmentInfoCache() {
            CellAlignmentInfoCache cache = model.Cache.CellAlignmentInfoCache;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i) {
                CellAlignmentInfo info = new CellAlignmentInfo();
                info.HorizontalAlignment = (XlHorizontalAlignment)reader.ReadByte();
                info.VerticalAlignment = (XlVerticalAlignment)reader.ReadByte();
                info.Indent = reader.ReadByte();
                info.JustifyLastLine = reader.ReadBoolean();
                info.ReadingOrder = (XlReadingOrder)reader.ReadByte();
                info.RelativeIndent = reader.ReadInt32();
                info.ShrinkToFit = reader.ReadBoolean();
                info.TextRotation = reader.ReadInt32();
                info.WrapText = reader.ReadBoolean();
                cache.AddItem(info);
            }
        }

        /// <summary>
        /// A border record holds seven line style bytes, three booleans, one packed option byte,
        /// and then seven Int32 color indices. The color indices use the same side order as the
        /// styles: bottom, diagonal, horizontal, left, right, top, vertical.
        /// </summary>
        void ReadBorderInfoCache() {
            BorderInfoCache cache = model.Cache.BorderInfoCache;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i) {
                BorderInfo info = new BorderInfo();
                info.BottomLineStyle = (XlBorderLineStyle)reader.ReadByte();
                info.DiagonalLineStyle = (XlBorderLineStyle)reader.ReadByte();
                info.HorizontalLineStyle = (XlBorderLineStyle)reader.ReadByte();
                info.LeftLineStyle = (XlBorderLineStyle)reader.ReadByte();
                info.RightLineStyle = (XlBorderLineStyle)reader.ReadByte();
                info.TopLineStyle = (XlBorderLineStyle)reader.ReadByte();
                info.VerticalLineStyle = (XlBorderLineStyle)reader.ReadByte();
                info.DiagonalDown = reader.ReadBoolean();
                info.DiagonalUp = reader.ReadBoolean();
                info.Outline = reader.ReadBoolean();
                info.PackedOptions = reader.ReadByte();
                info.BottomColorIndex = reader.ReadInt32();
                info.DiagonalColorIndex = reader.ReadInt32();
                info.HorizontalColorIndex = reader.ReadInt32();
                info.LeftColorIndex = reader.ReadInt32();
                info.RightColorIndex = reader.ReadInt32();
                info.TopColorIndex = reader.ReadInt32();
                info.VerticalColorIndex = reader.ReadInt32();
                cache.AddItem(info);
            }
        }

        /// <summary>
        /// A fill record is two Int32 color indices followed by one pattern byte, nine bytes in
        /// all.
        /// </summary>
        void ReadFillInfoCache() {
            FillInfoCache cache = model.Cache.FillInfoCache;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i) {
                FillInfo info = new FillInfo();
                info.BackColorIndex = reader.ReadInt32();
                info.ForeColorIndex = reader.ReadInt32();
                info.PatternType = (XlPatternType)reader.ReadByte();
                cache.AddItem(info);
            }
        }

        /// <summary>
        /// Number formats are stored as their format code text and re-parsed through the model's
        /// DataContext. Append keeps the stream position as the position in the collection, so
        /// numeric number format indices in later cell formats line up.
        /// </summary>
        void ReadNumberFormatCache() {
            NumberFormatCollection numberFormatCache = model.Cache.NumberFormatCache;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i) {
                string formatCode = ReadUnicodeString();
                NumberFormat format = model.DataContext.ParseNumberFormat(formatCode);
                numberFormatCache.Append(format);
            }
        }

        /// <summary>
        /// Cell formats are rebuilt from scratch: Clear drops whatever the cache already held, so
        /// the record read at position i is appended at position i. That is the index the cell data
        /// refers to.
        /// </summary>
        void ReadCellFormatCache() {
            CellFormatCache formatCache = model.Cache.CellFormatCache;
            formatCache.Clear();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i) {
                int styleFormatIndex = reader.ReadInt32();
                CellFormatBase cellFormat;
                // A style index of -1 marks a style format. Any other value builds a cell format
                // linked to that style; for example, 0 gives a CellFormat whose style index is 0.
                if (styleFormatIndex == -1)
                    cellFormat = new CellStyleFormat(model);
                else {
                    CellFormat format = new CellFormat(model);
                    format.AssignStyleIndex(styleFormatIndex);
                    cellFormat = format;
                }
                // The index fields follow in fixed order: alignment, border, flags, font, number
                // format, fill, and gradient fill info. All reads happen before Append, so a
                // record is complete when it enters the cache.
                cellFormat.AssignAlignmentIndex(reader.ReadInt32());
                cellFormat.AssignBorderIndex(reader.ReadInt32());
                cellFormat.Flags = CellFormatBaseFlags.Create(reader.ReadInt32());
                cellFormat.AssignFontIndex(reader.ReadInt32());
                cellFormat.AssignNumberFormatIndex(reader.ReadInt32());
                cellFormat.AssignFillIndex(reader.ReadInt32());
                cellFormat.AssignGradientFillInfoIndex(reader.ReadInt32());
                // The stream holds a gradient stop list only when the fill reached through the
                // fill index assigned above is a gradient. For other fill types no count is
                // present and nothing more is read. This depends on the fill cache being loaded
                // earlier in ImportDocumentCache.
                ModelFillType fillType = cellFormat.Fill.FillType;
                if (fillType == ModelFillType.Gradient) {
                    // A count of 0 reads no indices and assigns no stop collection. A count of 2
                    // followed by 5 and 9 assigns a collection holding stop indices 5 and 9.
                    int stopCount = reader.ReadInt32();
                    if (stopCount > 0) {
                        List<int> stopIndices = new List<int>(stopCount);
                        for (int k = 0; k < stopCount; ++k)
                            stopIndices.Add(reader.ReadInt32());
                        cellFormat.AssignGradientStopInfoCollection(GradientStopInfoIndexCollection.Create(stopIndices));
                    }
                }
                formatCache.Append(cellFormat);
            }
        }

        /// <summary>
        /// Each entry is read by ReadDifferentialFormat and added with AddItem, unlike the cell
        /// format cache, which is cleared first and appended to.
        /// </summary>
        void ReadDifferentialFormatCache() {
            DifferentialFormatCache formatCache = model.Cache.DifferentialFormatCache;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i) {
                DifferentialFormat format = new DifferentialFormat(model);
                ReadDifferentialFormat(format);
                formatCache.AddItem(format);
            }
        }

        /// <summary>
        /// Reads one differential format in place. The same layout is used by the differential
        /// format cache and by the slicer and timeline lists. It stores both a number format index
        /// and a number format id. Unlike a cell format, it carries its fill type as an explicit
        /// byte, so the branch does not depend on another cache.
        /// </summary>
        void ReadDifferentialFormat(DifferentialFormat dxf) {
            dxf.AssignAlignmentIndex(reader.ReadInt32());
            dxf.AssignBorderIndex(reader.ReadInt32());
            dxf.FirstFlags = DifferentialFormatFirstFlags.Create(reader.ReadInt32());
            dxf.SecondFlags = DifferentialFormatSecondFlags.Create(reader.ReadInt32());
            dxf.AssignFontIndex(reader.ReadInt32());
            dxf.AssignNumberFormatIndex(reader.ReadInt32());
            dxf.AssignNumberFormatId(reader.ReadInt32());
            ModelFillType fillType = (ModelFillType)reader.ReadByte();
            // Only Pattern is tested; every other fill type byte takes the gradient branch. That
            // branch reads a gradient fill info index and a stop count, where Pattern reads only a
            // fill index.
            if(fillType == ModelFillType.Pattern)
                dxf.AssignFillIndex(reader.ReadInt32());
            else {
                dxf.AssignGradientFillInfoIndex(reader.ReadInt32());
                // The stop count works as in ReadCellFormatCache: zero or a negative count assigns
                // no collection, and n reads n Int32 stop indices in stream order.
                int stopCount = reader.ReadInt32();
                if (stopCount > 0) {
                    List<int> stopIndices = new List<int>(stopCount);
                    for (int k = 0; k < stopCount; ++k)
                        stopIndices.Add(reader.ReadInt32());
                    dxf.AssignGradientStopInfoCollection(GradientStopInfoIndexCollection.Create(stopIndices));
                }
            }
        }

        /// <summary>
        /// IconSet and SortBy are read as Int16 values, not bytes. DifferentialFormatIndex is an
        /// index into the differential format cache, which is read before this one.
        /// </summary>
        void ReadSortConditionInfoCache() {
            SortConditionInfoCache cache = model.Cache.SortConditionInfoCache;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i) {
                SortConditionInfo info = new SortConditionInfo();
                info.CustomList = ReadUnicodeString();
                info.Descending = reader.ReadBoolean();
                info.IconId = reader.ReadInt32();
                info.IconSet = (IconSetType)reader.ReadInt16();
                info.SortBy = (SortBy)reader.ReadInt16();
                info.DifferentialFormatIndex = reader.ReadInt32();
                cache.AddItem(info);
            }
        }

        /// <summary>
        /// A table record holds a packed Int32, a connection id, and then the style name and
        /// comment strings, in that order.
        /// </summary>
        void ReadTableInfoCache() {
            TableInfoCache cache = model.Cache.TableInfoCache;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i) {
                TableInfo info = new TableInfo();
                info.PackedValues = reader.ReadInt32();
                info.ConnectionId = reader.ReadInt32();
                info.StyleName = ReadUnicodeString();
                info.Comment = ReadUnicodeString();
                cache.AddItem(info);
            }
        }

        /// <summary>
        /// WorksheetProtectionInfo reads its own fields from the shared reader, so its layout is
        /// defined by its Read method.
        /// </summary>
        void ReadWorksheetProtectionInfoCache() {
            WorksheetProtectionInfoCache cache = model.Cache.WorksheetProtectionInfoCache;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i) {
                WorksheetProtectionInfo info = new WorksheetProtectionInfo();
                info.Read(reader);
                cache.AddItem(info);
            }
        }

        /// <summary>
        /// Read consumes the fixed-size part of each record. The four message strings follow it in
        /// this order: error title, error, prompt title, prompt.
        /// </summary>
        void ReadDataValidationInfoCache() {
            DataValidationInfoCache cache = model.Cache.DataValidationInfoCache;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i) {
                DataValidationInfo info = new DataValidationInfo();
                info.Read(reader);
                info.ErrorTitle = ReadUnicodeString();
                info.Error = ReadUnicodeString();
                info.PromptTitle = ReadUnicodeString();
                info.Prompt = ReadUnicodeString();
                cache.AddItem(info);
            }
        }

        /// <summary>
        /// Each table style element holds two Int32 indices: a differential format index and a
        /// stripe size info index.
        /// </summary>
        void ReadTableStyleElementFormatCache() {
            TableStyleElementFormatCache cache = model.Cache.TableStyleElementFormatCache;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i) {
                TableStyleElementFormat item = new TableStyleElementFormat(model);
                item.AssignDifferentialFormatIndex(reader.ReadInt32());
                item.AssignStripeSizeInfoIndex(reader.ReadInt32());
                cache.AddItem(item);
            }
        }

        /// <summary>
        /// Value infos are read before the conditional formatting infos in ImportDocumentCache, and
        /// each value info decodes itself through its own Read method.
        /// </summary>
        void ReadConditionalFormattingValueInfoCache() {
            ConditionalFormattingValueInfoCache cache = model.Cache.ConditionalFormattingValueCache;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i) {
                ConditionalFormattingValueInfo info = new ConditionalFormattingValueInfo();
                info.Read(reader);
                cache.AddItem(info);
            }
        }

        void ReadConditionalFormattingInfoCache() {
            ConditionalFormattingInfoCache cache = model.Cache.ConditionalFormattingInfoCache;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i) {
                // An Int16 tag picks the class before its data is read: 1 is the base info, 2 is a
                // data bar and 3 is an icon set. Any other tag throws InvalidDataException and
                // ends the import. The chosen object's Read then consumes the layout of that
                // subclass.
                short infoType = reader.ReadInt16();
                ConditionalFormattingInfo info;
                if(infoType == 1)
                    info = new ConditionalFormattingInfo();
                else if(infoType == 2)
                    info = new DataBarConditionalFormattingInfo();
                else if(infoType == 3)
                    info = new IconSetConditionalFormattingInfo();
                else
                    throw new InvalidDataException();
                info.Read(reader);
                cache.AddItem(info);
            }
        }

        /// <summary>
        /// Entries are added with List.Add in stream order, and no duplicate check is made.
        /// </summary>
        void ReadSlicersDifferentialFormats() {
            List<DifferentialFormat> cache = model.Cache.SlicerDifferentialFormats;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i) {
                DifferentialFormat format = new DifferentialFormat(model);
                ReadDifferentialFormat(format);
                cache.Add(format);
            }
        }

        /// <summary>
        /// Same layout and handling as the slicer formats, but the entries go into the timeline
        /// list.
        /// </summary>
        void ReadTimelinesDifferentialFormats() {
            List<DifferentialFormat> cache = model.Cache.TimelineDifferentialFormats;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i) {
                DifferentialFormat format = new DifferentialFormat(model);
                ReadDifferentialFormat(format);
                cache.Add(format);
            }
        }

        /// <summary>
        /// Each record holds packed values, read by the info's own ReadPackedValues, followed by
        /// six strings. The strings are read in this order: macro, title, description, hyperlink
        /// tooltip, hyperlink target frame, hyperlink URL.
        /// </summary>
        void ReadDrawingObjectInfoCache() {
            DrawingObjectInfoCache cache = model.Cache.DrawingObjectInfoCache;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i) {
                DrawingObjectInfo info = new DrawingObjectInfo();
                info.ReadPackedValues(reader);
                info.Macro = ReadUnicodeString();
                info.Title = ReadUnicodeString();
                info.Description = ReadUnicodeString();
                info.HyperlinkClickTooltip = ReadUnicodeString();
                info.HyperlinkClickTargetFrame = ReadUnicodeString();
                info.HyperlinkClickUrl = ReadUnicodeString();
                cache.AddItem(info);
            }
        }

        /// <summary>
        /// A picture record holds packed values followed by a single macro string.
        /// </summary>
        void ReadPictureInfoCache() {
            PictureInfoCache cache = model.Cache.PictureInfoCache;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i) {
                PictureInfo info = new PictureInfo();
                info.ReadPackedValues(reader);
                info.Macro = ReadUnicodeString();
                cache.AddItem(info);
            }
        }

        /// <summary>
        /// A shape record holds only packed values.
        /// </summary>
        void ReadModelShapeInfoCache() {
            ModelShapeInfoCache cache = model.Cache.ModelShapeInfoCache;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i) {
                ModelShapeInfo info = new ModelShapeInfo();
                info.ReadPackedValues(reader);
                cache.AddItem(info);
            }
        }

        void ReadVmlShapeInfoCache() {
            VmlShapeInfoCache cache = model.Cache.VmlShapeInfoCache;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i) {
                VmlShapeInfo info = new VmlShapeInfo();
                info.Type = ReadUnicodeString();
                info.FillColor = ReadColor();
                // Filled is stored as a presence flag plus a value, so it can be null. A false
                // flag is one byte and leaves Filled null. The bytes true, then true, set Filled
                // to true.
                bool hasFilled = reader.ReadBoolean();
                if(hasFilled)
                    info.Filled = reader.ReadBoolean();
                else
                    info.Filled = null;
                info.InsetMode = (VmlInsetMode)reader.ReadByte();
                info.StrokeColor = ReadColor();
                info.StrokeWeight = reader.ReadInt32();
                info.Stroked = reader.ReadBoolean();
                info.LockAspectRatio = reader.ReadBoolean();
                cache.AddItem(info);
            }
        }

        /// <summary>
        /// Reads its own "DrawingCache" part header, version 1, and then every drawing cache in a
        /// fixed order, all through ReadUniqueItemsCache.
        /// </summary>
        void ImportDrawingCache() {
            ReadPartHeader("DrawingCache", 1);
            ReadUniqueItemsCache(model.DrawingCache.DrawingColorModelInfoCache);
            ReadUniqueItemsCache(model.DrawingCache.DrawingBlipFillInfoCache);
            ReadUniqueItemsCache(model.DrawingCache.DrawingBlipTileInfoCache);
            ReadUniqueItemsCache(model.DrawingCache.DrawingGradientFillInfoCache);
            ReadUniqueItemsCache(model.DrawingCache.OutlineInfoCache);
            ReadUniqueItemsCache(model.DrawingCache.Scene3DPropertiesInfoCache);
            ReadUniqueItemsCache(model.DrawingCache.Scene3DRotationInfoCache);
            ReadUniqueItemsCache(model.DrawingCache.DrawingTextCharacterInfoCache);
            ReadUniqueItemsCache(model.DrawingCache.DrawingTextParagraphInfoCache);
            ReadUniqueItemsCache(model.DrawingCache.DrawingTextSpacingInfoCache);
            ReadUniqueItemsCache(model.DrawingCache.DrawingTextBodyInfoCache);
            ReadUniqueItemsCache(model.DrawingCache.ShapeStyleInfoCache);
            ReadUniqueItemsCache(model.DrawingCache.CommonDrawingLocksInfoCache);
            ReadUniqueItemsCache(model.DrawingCache.ShapePropertiesInfoCache);
        }

        /// <summary>
        /// A leading type byte selects the fill. Automatic, Group and None return shared instances,
        /// but an Int32 history id still follows in the stream, and that id is registered against
        /// the shared instance. The other four types build a new object whose reader consumes its
        /// own id. An unrecognised type byte returns null and reads nothing more.
        /// </summary>
        IDrawingFill ReadDrawingFill() {
            DrawingFillType type = (DrawingFillType)reader.ReadByte();
            switch (type) {
                case DrawingFillType.Automatic:
                    RegisterHistoryTarget(reader.ReadInt32(), DrawingFill.Automatic);
                    return DrawingFill.Automatic;
                case DrawingFillType.Group:
                    RegisterHistoryTarget(reader.ReadInt32(), DrawingFill.Group);
                    return DrawingFill.Group;
                case DrawingFillType.None:
                    RegisterHistoryTarget(reader.ReadInt32(), DrawingFill.None);
                    return DrawingFill.None;
                case DrawingFillType.Solid:
                    return ReadSolidFill();
                case DrawingFillType.Pattern:
                    return ReadPatternFill();
                case DrawingFillType.Gradient:
                    return ReadGradientFill();
                case DrawingFillType.Blip:
                    return ReadBlipFill();
                default:
                    return null;
            }
        }

        /// <summary>
        /// The history id comes first, then the color, which is read into the fill's existing Color
        /// object rather than replacing it.
        /// </summary>
        IDrawingFill ReadSolidFill() {
            DrawingSolidFill fill = new DrawingSolidFill(model);
            RegisterHistoryTarget(reader.ReadInt32(), fill);
            ReadDrawingColorCore(fill.Color);
            return fill;
        }

        /// <summary>
        /// Layout: history id, pattern type byte, foreground color, background color.
        /// </summary>
        IDrawingFill ReadPatternFill() {
            DrawingPatternFill fill = new DrawingPatternFill(model);
            RegisterHistoryTarget(reader.ReadInt32(), fill);
            fill.PatternType = (DrawingPatternType)reader.ReadByte();
            ReadDrawingColorCore(fill.ForegroundColor);
            ReadDrawingColorCore(fill.BackgroundColor);
            return fill;
        }

        /// <summary>
        /// Layout: history id, then the gradient type and flip bytes, the rotate-with-shape and
        /// scaled booleans, an Int32 angle, the fill rectangle and tile rectangle, and finally the
        /// gradient stops.
        /// </summary>
        IDrawingFill ReadGradientFill() {
            DrawingGradientFill fill = new DrawingGradientFill(model);
            RegisterHistoryTarget(reader.ReadInt32(), fill);
            fill.GradientType = (GradientType)reader.ReadByte();
            fill.Flip = (TileFlipType)reader.ReadByte();
            fill.RotateWithShape = reader.ReadBoolean();
            fill.Scaled = reader.ReadBoolean();
            fill.Angle = reader.ReadInt32();
            fill.FillRect = ReadRectangleOffset();
            fill.TileRect = ReadRectangleOffset();
            ReadGradientStops(fill.GradientStops);
            return fill;
        }

        /// <summary>
        /// Delegates to ReadBlipFillCore so the same blip fill layout can be read into a new fill
        /// here or into an existing DrawingBlipFill elsewhere.
        /// </summary>
        IDrawingFill ReadBlipFill() {
            DrawingBlipFill fill = new DrawingBlipFill(model);
            ReadBlipFillCore(fill);
            return fill;
        }

        /// <summary>
        /// Layout: history id, fill info index, tile info index, source rectangle, fill rectangle,
        /// and then the nested blip. The values are set through the Core setters.
        /// </summary>
        void ReadBlipFillCore(DrawingBlipFill blipFill) {
            RegisterHistoryTarget(reader.ReadInt32(), blipFill);
            blipFill.AssignFillInfoIndex(reader.ReadInt32());
            blipFill.AssignTileInfoIndex(reader.ReadInt32());
            blipFill.SetSourceRectangleCore(ReadRectangleOffset());
            blipFill.SetFillRectangleCore(ReadRectangleOffset());
            ReadBlip(blipFill.Blip);
        }

        /// <summary>
        /// C# evaluates constructor arguments left to right, so the four Int32 values are passed in
        /// exactly their stream order.
        /// </summary>
        RectangleOffset ReadRectangleOffset() {
            return new RectangleOffset(reader.ReadInt32(),
                                       reader.ReadInt32(),
                                       reader.ReadInt32(),
                                       reader.ReadInt32());
        }

        /// <summary>
        /// Layout: history id, embedded flag, compression byte, link string, image id, and then the
        /// image itself. The compression state is cast through int because it is stored as a single
        /// byte.
        /// </summary>
        void ReadBlip(DrawingBlip blip) {
            RegisterHistoryTarget(reader.ReadInt32(), blip);
            blip.SetEmbeddedCore(reader.ReadBoolean());
            blip.SetCompressionStateCore((CompressionState)(int)reader.ReadByte());
            blip.SetLinkCore(ReadUnicodeString());
            // The image id comes before the image data in the stream but can be registered only
            // once the image is read. The image comes from ReadNullableOfficeImage and may be
            // null.
            int imageID = reader.ReadInt32();
            OfficeImage image = ReadNullableOfficeImage();
            RegisterHistoryTarget(imageID, image);
            blip.SetImageCore(image);
            ReadDrawingEffects(blip.Effects);
        }

        /// <summary>
        /// The history id and the count are read first. ClearCore then empties the collection so it
        /// holds only the effects from the stream. A null effect is skipped, but its bytes are
        /// still consumed, so the collection can end up with fewer effects than count.
        /// </summary>
        void ReadDrawingEffects(DrawingEffectCollection collection) {
            RegisterHistoryTarget(reader.ReadInt32(), collection);
            int count = reader.ReadInt32();
            collection.ClearCore();
            for (int i = 0; i < count; ++i) {
                IDrawingEffect effect = ReadDrawingEffect();
                if (effect != null)
                    collection.AddInternal(effect);
            }
        }

        /// <summary>
        /// The id precedes the effect body in the stream, so it is read first, held, and registered
        /// only after ReadDrawingEffectCore has built the effect.
        /// </summary>
        IDrawingEffect ReadDrawingEffect() {
            int id = reader.ReadInt32();
            IDrawingEffect effect = ReadDrawingEffectCore();
            RegisterHistoryTarget(id, effect);
            return effect;
        }
    }
    #endregion
}
