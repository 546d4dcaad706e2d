/*
 * Rebuilds a worksheet or a chartsheet from a sequential binary stream by reading fields from the
 * shared `reader` in one fixed order. There are no markers between fields, so each method must
 * consume exactly the bytes, in the order, that the stream holds; reordering or skipping a read
 * shifts every later value. Most objects are read as an integer id followed by their data, and
 * `RegisterHistoryTarget` pairs that id with the new model object. Parts that hold formulas push a
 * worksheet or cell onto `model.DataContext` before decoding expressions and pop it in a `finally`
 * block.
 */
using System;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
    public partial class ModelImporter : IHistoryReader {
        /// <summary>
        /// Reads a worksheet part in a fixed sequence: properties, page breaks, view and selection
        /// state, columns, rows with their cells, then the formula, range, drawing, pivot and
        /// comment collections. The order of these calls is the stream layout and must not change.
        /// </summary>
        void ImportWorksheet(Worksheet sheet) {
            // Consumes the part header for the name "Worksheet" and the number 1 before any sheet
            // data is read.
            ReadPartHeader("Worksheet", 1);
            ReadWorksheetProperties(sheet);
            // Column breaks come before row breaks, and both use the same id, count and
            // integer-list layout.
            ReadPageBreaks(sheet.ColumnBreaks);
            ReadPageBreaks(sheet.RowBreaks);
            // These three objects read their own data directly from the shared reader.
            sheet.ActiveView.Read(reader);
            sheet.Selection.Read(reader);
            sheet.ReferenceEditSelection.Read(reader);
            // Columns and rows are read before the formula and range collections that follow them.
            ReadColumns(sheet);
            ReadRows(sheet);
            ReadArrayFormulaRanges(sheet);
            ReadSharedFormulas(sheet);
            ReadMergedCells(sheet);
            ReadHyperlinks(sheet);
            ReadComments(sheet);
            ReadProtectedRanges(sheet);
            ReadDataValidations(sheet);
            ReadIgnoredErrors(sheet);
            ReadConditionalFormattings(sheet);
            ReadAutoFilter(sheet);
            ReadTables(sheet);
            ReadCustomCellInplaceEditors(sheet);
            ReadVmlDrawing(sheet);
            ReadDrawingObjects(sheet);
            ReadSparklineGroups(sheet);
            ReadScenarios(sheet);
            ReadPivotTables(sheet);
            ImportQueryTables(sheet);
            ReadThreadedComments(sheet);
        }

        /// <summary>
        /// Reads a chartsheet: header, properties, selection and VML drawing, then exactly one
        /// drawing object. A type tag chooses between a classic `Chart` and a `ChartEx`. Any other
        /// tag throws `InvalidDataException`.
        /// </summary>
        void ImportChartsheet(Chartsheet sheet) {
            ReadPartHeader("Chartsheet", 1);
            ReadChartCheetProperties(sheet);
            sheet.Selection.Read(reader);
            ReadVmlDrawing(sheet);
            // The Int16 type tag and the Int32 id both come before the anchor data, so they are
            // read before the branch.
            DrawingObjectType type = (DrawingObjectType)reader.ReadInt16();
            int id = reader.ReadInt32();
            DrawingObject drawingObject = new DrawingObject(sheet);
            // The anchor is read into one fresh `DrawingObject`, and whichever chart type the tag
            // selects wraps it.
            ReadAnchorData(drawingObject);
            if (type == DrawingObjectType.Chart) {
                Chart chart = new Chart(drawingObject);
                // The id read before the anchor is registered against the chart itself, not
                // against the bare drawing object.
                RegisterHistoryTarget(id, chart);
                ReadDrawingObject(chart.DrawingObject);
                chart.SetIndexInitial(reader.ReadInt32());
                chart.SetStyleCore(reader.ReadInt32());
                ReadShapeProperties(chart.ShapeProperties);
                ReadTextProperties(chart.TextProperties);
                ReadPrintSettings(chart.PrintSettings);
                // The colour map override has its own history id, which comes before its content.
                // The object then reads its content itself.
                RegisterHistoryTarget(reader.ReadInt32(), chart.ColorMapOverride);
                chart.ColorMapOverride.Read(reader);
                ReadPlotArea(chart.PlotArea);
                ReadSurfaceOptions(chart.Floor);
                ReadSurfaceOptions(chart.SideWall);
                ReadSurfaceOptions(chart.BackWall);
                ReadView3DOptions(chart.View3D);
                ReadTitleOptions(chart.Title);
                ReadLegend(chart.Legend);
                ReadDataTableOptions(chart.DataTable);
                // The primary axis group is read before the secondary one, and both take the chart
                // as context.
                ReadAxisGroup(chart.PrimaryAxes, chart);
                ReadAxisGroup(chart.SecondaryAxes, chart);
                ReadChartViews(chart.Views);
                chart.Antialiasing = (ChartAntialiasing)reader.ReadByte();
                chart.SeriesDirection = (ChartViewSeriesDirection)reader.ReadByte();
                ReadChartPivotFormats(chart);
                ReadChartPivotSource(chart);
                chart.ExternalData.Id = ReadUnicodeString();
                chart.ExternalData.AutoUpdate = reader.ReadBoolean();
                sheet.SetInnerDrawingObject(chart);
            } else if (type == DrawingObjectType.ChartEx) {
                ChartEx chartEx = new ChartEx(drawingObject);
                RegisterHistoryTarget(id, chartEx);
                ReadDrawingObject(chartEx.DrawingObject);
                chartEx.SetIndexInitial(reader.ReadInt32());
                chartEx.ImportedFromOldVersion = reader.ReadBoolean();
                // The namespace table is stored as a count followed by string pairs. C# evaluates
                // arguments left to right, so in each pair the first string is the first argument
                // to `Add`.
                int length = reader.ReadInt32();
                for (int i = 0; i < length; i++)
                    chartEx.NamespaceTable.Add(ReadUnicodeString(), ReadUnicodeString());
                chartEx.Antialiasing = (ChartAntialiasing)reader.ReadByte();
                sheet.SetInnerDrawingObject(chartEx);
            } else
                throw new System.IO.InvalidDataException("Incorrect drawing type for chartsheet.");

        }

        /// <summary>
        /// Reads sheet-level properties. Most sub-objects follow the same pattern: an id passed to
        /// `RegisterHistoryTarget`, then an index passed to `SetIndexInitial`.
        /// </summary>
        void ReadWorksheetProperties(Worksheet sheet) {
            // The maximum column count comes before the maximum row count.
            sheet.MaxColumnCount = reader.ReadInt32();
            sheet.MaxRowCount = reader.ReadInt32();
            WorksheetProperties properties = sheet.Properties;
            properties.CodeName = ReadUnicodeString();
            properties.TabColorIndex = reader.ReadInt32();
            ReadSheetFormatProperties(properties.FormatProperties);
            RegisterHistoryTarget(reader.ReadInt32(), properties.Margins);
            properties.Margins.SetIndexInitial(reader.ReadInt32());
            ReadHeaderFooterOptions(properties.HeaderFooter);
            RegisterHistoryTarget(reader.ReadInt32(), properties.Protection);
            properties.Protection.SetIndexInitial(reader.ReadInt32());
            // Printer settings are a length-prefixed byte block. A length of zero or less stores
            // null, not an empty array, and consumes no further bytes.
            int length = reader.ReadInt32();
            if (length > 0)
                properties.PrinterSettings = reader.ReadBytes(length);
            else
                properties.PrinterSettings = null;
            properties.IsDialog = reader.ReadBoolean();
            RegisterHistoryTarget(reader.ReadInt32(), properties.GroupAndOutlineProperties);
            properties.GroupAndOutlineProperties.SetIndexInitial(reader.ReadInt32());
            RegisterHistoryTarget(reader.ReadInt32(), properties.PrintSetup);
            properties.PrintSetup.SetIndexInitial(reader.ReadInt32());
            properties.TransitionOptions.TransitionFormulaEntry = reader.ReadBoolean();
            properties.TransitionOptions.TransitionFormulaEvaluation = reader.ReadBoolean();
            // The id for the properties object itself comes late in the stream, after all its
            // sub-objects, so it is registered here and not at the start.
            RegisterHistoryTarget(reader.ReadInt32(), properties);
            properties.SetFilterMode(reader.ReadBoolean() );
        }

        /// <summary>
        /// Layout is id, a packed Int32, then default column width and default row height as
        /// singles.
        /// </summary>
        void ReadSheetFormatProperties(SheetFormatProperties properties) {
            RegisterHistoryTarget(reader.ReadInt32(), properties);
            properties.PackedValues = reader.ReadInt32();
            properties.SetDefaultColumnWidthCore(reader.ReadSingle());
            properties.SetDefaultRowHeightCore(reader.ReadSingle());
        }

        /// <summary>
        /// Layout is id, index, six strings in the order first, odd, even (header then footer each
        /// time), and then the picture collection.
        /// </summary>
        void ReadHeaderFooterOptions(HeaderFooterOptions options) {
            RegisterHistoryTarget(reader.ReadInt32(), options);
            options.SetIndexInitial(reader.ReadInt32());
            options.SetFirstHeaderCore(ReadUnicodeString());
            options.SetFirstFooterCore(ReadUnicodeString());
            options.SetOddHeaderCore(ReadUnicodeString());
            options.SetOddFooterCore(ReadUnicodeString());
            options.SetEvenHeaderCore(ReadUnicodeString());
            options.SetEvenFooterCore(ReadUnicodeString());
            ReadHFPictureCollection(options.Pictures);
        }

        /// <summary>
        /// Layout is the collection id, a count, and then that many pictures. Each picture is built
        /// for the collection's sheet.
        /// </summary>
        void ReadHFPictureCollection(HFPictureCollection collection) {
            RegisterHistoryTarget(reader.ReadInt32(), collection);
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                HFPicture item = ReadHFPicture(collection.Sheet);
                collection.AddCore(item);
            }
        }

        HFPicture ReadHFPicture(InternalSheetBase sheet) {
            // Arguments are evaluated left to right, so the image data comes before the Int16
            // header/footer type in the stream. The picture's id and index follow after it.
            HFPicture picture = new HFPicture(sheet, ReadOfficeImage(), (HeaderFooterType)reader.ReadInt16());
            RegisterHistoryTarget(reader.ReadInt32(), picture);
            picture.SetIndexInitial(reader.ReadInt32());
            picture.Title = ReadUnicodeString();
            picture.SetWidthCore(reader.ReadSingle());
            picture.SetHeightCore(reader.ReadSingle());
            return picture;
        }

        /// <summary>
        /// Layout is id, count, then that many Int32 break positions. These are appended to
        /// `InnerList` without clearing it first.
        /// </summary>
        void ReadPageBreaks(PageBreakCollection collection) {
            RegisterHistoryTarget(reader.ReadInt32(), collection);
            int length = reader.ReadInt32();
            for (int i = 0; i < length; i++)
                collection.InnerList.Add(reader.ReadInt32());
        }
        /// <summary>
        /// `InnerList` is cleared before loading, so the stream fully replaces any existing
        /// columns.
        /// </summary>
        void ReadColumns(Worksheet sheet) {
            ColumnCollection collection = sheet.Columns;
            RegisterHistoryTarget(reader.ReadInt32(), collection);
            collection.InnerList.Clear();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                Column column = ReadColumn(sheet);
                collection.InnerList.Add(column);
            }
            // Columns are added through `InnerList` directly, so the index lookup cache is reset
            // once after every column is in place.
            collection.ResetTryGetColumnIndexCache();
        }
        /// <summary>
        /// Layout is id, min, max, then the info, cell format and width indices. The id is read
        /// first but registered only after the column exists.
        /// </summary>
        Column ReadColumn(Worksheet sheet) {
            int id = reader.ReadInt32();
            int min = reader.ReadInt32();
            int max = reader.ReadInt32();
            Column column = new Column(sheet, min, max);
            RegisterHistoryTarget(id, column);
            column.AssignInfoIndex(reader.ReadInt32());
            column.AssignCellFormatIndex(reader.ReadInt32());
            column.AssignWidthIndex(reader.ReadInt32());
            return column;
        }

        /// <summary>
        /// Rows are stored in a leaf-based shiftable collection, and the target must be empty or an
        /// `InvalidOperationException` is thrown. Each leaf gives count, length and first and last
        /// inner index, then one presence byte per slot in that inclusive range. Example: first 2
        /// and last 4 means three bytes follow. Slots whose byte is nonzero hold a row, slots whose
        /// byte is zero stay empty, and slots 0 and 1 are never read.
        /// </summary>
        void ReadRows(Worksheet sheet) {
            IRowCollection collection = sheet.Rows;
            RegisterHistoryTarget(reader.ReadInt32(), collection);
            // Row visibility ranges come before the leaves.
            ReadRowsVisibility(collection.RowsVisibility);
            IShiftableCollectionIndexedAccess<Row> shiftableCollection = (IShiftableCollectionIndexedAccess<Row>)collection;
            if (shiftableCollection.Leafs.Count > 0)
                throw new InvalidOperationException("Target collection is not empty");
            int leafCount = reader.ReadInt32();
            for (int i = 0; i < leafCount; i++) {
                int count = reader.ReadInt32();
                int length = reader.ReadInt32();
                int firstInner = reader.ReadInt32();
                int lastInner = reader.ReadInt32();
                // The stream holds count before length, but the constructor takes length first.
                ShiftableCollectionLeafIndexedAccess<Row> leaf = new ShiftableCollectionLeafIndexedAccess<Row>(length, count);
                leaf.FirstInnerIndex = firstInner;
                leaf.LastInnerIndex = lastInner;
                shiftableCollection.Leafs.Add(leaf);
                for (int j = leaf.FirstInnerIndex; j <= leaf.LastInnerIndex; j++) {
                    if (reader.ReadByte() > 0)
                        leaf.InnerArray[j] = ReadRow(sheet);
                }
            }
            // The leaf index table is not resized. The stored length must equal the existing array
            // length, and the entries are then overwritten in place with pairs of Int16 values.
            LeafIndex[] indices = shiftableCollection.LeafIndices;
            int len = reader.ReadInt32();
            if (len != indices.Length)
                throw new InvalidOperationException("Shiftable collection structure is different");
            for (int i = 0; i < len; i++) {
                indices[i] = new LeafIndex(reader.ReadInt16(), reader.ReadInt16());
            }
        }

        /// <summary>
        /// Layout is id, position, packed byte, index, height, then the row's cells. The row is
        /// created at `pos` through the sheet before it is registered.
        /// </summary>
        Row ReadRow(Worksheet sheet) {
            int id = reader.ReadInt32();
            int pos = reader.ReadInt32();
            Row row = sheet.CreateRowCore(pos);
            RegisterHistoryTarget(id, row);
            row.PackedValues = reader.ReadByte();
            row.SetIndexInitial(reader.ReadInt32());
            row.SetHeightCore(reader.ReadSingle());
            ReadCells(row);
            return row;
        }

        /// <summary>
        /// Layout is id, count, then start and end pairs. Each pair is passed to
        /// `OnRowsVisibilityChange` with `true`.
        /// </summary>
        void ReadRowsVisibility(IRowsVisibility rowsVisibility) {
            RegisterHistoryTarget(reader.ReadInt32(), rowsVisibility.GetHistoryTarget());
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                int start = reader.ReadInt32();
                int end = reader.ReadInt32();
                rowsVisibility.OnRowsVisibilityChange(start, end, true);
            }
        }

        /// <summary>
        /// Uses the same leaf and presence-byte layout as rows, with an empty target required. Here
        /// each leaf's first Int32 is passed as the constructor's second argument, and no leaf
        /// index table follows.
        /// </summary>
        void ReadCells(Row row) {
            ICellCollection collection = row.Cells;
            IShiftableCollection<ICell> shiftableCollection = (IShiftableCollection<ICell>)collection;
            RegisterHistoryTarget(reader.ReadInt32(), shiftableCollection);
            if (shiftableCollection.Leafs.Count > 0)
                throw new InvalidOperationException("Target collection is not empty");
            int leafCount = reader.ReadInt32();
            for (int i = 0; i < leafCount; i++) {
                int id = reader.ReadInt32();
                int length = reader.ReadInt32();
                int first = reader.ReadInt32();
                int last = reader.ReadInt32();
                ShiftableCollectionLeaf<ICell> leaf = new ShiftableCollectionLeaf<ICell>(length, id);
                leaf.FirstInnerIndex = first;
                leaf.LastInnerIndex = last;
                shiftableCollection.Leafs.Add(leaf);
                for (int j = first; j <= last; j++)
                    if (reader.ReadByte() > 0)
                        leaf.InnerArray[j] = ReadCell(collection);
            }
        }

        /// <summary>
        /// Layout is id, position, then the cell content. The cell is created through its row's
        /// collection at that position.
        /// </summary>
        ICell ReadCell(ICellCollection collection) {
            int id = reader.ReadInt32();
            int position = reader.ReadInt32();
            ICell cell = collection.CreateNewCell(position);
            RegisterHistoryTarget(id, cell);
            ReadCellCore(cell);
            return cell;
        }

        /// <summary>
        /// Layout is a packed UInt32 format, a variant value, then an optional formula.
        /// </summary>
        void ReadCellCore(ICell cell) {
            cell.PackedFormat = reader.ReadUInt32();
            // Value assignment suppression is forced off while the value is assigned. The previous
            // setting is restored in `finally`, even if reading the value throws.
            bool prevSuppressCellValueAssignment = model.SuppressCellValueAssignment;
            model.SuppressCellValueAssignment = false;
            try {
                ((ICellBase)cell).AssignValueCore(ReadVariantValue());
            }
            finally {
                model.SuppressCellValueAssignment = prevSuppressCellValueAssignment;
            }

            // A formula length of zero or less means no `FormulaInfo` is created and no
            // recalculation flag follows. A positive length is followed by the formula bytes and
            // then one Boolean.
            int length = reader.ReadInt32();
            if (length > 0) {
                cell.FormulaInfo = new FormulaInfo(cell);
                cell.FormulaInfo.BinaryFormula = reader.ReadBytes(length);
                bool markedUpForRecalc = reader.ReadBoolean();
                if (markedUpForRecalc)
                    cell.FormulaInfo.MarkUpForRecalculationCalcChain();
            }
        }

        /// <summary>
        /// Layout is id, count, then array formulas, which are added without raising notifications.
        /// </summary>
        void ReadArrayFormulaRanges(Worksheet sheet) {
            ArrayFormulaCollection collection = sheet.ArrayFormulas;
            RegisterHistoryTarget(reader.ReadInt32(), collection);
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
                collection.AddWithoutNotifications(ReadArrayFormula(sheet, model.DataContext));
        }

        /// <summary>
        /// Each array formula is a length-prefixed binary blob. It is decoded against the sheet
        /// first, and only then is its owning cell set to the top-left cell of the decoded range
        /// (relative offset 0,0).
        /// </summary>
        ArrayFormula ReadArrayFormula(Worksheet sheet, WorkbookDataContext dataContext) {
            int id = reader.ReadInt32();
            int length = reader.ReadInt32();
            byte[] arrayFormula = reader.ReadBytes(length);
            ArrayFormula result = new ArrayFormula((ICell)null);
            result.InitializeFromBinary(arrayFormula, sheet);
            result.Cell = (ICell)result.Range.GetCellRelative(0, 0);
            RegisterHistoryTarget(id, result);
            return result;
        }

        /// <summary>
        /// No collection id precedes the count here. Each entry starts with a position key for
        /// `AddIntoSpecificPosition`, and `ReadSharedFormula` then reads the formula's own history
        /// id. The worksheet stays pushed for the whole loop and is popped in `finally`.
        /// </summary>
        void ReadSharedFormulas(Worksheet sheet) {
            SharedFormulaCollection collection = sheet.SharedFormulas;
            int count = reader.ReadInt32();
            WorkbookDataContext dataContext = model.DataContext;
            dataContext.PushCurrentWorksheet(sheet);
            try {
                for (int i = 0; i < count; i++) {
                    int id = reader.ReadInt32();
                    SharedFormula formula = ReadSharedFormula(sheet, dataContext);
                    collection.AddIntoSpecificPosition(id, formula);
                }
            }
            finally { dataContext.PopCurrentWorksheet(); }
        }

        SharedFormula ReadSharedFormula(Worksheet sheet, WorkbookDataContext dataContext) {
            int id = reader.ReadInt32();
            CellRange range = ReadCellRange(sheet);
            ParsedExpression expression = null;
            // The expression is decoded relative to the range's top-left cell, or to cell (0,0)
            // when the range is null.
            if (range == null) dataContext.PushCurrentCell(0, 0);
            else dataContext.PushCurrentCell(range.TopLeft);
            try {
                expression = ReadExpressionBinary();
            }
            finally { dataContext.PopCurrentCell(); }

            SharedFormula formula = new SharedFormula(expression, range);
            RegisterHistoryTarget(id, formula);
            return formula;
        }

        /// <summary>
        /// Merged cells have no ids: only a count and that many cell ranges.
        /// </summary>
        void ReadMergedCells(Worksheet sheet) {
            MergedCellCollection collection = sheet.MergedCells;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
                collection.AddCore(ReadCellRange(sheet));
        }

        /// <summary>
        /// Layout is id, count, then hyperlinks added through `AddInternal`.
        /// </summary>
        void ReadHyperlinks(Worksheet sheet) {
            ModelHyperlinkCollection collection = sheet.Hyperlinks;
            RegisterHistoryTarget(reader.ReadInt32(), collection);
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                ModelHyperlink hyperlink = ReadHyperlink(sheet);
                collection.AddInternal(hyperlink);
            }
        }
        /// <summary>
        /// Layout is id, range, URI string, absolute-URI flag, location, then tooltip.
        /// </summary>
        ModelHyperlink ReadHyperlink(Worksheet sheet) {
            int id = reader.ReadInt32();
            CellRange range = ReadCellRange(sheet);
            string uri = ReadUnicodeString();
            bool isAbsoluteUri = reader.ReadBoolean();
            string location = ReadUnicodeString();
            string toolTip = ReadUnicodeString();
            ModelHyperlink result = new ModelHyperlink(sheet, range, uri, isAbsoluteUri, location, toolTip);
            RegisterHistoryTarget(id, result);
            return result;
        }

        void ReadComments(Worksheet sheet) {
            CommentCollection collection = sheet.Comments;
            RegisterHistoryTarget(reader.ReadInt32(), collection);
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                Comment comment = ReadComment(sheet);
                collection.AddInternal(comment);
            }
        }

        /// <summary>
        /// Layout is id, two Int32 position values, author id, shape id, then a run count and that
        /// many runs. The two position values go to `CellPosition` in stream order.
        /// </summary>
        Comment ReadComment(Worksheet sheet) {
            int id = reader.ReadInt32();
            CellPosition position = new CellPosition(reader.ReadInt32(), reader.ReadInt32());
            int authorId = reader.ReadInt32();
            int shapeId = reader.ReadInt32();
            Comment comment = new Comment(sheet, position, authorId, shapeId);
            RegisterHistoryTarget(id, comment);
            int runCount = reader.ReadInt32();
            for (int i2 = 0; i2 < runCount; i2++) {
                CommentRun run = ReadCommentRun(sheet);
                comment.Runs.AddCore(run);
            }
            return comment;
        }

        /// <summary>
        /// Layout is id, text, then index.
        /// </summary>
        CommentRun ReadCommentRun(Worksheet sheet) {
            int id = reader.ReadInt32();
            string text = ReadUnicodeString();
            CommentRun run = new CommentRun(sheet, text);
            RegisterHistoryTarget(id, run);
            run.SetIndexInitial(reader.ReadInt32());
            return run;
        }

        /// <summary>
        /// Protected ranges carry no history ids. Each has a title, range and security descriptor,
        /// two optional credential blocks and an optional access flag. A `ProtectionCredentials`
        /// object is assigned even when both credential blocks are absent.
        /// </summary>
        void ReadProtectedRanges(Worksheet sheet) {
            ModelProtectedRangeCollection collection = sheet.ProtectedRanges;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                string title = ReadUnicodeString();
				CellRangeBase range = ReadCellRangeBase(sheet);
                ModelProtectedRange protectedRange = new ModelProtectedRange(title, range);
                protectedRange.SecurityDescriptor = ReadUnicodeString();
                ProtectionCredentials credentials = new ProtectionCredentials();
                // A password verifier is a Boolean presence flag, followed by a UInt16 only when
                // the flag is true.
                bool hasPasswordVerifierKey = reader.ReadBoolean();
                if (hasPasswordVerifierKey) {
                    ushort passwordVerifierKeyValue = reader.ReadUInt16();
                    ProtectionByPasswordVerifier passwordVerifierKey = new ProtectionByPasswordVerifier(passwordVerifierKeyValue);
                    credentials.RegisterPasswordVerifier(passwordVerifierKey);
                }
                // Cryptographic protection, when present, holds a length-prefixed salt, a
                // length-prefixed hash, a spin count and an Int32 algorithm type, in that order.
                bool hasCryptographicProtection = reader.ReadBoolean();
                if (hasCryptographicProtection) {
                    int saltLength = reader.ReadInt32();
                    byte[] saltData = reader.ReadBytes(saltLength);
                    int valueLength = reader.ReadInt32();
                    byte[] passwordHashValue = reader.ReadBytes(valueLength);
                    int spinCount = reader.ReadInt32();
                    HashAlgorithmType algorithmName = (HashAlgorithmType)reader.ReadInt32();
                    CryptographicProtectionInfo cryptographicProtection = new CryptographicProtectionInfo(saltData, passwordHashValue, spinCount, algorithmName);
                    credentials.RegisterCryptographicProtection(cryptographicProtection);
                }
                protectedRange.Credentials = credentials;
                // `InnerAccessGranted` has three states. A presence flag is followed by the value
                // only when the flag is true; otherwise the property is set to null.
                bool hasInnerAccessGranted = reader.ReadBoolean();
                if (hasInnerAccessGranted)
                    protectedRange.InnerAccessGranted = reader.ReadBoolean();
                else
                    protectedRange.InnerAccessGranted = null;
                collection.Add(protectedRange);
            }
        }

        /// <summary>
        /// Layout is id, count, then validations added through `AddInternal`.
        /// </summary>
        void ReadDataValidations(Worksheet sheet) {
            DataValidationCollection collection = sheet.DataValidations;
            RegisterHistoryTarget(reader.ReadInt32(), collection);
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                DataValidation validation = ReadDataValidation(sheet);
                collection.AddInternal(validation);
            }
        }

        /// <summary>
        /// Layout is id, range, index, then two binary expressions.
        /// </summary>
        DataValidation ReadDataValidation(Worksheet sheet) {
            int id = reader.ReadInt32();
            CellRangeBase range = ReadCellRangeBase(sheet);
            DataValidation validation = new DataValidation(range, sheet);
            RegisterHistoryTarget(id, validation);
            validation.SetIndexInitial(reader.ReadInt32());
            WorkbookDataContext dataContext = model.DataContext;
            // Both expressions are decoded with the sheet, relative-to-current-cell mode and the
            // range's top-left cell pushed. The three are popped in reverse order in `finally`.
            dataContext.PushCurrentWorksheet(sheet);
            dataContext.PushRelativeToCurrentCell(true);
            dataContext.PushCurrentCell(range.TopLeft);
            try {
                validation.SetExpression1Core(ReadExpressionBinary());
                validation.SetExpression2Core(ReadExpressionBinary());
            }
            finally {
                dataContext.PopCurrentCell();
                dataContext.PopRelativeToCurrentCell();
                dataContext.PopCurrentWorksheet();
            }
            return validation;
        }

        /// <summary>
        /// Layout is id, count, then ignored errors, each holding id, range and index.
        /// </summary>
        void ReadIgnoredErrors(Worksheet sheet) {
            IgnoredErrorCollection collection = sheet.IgnoredErrors;
            RegisterHistoryTarget(reader.ReadInt32(), collection);
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                IgnoredError error = ReadIgnoredError(sheet);
                collection.AddInternal(error);
            }
        }

        IgnoredError ReadIgnoredError(Worksheet sheet) {
            int id = reader.ReadInt32();
            CellRangeBase range = ReadCellRangeBase(sheet);
            IgnoredError error = new IgnoredError(sheet, range);
            RegisterHistoryTarget(id, error);
            error.SetIndexInitial(reader.ReadInt32());
            return error;
        }

        /// <summary>
        /// Layout is id, count, then conditional formattings added through `AddCore`.
        /// </summary>
        void ReadConditionalFormattings(Worksheet sheet) {
            ConditionalFormattingCollection collection = sheet.ConditionalFormattings;
            RegisterHistoryTarget(reader.ReadInt32(), collection);
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                ConditionalFormatting formatting = ReadConditionalFormatting(sheet);
                collection.AddCore(formatting);
            }
        }

        /// <summary>
        /// The range comes before the Int16 type tag that selects the type-specific reader.
        /// </summary>
        ConditionalFormatting ReadConditionalFormatting(Worksheet sheet) {
            int id = reader.ReadInt32();
			CellRangeBase cellRange = ReadCellRangeBase(sheet);
            bool isEmptyRange = cellRange == null;
            // A null range is replaced by a single-cell placeholder at (0,0) so the typed
            // constructors get a range. After reading, the formatting's range is set back to null
            // without recording history.
            if (isEmptyRange)
                cellRange = new CellRange(sheet, new CellPosition(0, 0), new CellPosition(0, 0));
            ConditionalFormatting formatting = null;
            ConditionalFormattingType conditionType = (ConditionalFormattingType)reader.ReadInt16();
            switch (conditionType) {
                case ConditionalFormattingType.ColorScale:
                    formatting = ReadColorScaleCF(sheet, cellRange);
                    break;
                case ConditionalFormattingType.DataBar:
                    formatting = ReadDataBarCF(sheet, cellRange);
                    break;
                case ConditionalFormattingType.IconSet:
                    formatting = ReadIconSetCF(sheet, cellRange);
                    break;
                case ConditionalFormattingType.Formula:
                    formatting = ReadFormulaCF(sheet, cellRange);
                    break;
            }
            if (isEmptyRange && formatting != null)
                formatting.SetCellRangeNoHistoryAndRebindComparer(null);
            RegisterHistoryTarget(id, formatting);
            return formatting;
        }

        /// <summary>
        /// After the common part come three pairs of point value index and colour index, for the
        /// low, middle and high points in that order.
        /// </summary>
        ConditionalFormatting ReadColorScaleCF(Worksheet sheet, CellRangeBase range) {
            ColorScaleConditionalFormatting colorScaleCF = new ColorScaleConditionalFormatting(sheet, range);
            ReadCommonCF(colorScaleCF);
            colorScaleCF.SetPointValueIndex(ColorScaleItemIndex.LowPoint, reader.ReadInt32());
            colorScaleCF.LowPointColorIndex = reader.ReadInt32();
            colorScaleCF.SetPointValueIndex(ColorScaleItemIndex.MiddlePoint, reader.ReadInt32());
            colorScaleCF.MiddlePointColorIndex = reader.ReadInt32();
            colorScaleCF.SetPointValueIndex(ColorScaleItemIndex.HighPoint, reader.ReadInt32());
            colorScaleCF.HighPointColorIndex = reader.ReadInt32();
            return colorScaleCF;
        }

        /// <summary>
        /// After the common part come five colour indices (axis, border, negative border, negative
        /// fill, fill), then the low and high bound indices.
        /// </summary>
        ConditionalFormatting ReadDataBarCF(Worksheet sheet, CellRangeBase range) {
            DataBarConditionalFormatting dataBarCF = new DataBarConditionalFormatting(sheet, range);
            ReadCommonCF(dataBarCF);
            dataBarCF.AxisColorIndex = reader.ReadInt32();
            dataBarCF.BorderColorIndex = reader.ReadInt32();
            dataBarCF.NegativeValueBorderColorIndex = reader.ReadInt32();
            dataBarCF.NegativeValueColorIndex = reader.ReadInt32();
            dataBarCF.ColorIndex = reader.ReadInt32();
            dataBarCF.SetBoundIndex(DataBarItemIndex.LowBound, reader.ReadInt32());
            dataBarCF.SetBoundIndex(DataBarItemIndex.HighBound, reader.ReadInt32());
            return dataBarCF;
        }

        /// <summary>
        /// The point count is updated from the common data before the points are read. Each stored
        /// value is then set at its position `i` through `SetPointValueIndexAndHoldValue`.
        /// </summary>
        ConditionalFormatting ReadIconSetCF(Worksheet sheet, CellRangeBase range) {
            IconSetConditionalFormatting iconSetCF = new IconSetConditionalFormatting(sheet, range);
            ReadCommonCF(iconSetCF);
            iconSetCF.UpdatePointsNumber();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                iconSetCF.SetPointValueIndexAndHoldValue(i, reader.ReadInt32());
            }
            return iconSetCF;
        }
    }
}
