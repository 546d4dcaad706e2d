/*
 * Reads spreadsheet model parts from a sequential binary stream: form control and ActiveX data,
 * the calculation chain, the cell precedents trees, undo history, and the objects that history
 * refers to. Every method pulls fields from the shared reader in a fixed order, so each call order
 * here must match the order in which the data was written. Objects are registered under integer
 * ids in historyTargets as they are read. Later parts resolve references through GetObject, so the
 * parts that register cells, shared formulas and charts must be imported before the parts that
 * refer to them. The importer is also its own IHistoryReader, so history items read their payloads
 * from the same stream position.
 */
using CYMENEX.Office;
using CYMENEX.Office.History;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using CYMENEX.Export.Xl;
using CYMENEX.Export.Zip;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.NumberFormatting;
using CYMENEX.Office.Shapes;
using CYMENEX.SyvoRia.History;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Native;
using CYMENEX.SyvoRia.Utils.Trees;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
	public partial class ModelImporter : IHistoryReader {
		/// <summary>
		/// Picks the concrete form control class from the type value. Any value not listed in the
		/// switch yields null instead of throwing.
		/// </summary>
		FormControlBase CreateFormControl(FormControlType formControlType, DrawingObject drawingObject, Worksheet sheet, FormControlProperties properties) {
			switch (formControlType) {
				case FormControlType.Button:
					return new ButtonFormControl(drawingObject, sheet, properties);
				case FormControlType.ComboBox:
					return new ComboBoxFormControl(drawingObject, sheet, properties);
				case FormControlType.CheckBox:
					return new CheckBoxFormControl(drawingObject, sheet, properties);
				case FormControlType.SpinButton:
					return new SpinButtonFormControl(drawingObject, sheet, properties);
				case FormControlType.ListBox:
					return new ListBoxFormControl(drawingObject, sheet, properties);
				case FormControlType.OptionButton:
					return new OptionButtonFormControl(drawingObject, sheet, properties);
				case FormControlType.GroupBox:
					return new GroupBoxFormControl(drawingObject, sheet, properties);
				case FormControlType.Label:
					return new LabelFormControl(drawingObject, sheet, properties);
				case FormControlType.ScrollBar:
					return new ScrollBarFormControl(drawingObject, sheet, properties);
				case FormControlType.ActiveX:
					return new ActiveXFormControl(drawingObject, sheet, properties);
				default:
					return null;
			}
		}
		/// <summary>
		/// Field order is part of the format. The properties object is registered under the leading
		/// id first, and RegisterHistoryTarget ignores a negative id, so such properties stay
		/// unreachable by id.
		/// </summary>
		void ReadFormControlProperties(FormControlProperties properties, Worksheet worksheet) {
			RegisterHistoryTarget(reader.ReadInt32(), properties);
			// Enum-typed fields are stored as single bytes and cast directly, so an out-of-range
			// byte becomes an unnamed enum value rather than an error.
			properties.ObjectType = (ObjectType)reader.ReadByte();
			properties.PackedValues = reader.ReadInt32();
			properties.Checked = (CheckedState)reader.ReadByte();
			properties.DropLines = reader.ReadInt32();
			properties.DropStyle = (DropStyle)reader.ReadByte();
			properties.DX = reader.ReadInt32();
			properties.Increment = reader.ReadInt32();
			properties.Min = reader.ReadInt32();
			properties.Max = reader.ReadInt32();
			properties.Value = reader.ReadInt32();
			properties.Page = reader.ReadInt32();
			properties.Selection = reader.ReadInt32();
			properties.SelectionType = (SelectionType)reader.ReadByte();
			properties.TextHAlign = (XlHorizontalAlignment)reader.ReadByte();
			properties.TextVAlign = (XlVerticalAlignment)reader.ReadByte();
			properties.ClipboardFormat = (ClipboardFormat)reader.ReadByte();
			ReadVmlMultiSelectedItems(properties.SelectedItems);
			properties.AltText = ReadUnicodeString();
			// The three formulas are parsed with the worksheet pushed as the current sheet, so
			// references inside them resolve against it. With a null worksheet, parsing uses
			// whatever sheet is already current.
			if (worksheet != null)
				worksheet.DataContext.PushCurrentWorksheet(worksheet);
			try {
				properties.FormulaMacro = ReadNullableExpressionBinary();
				properties.LinkedFormula = ReadNullableExpressionBinary();
				properties.ListItemsSourceRangeFormula = ReadNullableExpressionBinary();
			}
			finally {
				// The pop sits in finally so a failed formula read still leaves the data context's
				// sheet stack balanced.
				if (worksheet != null)
					worksheet.DataContext.PopCurrentWorksheet();
			}
			// The image comes after the pop, so it is read outside the worksheet context.
			properties.Image = ReadNullableOfficeImage();
		}
		/// <summary>
		/// Layout: object id, class id, class name and license strings, persistence byte, an
		/// optional length-prefixed blob, then the property list.
		/// </summary>
		void ReadActiveXFormControl(ActiveXFormControl control) {
			control.ObjectId = reader.ReadInt32();
			ActiveXControlData data = control.ControlData;
			data.ClassId = ReadUnicodeString();
			data.ClassName = ReadUnicodeString();
			data.License = ReadUnicodeString();
			data.Persistence = (ActiveXPersistenceStyle)reader.ReadByte();
			bool hasBinaryContent = reader.ReadBoolean();
			// A false flag means no length follows, and BinaryContent keeps whatever value it
			// already had.
			if (hasBinaryContent) {
				int length = reader.ReadInt32();
				data.BinaryContent = reader.ReadBytes(length);
			}
			ReadActiveXObjectProperties(data.ObjectProperties);
		}
		/// <summary>
		/// Clears the target first, so the list ends up holding only the stream's entries. Each
		/// entry is name, value, an optional font and an optional picture, each font guarded by a
		/// flag byte.
		/// </summary>
		void ReadActiveXObjectProperties(List<ActiveXObjectProperty> collection) {
			collection.Clear();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				ActiveXObjectProperty property = new ActiveXObjectProperty();
				property.Name = ReadUnicodeString();
				property.Value = ReadUnicodeString();
				bool hasFont = reader.ReadBoolean();
				// Fonts carry their own property list and read it back through
				// ReadActiveXObjectProperties, so nesting of any depth is read recursively.
				if (hasFont)
					ReadActiveXFontObject(property.Font);
				bool hasPicture = reader.ReadBoolean();
				if (hasPicture)
					ReadActiveXPictureObject(property.Picture);
				collection.Add(property);
			}
		}
		void ReadActiveXFontObject(ActiveXFontObject fontObject) {
			fontObject.Persistence = (ActiveXPersistenceStyle)reader.ReadByte();
			bool hasBinaryContent = reader.ReadBoolean();
			if (hasBinaryContent) {
				int length = reader.ReadInt32();
				fontObject.BinaryContent = reader.ReadBytes(length);
			}
			ReadActiveXObjectProperties(fontObject.ObjectProperties);
		}
		/// <summary>
		/// Pictures store only the optional blob, with no persistence byte and no property list,
		/// unlike fonts.
		/// </summary>
		void ReadActiveXPictureObject(ActiveXPictureObject pictureObject) {
			bool hasBinaryContent = reader.ReadBoolean();
			if (hasBinaryContent) {
				int length = reader.ReadInt32();
				pictureObject.BinaryContent = reader.ReadBytes(length);
			}
		}
		/// <summary>
		/// Rebuilds the chain from scratch. The host formula of every array formula, taken sheet by
		/// sheet, goes first. Then come cell ids until the Int32.MaxValue sentinel. For example,
		/// the ids 5, 9 and MaxValue append the formula info of cells 5 and 9 after the array
		/// formula hosts.
		/// </summary>
		void ImportCalculationChain() {
			this.ReadPartHeader("CalculationChain", 1);
			CellsChain cellsChain = model.CalculationChain.CellsChain;
			cellsChain.Reset();
			foreach (Worksheet sheet in model.Sheets) {
				foreach (ArrayFormula af in (SimpleCollection<ArrayFormula>)sheet.ArrayFormulas)
					cellsChain.Add(af.HostFormulaInfo);
			}
			int id = reader.ReadInt32();
			while (id != Int32.MaxValue) {
				// The id must already be registered as a cell by an earlier part. Otherwise the
				// cast gives null and reading FormulaInfo throws.
				ICell cell = HistoryReader.GetObject(id) as ICell;
				cellsChain.Add(cell.FormulaInfo);
				id = reader.ReadInt32();
			}
		}
		/// <summary>
		/// A zero count returns at once, so no trees and no calculation state byte are read. The
		/// trees are read only when the calculation logic is chain-based.
		/// </summary>
		void ImportDependenciesTree() {
			this.ReadPartHeader("DependenciesTree", 1);
			int precedentsTreesCount = reader.ReadInt32();
			if (precedentsTreesCount == 0)
				return;
			ChainBasedCalculationLogic chainBasedLogic = model.CalculationChain.CalculationLogic as ChainBasedCalculationLogic;
			if (chainBasedLogic != null)
				ImportDependenciesTreeCore(precedentsTreesCount, chainBasedLogic);
		}
		/// <summary>
		/// Each tree is stored under the index that precedes it. The single CalculationState byte
		/// follows the last tree.
		/// </summary>
		private void ImportDependenciesTreeCore(int precedentsTreesCount, ChainBasedCalculationLogic chainBasedLogic) {
			for (int i = 0; i < precedentsTreesCount; i++) {
				int index = reader.ReadInt32();
				CellPrecedentsRTree tree = ReadCellPrecedentsRTree();
				chainBasedLogic.PrecedentsTrees.Add(index, tree);
			}
			chainBasedLogic.CalculationState = (CalculationState)reader.ReadByte();
		}
		/// <summary>
		/// A tree is stored as its dictionary of single-cell precedents followed by its R-tree, and
		/// it must be read in that order.
		/// </summary>
		CellPrecedentsRTree ReadCellPrecedentsRTree() {
			CellPrecedentsRTree tree = new CellPrecedentsRTree();
			ImportCellSinglePrecedents(tree.CellSinglePrecedents);
			ImportRTree(tree.InnerTree);
			return tree;
		}
		/// <summary>
		/// Uses Dictionary.Add, so a repeated cell key in the stream throws ArgumentException.
		/// </summary>
		void ImportCellSinglePrecedents(Dictionary<CellKey, IChainPrecedent> cellSinglePrecedents) {
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				CellKey key = ReadCellKey();
				IChainPrecedent value = ReadIChainPrecedent();
				cellSinglePrecedents.Add(key, value);
			}
		}
		/// <summary>
		/// A cell key is restored from one packed 64-bit value.
		/// </summary>
		CellKey ReadCellKey() {
			return new CellKey(reader.ReadInt64());
		}
		/// <summary>
		/// One tag byte selects the precedent kind. For example, tag 1 reads a sheet-qualified
		/// range and wraps it in a RangeChainPrecedent. An unknown tag throws InvalidDataException,
		/// because the size of the data that follows cannot be known.
		/// </summary>
		IChainPrecedent ReadIChainPrecedent() {
			byte typeNumber = reader.ReadByte();
			switch (typeNumber) {
				case 4:
					return ReadChainPrecedentArrayFormula();
				case 0:
					return ReadChainPrecedentCell();
				case 5:
					return ReadChainPrecedentList();
				case 1:
					return ReadChainPrecedentRange();
				case 2:
					return ReadChainPrecedentSharedFormula();
				case 3:
					return ReadChainPrecedentSharedFormulaEnlargedRange();
				default:
					throw new InvalidDataException();
			}
		}
		/// <summary>
		/// The range comes before the shared formula id, and the formula is resolved from earlier
		/// registered objects.
		/// </summary>
		IChainPrecedent ReadChainPrecedentSharedFormulaEnlargedRange() {
			CellRange range = ReadCellRangeWithSheet();
			int sharedFormulaId = reader.ReadInt32();
			SharedFormula sharedFormula = HistoryReader.GetObject(sharedFormulaId) as SharedFormula;
			return new SharedFormulaEnlargedRangeChainPrecedent(sharedFormula, range);
		}
		/// <summary>
		/// The shared formula object itself serves as the precedent. The result is null if the id
		/// was never registered.
		/// </summary>
		IChainPrecedent ReadChainPrecedentSharedFormula() {
			int sharedFormulaId = reader.ReadInt32();
			return HistoryReader.GetObject(sharedFormulaId) as SharedFormula;
		}
		IChainPrecedent ReadChainPrecedentRange() {
			CellRange range = ReadCellRangeWithSheet();
			return new RangeChainPrecedent(range);
		}
		/// <summary>
		/// Elements are read through ReadIChainPrecedent, so a list may contain nested lists. Each
		/// element is folded in with MergeWith rather than appended as is.
		/// </summary>
		IChainPrecedent ReadChainPrecedentList() {
			int count = reader.ReadInt32();
			ChainPrecedentList result = new ChainPrecedentList();
			for (int i = 0; i < count; i++) {
				IChainPrecedent precedent = ReadIChainPrecedent();
				result.MergeWith(precedent);
			}
			return result;
		}
		/// <summary>
		/// The registered cell is itself the precedent.
		/// </summary>
		IChainPrecedent ReadChainPrecedentCell() {
			int cellId = reader.ReadInt32();
			return HistoryReader.GetObject(cellId) as ICell;
		}
		IChainPrecedent ReadChainPrecedentArrayFormula() {
			CellRange range = ReadCellRangeWithSheet();
			return new ArrayFormulaRangeChainPrecedent(range);
		}
		/// <summary>
		/// Count is taken from the stream, not recomputed from the nodes read below.
		/// </summary>
		void ImportRTree(RTree2D<IChainPrecedent> innerTree) {
			innerTree.Count = reader.ReadInt32();
			innerTree.Root = ReadRtreeNode(null);
		}
		/// <summary>
		/// Node record: presence flag, leaf flag, child count, four bound values, root flag. Leaves
		/// become entries that carry a precedent. Inner nodes read childrenCount children depth
		/// first, in pre-order.
		/// </summary>
		Node ReadRtreeNode(Node parent) {
			bool notNull = reader.ReadBoolean();
			// An absent node consumes only its presence flag.
			if (!notNull)
				return null;
			bool isLeaf = reader.ReadBoolean();
			int childrenCount = reader.ReadInt32();
			int minXp1mX = reader.ReadInt32();
			int minYp1mY = reader.ReadInt32();
			int maxXm1mX = reader.ReadInt32();
			int maxYm1mY = reader.ReadInt32();
			bool isRoot = reader.ReadBoolean();
			Node result;
			if (isLeaf) {
				IChainPrecedent precedent = ReadIChainPrecedent();
				result = new Entry<IChainPrecedent>(minXp1mX, minYp1mY, maxXm1mX, maxYm1mY, precedent);
			}
			else {
				result = new Node(minXp1mX, minYp1mY, maxXm1mX, maxYm1mY, isRoot, childrenCount);
				for (int i = 0; i < childrenCount; i++)
					result.Children.Add(ReadRtreeNode(result));
			}
			result.Parent = parent;
			return result;
		}
		public ModelImporterOptions Options { get { return options; } }
		/// <summary>
		/// Created on first use and bound to this importer, so items it creates read through the
		/// same stream.
		/// </summary>
		internal HistoryItemFactory HistoryFactory {
			get {
				if (historyFactory == null)
					historyFactory = new HistoryItemFactory(model, this);
				return historyFactory;
			}
		}
		/// <summary>
		/// The code-to-reader table is built on first access.
		/// </summary>
		Dictionary<int, Action> ObjectReaders {
			get {
				if (objectReaders == null)
					CreateObjectReaders();
				return objectReaders;
			}
		}
		internal Dictionary<int, object> HistoryTargets { get { return historyTargets; } }
		/// <summary>
		/// Returns the importer typed as the interface, so its explicit IHistoryReader members can
		/// be called.
		/// </summary>
		IHistoryReader HistoryReader { get { return this; } }
		/// <summary>
		/// History is cleared before anything else, so the model ends with empty history when the
		/// stream has none or when the options turn history import off.
		/// </summary>
		void ImportHistory() {
			this.ReadPartHeader("History", 1);
			model.History.Clear();
			// If the stream flag is false, the options are not consulted. If import is disabled,
			// nothing after the flag is read here.
			if (!reader.ReadBoolean() || !options.ImportHistory)
				return;
			var history = model.History;
			bool modified = reader.ReadBoolean();
			int lastExecutedItemIndex = reader.ReadInt32();
			int unmodifiedItemIndex = reader.ReadInt32();
			int count = reader.ReadInt32();
			IHistoryReader statefulReader = this;
			for (int i = 0; i < count; i++) {
				HistoryItem item = statefulReader.CreateHistoryItem();
				if (item != null) {
					// Each item reads its own payload through this importer.
					item.Read(statefulReader);
					history.Items.Add(item);
				}
			}
			// Items with a negative type code are skipped, so fewer items than count may be added.
			// Both indices are clamped. For example, a stored index of 7 with 5 items added gives
			// 4. With no items, both indices become -1.
			history.CurrentIndex = Math.Min(lastExecutedItemIndex, history.Count - 1);
			history.UnmodifiedIndex = Math.Min(unmodifiedItemIndex, history.Count - 1);
			history.Modified = modified;
		}
		/// <summary>
		/// A negative id or a null object is ignored. A repeated id replaces the earlier object,
		/// because the indexer overwrites.
		/// </summary>
		void RegisterHistoryTarget(int id, object obj) {
			if (id < 0 || obj == null)
				return;
			historyTargets[id] = obj;
		}
		Worksheet GetTargetWorksheet() {
			int worksheetId = reader.ReadInt32();
			return model.Sheets.GetById(worksheetId);
		}
		/// <summary>
		/// A negative id means no worksheet, and no lookup is made.
		/// </summary>
		Worksheet GetTargetWorksheetOrNull() {
			int worksheetId = reader.ReadInt32();
			Worksheet result = null;
			if (worksheetId >= 0)
				result = model.Sheets.GetById(worksheetId);
			return result;
		}
		InternalSheetBase GetTargetSheetBase() {
			int sheetId = reader.ReadInt32();
			return model.SheetOrderCollection.GetById(sheetId);
		}
		/// <summary>
		/// Resolves through the registered objects. The result is null when the id is missing or
		/// the object is not a chart.
		/// </summary>
		IChart GetParentChart() {
			int id = reader.ReadInt32();
			return HistoryReader.GetObject(id) as IChart;
		}
		ISupportsInvalidate GetNotifyTarget() {
			int id = reader.ReadInt32();
			return HistoryReader.GetObject(id) as ISupportsInvalidate;
		}
		#region IHistoryReader
		/// <summary>
		/// A negative type code returns null and reads nothing else. Otherwise the version and
		/// block length follow and are passed to the factory.
		/// </summary>
		HistoryItem IHistoryReader.CreateHistoryItem() {
			int typeCode = reader.ReadInt32();
			if (typeCode >= 0) {
				int partVersion = reader.ReadInt32();
				int blockLength = reader.ReadInt32();
				return HistoryFactory.Create(typeCode, partVersion, blockLength);
			}
			return null;
		}
		/// <summary>
		/// An unknown id returns null instead of throwing, so callers that cast with as receive
		/// null.
		/// </summary>
		object IHistoryReader.GetObject(int id) {
			object obj;
			if (historyTargets.TryGetValue(id, out obj))
				return obj;
			else
				return null;
		}
		bool IHistoryReader.ReadBoolean() {
			return reader.ReadBoolean();
		}
		byte IHistoryReader.ReadByte() {
			return reader.ReadByte();
		}
		byte[] IHistoryReader.ReadBytes() {
			return ReadByteArray();
		}
		double IHistoryReader.ReadDouble() {
			return reader.ReadDouble();
		}
		short IHistoryReader.ReadInt16() {
			return reader.ReadInt16();
		}
		int IHistoryReader.ReadInt32() {
			return reader.ReadInt32();
		}
		long IHistoryReader.ReadInt64() {
			return reader.ReadInt64();
		}
		float IHistoryReader.ReadSingle() {
			return reader.ReadSingle();
		}
		/// <summary>
		/// History strings use the same string encoding as the rest of the stream.
		/// </summary>
		string IHistoryReader.ReadString() {
			return ReadUnicodeString();
		}
		void IHistoryReader.ReadObject(object obj) {
		}
		#endregion
		/// <summary>
		/// Reads objects, each prefixed with a type code, until a code of -1. No length precedes an
		/// object, so an unknown code cannot be skipped and throws InvalidOperationException.
		/// </summary>
		void ImportHistoryObjects() {
			this.ReadPartHeader("HistoryObjects", 1);
			if (!reader.ReadBoolean() || !options.ImportHistory)
				return;
			int typeCode = reader.ReadInt32();
			while (typeCode != -1) {
				Action action;
				if (ObjectReaders.TryGetValue(typeCode, out action))
					action();
				else
					throw new InvalidOperationException("Unknown type code. Unable to read object.");
				typeCode = reader.ReadInt32();
			}
		}
		/// <summary>
		/// Codes are not contiguous and are not in numeric order. Codes 90 and 91 share one reader.
		/// The lambdas wrap readers whose return values are discarded. Dictionary.Add rejects a
		/// repeated code.
		/// </summary>
		void CreateObjectReaders() {
			objectReaders = new Dictionary<int, Action>();
			objectReaders.Add(1, ReadCellObject);
			objectReaders.Add(2, ReadRowObject);
			objectReaders.Add(3, ReadColumnObject);
			objectReaders.Add(4, ReadTableColumnObject);
			objectReaders.Add(5, ReadTableObject);
			objectReaders.Add(6, ReadTableStyleObject);
			objectReaders.Add(7, ReadHyperlinkObject);
			objectReaders.Add(8, ReadCommentObject);
			objectReaders.Add(95, ReadThreadedCommentObject);
			objectReaders.Add(9, ReadCommentRunObject);
			objectReaders.Add(10, ReadDataValidationObject);
			objectReaders.Add(11, ReadIgnoredErrorObject);
			objectReaders.Add(12, ReadConditionalFormattingObject);
			objectReaders.Add(13, () => { ReadScenario(); });
			objectReaders.Add(14, () => { ReadInputCell(); });
			objectReaders.Add(15, ReadSparklineGroupObject);
			objectReaders.Add(16, ReadSparklineObject);
			objectReaders.Add(17, ReadHFPictureObject);
			objectReaders.Add(18, ReadCellRangeObject);
			objectReaders.Add(19, ReadFloatingObject);
			objectReaders.Add(20, ReadAxisObject);
			objectReaders.Add(21, ReadLegendEntryObject);
			objectReaders.Add(22, ReadChartViewObject);
			objectReaders.Add(23, ReadSeriesObject);
			objectReaders.Add(24, ReadDataLabelObject);
			objectReaders.Add(25, ReadDataPointObject);
			objectReaders.Add(26, ReadErrorBarsObject);
			objectReaders.Add(27, ReadTrendlineObject);
			objectReaders.Add(28, ReadBandFormatObject);
			objectReaders.Add(29, ReadShapePropertiesObject);
			objectReaders.Add(30, () => { ReadTextParagraph(); });
			objectReaders.Add(31, () => { ReadTextRun(); });
			objectReaders.Add(32, () => { ReadDrawingGradientStop(); });
			objectReaders.Add(33, ReadAdjustablePointObject);
			objectReaders.Add(34, ReadShapeConnectionObject);
			objectReaders.Add(35, ReadShapePathObject);
			objectReaders.Add(36, ReadShapeGuideObject);
			objectReaders.Add(37, ReadSharedFormulaObject);
			objectReaders.Add(77, ReadArrayFormulaObject);
			objectReaders.Add(38, () => { ReadExternalLink(); });
			objectReaders.Add(39, ReadAutoFilterColumnObject);
			objectReaders.Add(40, ReadSortConditionObject);
			objectReaders.Add(41, () => { ReadCustomFilter(); });
			objectReaders.Add(44, () => { ReadPivotCacheRecordValue(); });
			objectReaders.Add(42, ReadPivotTableObject);
			objectReaders.Add(45, ReadPivotCacheObject);
			objectReaders.Add(78, () => { ReadDefinedName(); });
			objectReaders.Add(63, () => { ReadPivotCacheCalculatedItem(); });
			objectReaders.Add(49, () => { ReadPivotCacheField(); });
			objectReaders.Add(50, ReadPivotDataFieldObject);
			objectReaders.Add(43, ReadPivotFieldObject);
			objectReaders.Add(51, ReadPivotItemObject);
			objectReaders.Add(52, ReadPivotFilterObject);
			objectReaders.Add(53, () => { ReadPivotAreaReference(); });
			objectReaders.Add(54, ReadPivotFormatObject);
			objectReaders.Add(55, ReadPivotConditionalFormatObject);
			objectReaders.Add(56, ReadPivotAreaObject);
			objectReaders.Add(57, ReadPivotChartFormatObject);
			objectReaders.Add(58, () => { ReadPivotHierarchy(); });
			objectReaders.Add(59, () => { ReadMemberProperty(); });
			objectReaders.Add(60, ReadChartPivotFormatObject);
			objectReaders.Add(61, ReadPivotFieldReferenceObject);
			objectReaders.Add(62, ReadPivotPageFieldObject);
			objectReaders.Add(74, ReadSlicerObject);
			objectReaders.Add(75, () => { ReadSlicerCache(); });
			objectReaders.Add(76, () => { ReadSlicerCacheItem(); });
			objectReaders.Add(79, ReadTimelineObject);
			objectReaders.Add(80, () => { ReadTimelineCache(); });
			objectReaders.Add(81, () => { ReadTimelineState(); });
			objectReaders.Add(83, () => { ReadTimelineRange(); });
			objectReaders.Add(46, () => { ReadChartDataReference(); });
			objectReaders.Add(47, () => { ReadDrawingFill(); });
			objectReaders.Add(48, ReadOfficeImageObject);
			objectReaders.Add(65, () => { ReadText3D(); });
			objectReaders.Add(66, () => { ReadTextAutoFit(); });
			objectReaders.Add(67, () => { ReadUnderlineFill(); });
			objectReaders.Add(68, () => { ReadStrokeUnderline(); });
			objectReaders.Add(64, () => { ReadBullet(); });
			objectReaders.Add(69, ReadChartTextObject);
			objectReaders.Add(70, () => { ReadTextTabStop(); });
			objectReaders.Add(71, () => { ReadColorTransform(); });
			objectReaders.Add(72, () => { ReadDrawingEffect(); });
			objectReaders.Add(73, ReadPathInstructionObject);
			objectReaders.Add(1002, ReadVmlShape);
			objectReaders.Add(84, ReadFormatOverrideObject);
			objectReaders.Add(85, ReadAxisExObject);
			objectReaders.Add(86, ReadSeriesExObject);
			objectReaders.Add(87, ReadDataPointExObject);
			objectReaders.Add(88, ReadDataLabelExObject);
			objectReaders.Add(89, ReadChartDataExObject);
			objectReaders.Add(90, ReadDataExDimensionObject);
			objectReaders.Add(91, ReadDataExDimensionObject);
			objectReaders.Add(92, ReadDataExLevelObject);
			objectReaders.Add(93, ReadDrawingColorObject);
			objectReaders.Add(94, ReadColorTransformCollectionObject);
		}
		/// <summary>
		/// Layout: worksheet id, row index, object id, column index. The cell is registered before
		/// its contents are read.
		/// </summary>
		void ReadCellObject() {
			Worksheet sheet = GetTargetWorksheet();
			int rowIndex = reader.ReadInt32();
			int id = reader.ReadInt32();
			int columnIndex = reader.ReadInt32();
			ICell cell = sheet.CreateCellCore(new CellPosition(columnIndex, rowIndex));
			RegisterHistoryTarget(id, cell);
			ReadCellCore(cell);
		}
		/// <summary>
		/// Layout: worksheet id, object id, index, packed byte, initial index, height, then the
		/// row's cells.
		/// </summary>
		void ReadRowObject() {
			Worksheet sheet = GetTargetWorksheet();
			int id = reader.ReadInt32();
			int index = reader.ReadInt32();
			Row row = new Row(index, sheet);
			RegisterHistoryTarget(id, row);
			row.PackedValues = reader.ReadByte();
			row.SetIndexInitial(reader.ReadInt32());
			row.SetHeightCore(reader.ReadSingle());
			ReadCells(row);
		}
		void ReadColumnObject() {
			Worksheet sheet = GetTargetWorksheet();
			ReadColumn(sheet);
		}
		void ReadTableColumnObject() {
			int tableId = reader.ReadInt32();
			Table table = HistoryReader.GetObject(tableId) as Table;
			ReadTableColumn(table);
		}
		void ReadTableObject() {
			Worksheet sheet = GetTargetWorksheet();
			ReadTable(sheet);
		}
		void ReadTableStyleObject() {
			ReadTableStyle();
		}
		void ReadHyperlinkObject() {
			Worksheet sheet = GetTargetWorksheet();
			ReadHyperlink(sheet);
		}
		void ReadCommentObject() {
			Worksheet sheet = GetTargetWorksheet();
			ReadComment(sheet);
		}
		void ReadCommentRunObject() {
			Worksheet sheet = GetTargetWorksheet();
			ReadCommentRun(sheet);
		}
		void ReadDataValidationObject() {
			Worksheet sheet = GetTargetWorksheet();
			ReadDataValidation(sheet);
		}
		void ReadIgnoredErrorObject() {
			Worksheet sheet = GetTargetWorksheet();
			ReadIgnoredError(sheet);
		}
		void ReadConditionalFormattingObject() {
			Worksheet sheet = GetTargetWorksheet();
			ReadConditionalFormatting(sheet);
		}
		void ReadSparklineGroupObject() {
			Worksheet sheet = GetTargetWorksheet();
			ReadSparklineGroup(sheet);
		}
		void ReadSparklineObject() {
			Worksheet sheet = GetTargetWorksheet();
			ReadSparkline(sheet);
		}
		void ReadHFPictureObject() {
			InternalSheetBase sheet = GetTargetSheetBase();
			ReadHFPicture(sheet);
		}
		/// <summary>
		/// Here the object id comes before the worksheet id, unlike the cell and row records.
		/// </summary>
		void ReadCellRangeObject() {
			int id = reader.ReadInt32();
			Worksheet sheet = GetTargetWorksheet();
			CellRange range = ReadCellRange(sheet);
			RegisterHistoryTarget(id, range);
		}
		/// <summary>
		/// When the parent group id resolves, that group is pushed onto groupShapes while the
		/// drawing object is read, and the finally block pops it. An unresolved id pushes nothing.
		/// </summary>
		void ReadFloatingObject() {
			Worksheet sheet = GetTargetWorksheet();
			int parentGroupshapeId = reader.ReadInt32();
			GroupShape parentGroup = HistoryReader.GetObject(parentGroupshapeId) as GroupShape;
			if (parentGroup != null)
				groupShapes.Push(parentGroup);
			try {
				ReadDrawingObjectCore(sheet);
			}
			finally {
				if (parentGroup != null)
					groupShapes.Pop();
			}
		}
		void ReadVmlShape() {
			Worksheet sheet = GetTargetWorksheet();
			VmlShape shape = new VmlShape(sheet);
			ReadVmlShape(shape);
		}
		/// <summary>
		/// The axis record holds the parent chart id and then a location byte, both passed on to
		/// ReadAxis.
		/// </summary>
		void ReadAxisObject() {
			IChart parentChart = GetParentChart();
			byte location = reader.ReadByte();
			ReadAxis(location, parentChart);
		}
		void ReadLegendEntryObject() {
			IChart parentChart = GetParentChart();
			ReadLegendEntry(parentChart);
		}
		void ReadChartViewObject() {
			IChart parentChart = GetParentChart();
			ReadChartView(parentChart);
		}
	}
}
