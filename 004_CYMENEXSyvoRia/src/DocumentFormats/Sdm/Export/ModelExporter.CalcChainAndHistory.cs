/*
 * Serializes a spreadsheet document model into a binary stream. It covers the drawing objects
 * (form controls, SmartArt, slicers, timelines, extended charts, text boxes), the calculation
 * chain, the precedents trees used for dependency tracking, and the undo history together with the
 * objects it refers to. Export(Stream) first registers history so that each object an undo item
 * touches gets an integer id in historyTargets, then writes the parts in a fixed sequence.
 * WritePersistentId and IHistoryWriter.GetObjectId turn objects into those ids, or -1 when
 * unregistered. writtenObjects records which registered objects have already appeared, so
 * IHistoryWriter.WriteObject skips them.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Export {
	#region Using Directives

	using System;
	using System.IO;
	using System.Text;
	using System.Collections.Generic;
	using CYMENEX.Utils;
	using CYMENEX.Office.Drawing;
	using CYMENEX.Office.DrawingML;
	using CYMENEX.Office.History;
	using CYMENEX.Office.Utils;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.SyvoRia.Utils;

	#endregion

	public partial class ModelExporter : CYMENEX.SyvoRia.Model.IChartTextVisitor, CYMENEX.SyvoRia.Model.IAxisVisitor, CYMENEX.SyvoRia.Model.IChartViewVisitor, CYMENEX.SyvoRia.Model.ISeriesVisitor, CYMENEX.SyvoRia.Model.IDataReferenceVisitor, CYMENEX.Office.Drawing.IDrawingEffectVisitor, CYMENEX.Office.Drawing.IColorTransformVisitor, CYMENEX.Office.Drawing.IDrawingFillVisitor, CYMENEX.Office.Drawing.IDrawingText3DVisitor, CYMENEX.Office.DrawingML.IDrawingTextAutoFitVisitor, CYMENEX.Office.Drawing.IDrawingBulletVisitor, CYMENEX.Office.Drawing.IDrawingTextRunVisitor, CYMENEX.Office.Drawing.IPathInstructionWalker, CYMENEX.SyvoRia.Model.IDrawingObjectVisitor, CYMENEX.SyvoRia.Model.IChainPrecedentVisitor, CYMENEX.Office.History.IHistoryWriter, CYMENEX.SyvoRia.Model.IPivotCacheRecordValueVisitor, CYMENEX.SyvoRia.Model.IPivotCellDataFieldCalculationInfoVisitor {
		#region Fields
		readonly Dictionary<CYMENEX.SyvoRia.Model.AxisBase, int> axisIdTable = new Dictionary<CYMENEX.SyvoRia.Model.AxisBase, int>();
		readonly Stack<CYMENEX.SyvoRia.Model.GroupShape> groupShapes = new Stack<CYMENEX.SyvoRia.Model.GroupShape>();
		readonly Dictionary<CYMENEX.Office.Utils.OfficeImage, int> exportedImages = new Dictionary<CYMENEX.Office.Utils.OfficeImage, int>();
		readonly Dictionary<CYMENEX.SyvoRia.Model.PivotCache, int> exportedPivotCaches = new Dictionary<CYMENEX.SyvoRia.Model.PivotCache, int>();
		readonly ModelExporterOptions options = new ModelExporterOptions();
		/// <summary>
		/// Maps each registered object to its id, compared by reference rather than by Equals. Ids
		/// are handed out in registration order starting at 0.
		/// </summary>
		readonly Dictionary<object, int> historyTargets = new Dictionary<object, int>(new Utils.ObjectReferenceEqualityComparer<object>());
		/// <summary>
		/// Registered objects whose id has already been emitted, also compared by reference.
		/// </summary>
		readonly HashSet<object> writtenObjects = new HashSet<object>(new Utils.ObjectReferenceEqualityComparer<object>());
		readonly Dictionary<CYMENEX.SyvoRia.Model.VmlShape, int> vmlShapeIdTable = new Dictionary<CYMENEX.SyvoRia.Model.VmlShape, int>();
		#endregion
		/// <summary>
		/// The control type byte comes right after the id, and the ActiveX block is appended only
		/// when that type is ActiveX. The HasTextProperties flag always precedes the optional text
		/// properties.
		/// </summary>
		void IDrawingObjectVisitor.Visit(FormControlBase formControl) {
			WritePersistentId(formControl);
			FormControlType type = formControl.FormControlType;
			writer.Write((byte)type);
			WriteAnchorData(formControl);
			WriteDrawingObject(formControl.DrawingObject);
			writer.Write(formControl.Index);
			WriteShapeProperties(formControl.ShapeProperties);
			writer.Write(formControl.HasTextProperties);
			if (formControl.HasTextProperties)
				WriteTextProperties(formControl.TextProperties);
			WriteFormControlProperties(formControl.Properties, formControl.Worksheet);
			if (type == FormControlType.ActiveX)
				WriteActiveXFormControl((ActiveXFormControl)formControl);
		}
		/// <summary>
		/// Each dictionary is written as a count followed by its key/value pairs in enumeration
		/// order.
		/// </summary>
		void IDrawingObjectVisitor.Visit(SmartArtDiagram smartArt) {
			WritePersistentId(smartArt);
			WriteAnchorData(smartArt);
			WriteDrawingObject(smartArt.DrawingObject);
			writer.Write(smartArt.Index);
			WriteUnicodeString(smartArt.ColorsPart);
			WriteUnicodeString(smartArt.LayoutPart);
			WriteUnicodeString(smartArt.StylesPart);
			writer.Write(smartArt.DataParts.Count);
			foreach (KeyValuePair<string, string> item in smartArt.DataParts) {
				WriteUnicodeString(item.Key);
				WriteUnicodeString(item.Value);
			}
			WriteUnicodeString(smartArt.DataModelExtensionMinVersion);
			WriteUnicodeString(smartArt.DataModelExtensionPart);
			writer.Write(smartArt.Images.Count);
			foreach (KeyValuePair<string, CYMENEX.Office.Utils.OfficeImage> item in smartArt.Images) {
				WriteUnicodeString(item.Key);
				WriteOfficeImage(item.Value);
			}
		}
		void IDrawingObjectVisitor.Visit(SlicerFloatingObject slicer) {
			WritePersistentId(slicer);
			WriteAnchorData(slicer);
			WriteDrawingObject(slicer.DrawingObject);
			writer.Write(slicer.Index);
		}
		void IDrawingObjectVisitor.Visit(TimelineFloatingObject timeline) {
			WritePersistentId(timeline);
			WriteAnchorData(timeline);
			WriteDrawingObject(timeline.DrawingObject);
			writer.Write(timeline.Index);
		}
		void IDrawingObjectVisitor.Visit(ChartEx chartEx) {
			WritePersistentId(chartEx);
			WriteAnchorData(chartEx);
			WriteDrawingObject(chartEx.DrawingObject);
			writer.Write(chartEx.Index);
			WriteShapeProperties(chartEx.ShapeProperties);
			WriteTextProperties(chartEx.TextProperties);
			WritePrintSettings(chartEx.PrintSettings);
			// The color map override gets its own persistent id before writing its contents
			// through its Write method.
			WritePersistentId(chartEx.ColorMapOverride);
			chartEx.ColorMapOverride.Write(writer);
			WriteFormatOverrides(chartEx.FormatOverrides);
			WriteTitleEx(chartEx.Title);
			WriteLegendEx(chartEx.Legend);
			WritePlotAreaEx(chartEx.PlotArea);
			WriteAxisExCollection(chartEx.Axes);
			WriteSeriesExCollection(chartEx.Series);
			WriteDataExCollection(chartEx.Data);
			WriteExternalDataEx(chartEx.ExternalData);
			WriteChartStyle(chartEx.Style);
			writer.Write(chartEx.ImportedFromOldVersion);
			writer.Write(chartEx.NamespaceTable.Count);
			foreach (KeyValuePair<string, string> item in chartEx.NamespaceTable) {
				WriteUnicodeString(item.Key);
				WriteUnicodeString(item.Value);
			}
			writer.Write((byte)chartEx.Antialiasing);
		}
		void IDrawingObjectVisitor.Visit(SimpleTextBox simpleTextBox) {
			WritePersistentId(simpleTextBox);
			WriteAnchorData(simpleTextBox);
			WriteDrawingObject(simpleTextBox.DrawingObject);
			writer.Write(simpleTextBox.Index);
			writer.Write(simpleTextBox.HasTextProperties);
			if (simpleTextBox.HasTextProperties)
				WriteTextProperties(simpleTextBox.TextProperties);
		}
		/// <summary>
		/// While the three formulas are written, the worksheet is pushed as the current worksheet
		/// of the data context. The finally block pops it even if writing throws, keeping the
		/// push/pop pairs balanced. With a null worksheet nothing is pushed, and the formulas use
		/// whatever worksheet is already current.
		/// </summary>
		private void WriteFormControlProperties(FormControlProperties properties, Worksheet worksheet) {
			WritePersistentId(properties);
			writer.Write((byte)properties.ObjectType);
			writer.Write(properties.PackedValues);
			writer.Write((byte)properties.Checked);
			writer.Write(properties.DropLines);
			writer.Write((byte)properties.DropStyle);
			writer.Write(properties.DX);
			writer.Write(properties.Increment);
			writer.Write(properties.Min);
			writer.Write(properties.Max);
			writer.Write(properties.Value);
			writer.Write(properties.Page);
			writer.Write(properties.Selection);
			writer.Write((byte)properties.SelectionType);
			writer.Write((byte)properties.TextHAlign);
			writer.Write((byte)properties.TextVAlign);
			writer.Write((byte)properties.ClipboardFormat);
			WriteVmlMultiSelectedItems(properties.SelectedItems);
			WriteUnicodeString(properties.AltText);
			if (worksheet != null) worksheet.DataContext.PushCurrentWorksheet(worksheet);
			try {
				WriteNullableExpressionBinary(properties.FormulaMacro);
				WriteNullableExpressionBinary(properties.LinkedFormula);
				WriteNullableExpressionBinary(properties.ListItemsSourceRangeFormula);
			} finally {
				if (worksheet != null) worksheet.DataContext.PopCurrentWorksheet();
			}
			WriteNullableOfficeImage(properties.Image);
		}
		/// <summary>
		/// Binary content is written as an int length followed by the bytes, and only when
		/// HasBinaryContent is true.
		/// </summary>
		private void WriteActiveXFormControl(ActiveXFormControl control) {
			writer.Write(control.ObjectId);
			ActiveXControlData controlData = control.ControlData;
			WriteUnicodeString(controlData.ClassId);
			WriteUnicodeString(controlData.ClassName);
			WriteUnicodeString(controlData.License);
			writer.Write((byte)controlData.Persistence);
			writer.Write(controlData.HasBinaryContent);
			if (controlData.HasBinaryContent) {
				writer.Write(controlData.BinaryContent.Length);
				writer.Write(controlData.BinaryContent);
			}
			WriteActiveXObjectProperties(controlData.ObjectProperties);
		}
		/// <summary>
		/// Recursion happens here: a property's font object writes its own property list through
		/// this same method.
		/// </summary>
		private void WriteActiveXObjectProperties(List<ActiveXObjectProperty> collection) {
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				ActiveXObjectProperty item = collection[i];
				WriteUnicodeString(item.Name);
				WriteUnicodeString(item.Value);
				writer.Write(item.HasFont);
				if (item.HasFont)
					WriteActiveXFontObject(item.Font);
				writer.Write(item.HasPicture);
				if (item.HasPicture)
					WriteActiveXPictureObject(item.Picture);
			}
		}
		private void WriteActiveXFontObject(ActiveXFontObject fontObject) {
			writer.Write((byte)fontObject.Persistence);
			writer.Write(fontObject.HasBinaryContent);
			if (fontObject.HasBinaryContent) {
				writer.Write(fontObject.BinaryContent.Length);
				writer.Write(fontObject.BinaryContent);
			}
			WriteActiveXObjectProperties(fontObject.ObjectProperties);
		}
		private void WriteActiveXPictureObject(ActiveXPictureObject pictureObject) {
			writer.Write(pictureObject.HasBinaryContent);
			if (pictureObject.HasBinaryContent) {
				writer.Write(pictureObject.BinaryContent.Length);
				writer.Write(pictureObject.BinaryContent);
			}
		}
		/// <summary>
		/// Writes -1 for null or unregistered objects. A registered object is also recorded in
		/// writtenObjects, so a later IHistoryWriter.WriteObject does not emit it again.
		/// </summary>
		private void WritePersistentId(object obj) {
			int id;
			if (obj == null || !historyTargets.TryGetValue(obj, out id))
				id = -1;
			writer.Write(id);
			if (id != -1 && !writtenObjects.Contains(obj))
				writtenObjects.Add(obj);
		}

		#region History

		/// <summary>
		/// No count is written first; Int32.MaxValue after the last cell ends the list. Cells never
		/// registered by history appear as -1.
		/// </summary>
		private void ExportCalculationChain() {
			WritePartHeader("CalculationChain", 1);
			CellsChain chain = model.CalculationChain.CellsChain;
			foreach (ICell cell in chain) {
				int historyId = HistoryWriter.GetObjectId(cell);
				writer.Write(historyId);
			}
			writer.Write(Int32.MaxValue);
		}

		/// <summary>
		/// When the count is 0, ExportDependenciesTreeCore is not called, so no calculation state
		/// byte follows. A reader must branch the same way.
		/// </summary>
		private void ExportDependenciesTree() {
			WritePartHeader("DependenciesTree", 1);
			ChainBasedCalculationLogic chainBasedLogic = model.CalculationChain.CalculationLogic as ChainBasedCalculationLogic;
			if (chainBasedLogic != null) {
				writer.Write(chainBasedLogic.PrecedentsTrees.Count);
				if (chainBasedLogic.PrecedentsTrees.Count > 0)
					ExportDependenciesTreeCore(chainBasedLogic);
			}
			else
				writer.Write(0);
		}

		/// <summary>
		/// After all key/tree pairs, the calculation state byte is written once.
		/// </summary>
		private void ExportDependenciesTreeCore(ChainBasedCalculationLogic chainBasedLogic) {
			foreach (KeyValuePair<int, CellPrecedentsRTree> kvp in chainBasedLogic.PrecedentsTrees) {
				writer.Write(kvp.Key);
				WritePrecedentsTree(kvp.Value);
			}
			writer.Write((byte)chainBasedLogic.CalculationState);
		}

		private void WritePrecedentsTree(CellPrecedentsRTree tree) {
			WriteCellSinglePrecedents(tree.CellSinglePrecedents);
			WriteRTree(tree.InnerTree);
		}

		private void WriteCellSinglePrecedents(Dictionary<CellKey, IChainPrecedent> cellSinglePrecedents) {
			writer.Write(cellSinglePrecedents.Count);
			foreach (KeyValuePair<CellKey, IChainPrecedent> kvp in cellSinglePrecedents) {
				WriteCellKey(kvp.Key);
				WriteIChainPrecedent(kvp.Value);
			}
		}
		private void WriteCellKey(CellKey key) {
			writer.Write(key.ToLong());
		}
		private void WriteIChainPrecedent(IChainPrecedent value) {
			value.Visit(this);
		}

		private void WriteRTree(Utils.Trees.RTree2D<IChainPrecedent> innerTree) {
			writer.Write(innerTree.Count);
			WriteRTreeNode(innerTree.Root);
		}

		/// <summary>
		/// Two flags precede each node: whether it exists, then whether it is an entry. For
		/// example, a null root writes a single false, while an entry writes true, true, its node
		/// data, then its precedent.
		/// </summary>
		private void WriteRTreeNode(Utils.Trees.Node node) {
			writer.Write(node != null);
			if (node != null) {
				if (node is Utils.Trees.Entry<Model.IChainPrecedent>) {
					writer.Write(true);
					WriteRTreeEntry((Utils.Trees.Entry<Model.IChainPrecedent>)node);
				}
				else {
					writer.Write(false);
					WriteRTreeNodeCore(node);
				}
			}
		}

		private void WriteRTreeEntry(Utils.Trees.Entry<IChainPrecedent> entry) {
			WriteRTreeNodeCore(entry);
			WriteIChainPrecedent(entry.Value);
		}

		/// <summary>
		/// A null Children list is written as 0 children. Children follow the node's bounds and
		/// leaf flag, depth-first.
		/// </summary>
		private void WriteRTreeNodeCore(Utils.Trees.Node node) {
			int childrenCount = node.Children == null ? 0 : node.Children.Count;
			writer.Write(childrenCount);
			writer.Write(node.ColumnIndex);
			writer.Write(node.RowIndex);
			writer.Write(node.Width);
			writer.Write(node.Height);
			writer.Write(node.IsLeaf);
			for (int i = 0; i < childrenCount; ++i)
				WriteRTreeNode(node.Children[i]);
		}

		/// <summary>
		/// Tag 5 is followed by the member count and each member, written recursively through this
		/// visitor. The hash set below uses the same tag, so the stream does not distinguish the
		/// two collection kinds.
		/// </summary>
		void IChainPrecedentVisitor.Visit(ChainPrecedentList list) {
			writer.Write((byte)5);
			writer.Write(list.Count);
			foreach (IChainPrecedent item in list) {
				item.Visit(this);
			}
		}
		void IChainPrecedentVisitor.Visit(ChainPrecedentHashSet hashSet) {
			writer.Write((byte)5);
			writer.Write(hashSet.Count);
			foreach (IChainPrecedent item in hashSet) {
				item.Visit(this);
			}
		}
		/// <summary>
		/// Tag 3: the source range, then the host shared formula's history id, which is -1 if
		/// unregistered.
		/// </summary>
		void IChainPrecedentVisitor.Visit(SharedFormulaEnlargedRangeChainPrecedent sharedFormulaEnlargedRangeChainPrecedent) {
			writer.Write((byte)3);
			WriteCellRangeWithSheet(sharedFormulaEnlargedRangeChainPrecedent.SourceRange);
			int historyId = HistoryWriter.GetObjectId(sharedFormulaEnlargedRangeChainPrecedent.HostSharedFormula);
			writer.Write(historyId);
		}
		void IChainPrecedentVisitor.Visit(ArrayFormulaRangeChainPrecedent arrayFormulaRangeChainPrecedent) {
			writer.Write((byte)4);
			WriteCellRangeWithSheet(arrayFormulaRangeChainPrecedent.Range);
		}
		void IChainPrecedentVisitor.Visit(RangeChainPrecedent rangeChainPrecedent) {
			writer.Write((byte)0);
			WriteCellRangeWithSheet(rangeChainPrecedent.Range);
		}
		void IChainPrecedentVisitor.Visit(ICell cell) {
			writer.Write((byte)0);
			int historyId = HistoryWriter.GetObjectId(cell);
			writer.Write(historyId);
		}
		void IChainPrecedentVisitor.Visit(SharedFormula sharedFormula) {
			writer.Write((byte)2);
			int historyId = HistoryWriter.GetObjectId(sharedFormula);
			writer.Write(historyId);
		}

		public ModelExporter(CYMENEX.SyvoRia.Model.DocumentModel model) {
			Guard.ArgumentNotNull(model, "model");
			this.model = model;
		}
		public ModelExporterOptions Options { get { return options; } }
		/// <summary>
		/// Built on first access by CreateHistoryTypeCodes and cached afterwards.
		/// </summary>
		internal Dictionary<Type, int> HistoryTypeCodes {
			get {
				if (historyTypeCodes == null)
					CreateHistoryTypeCodes();
				return historyTypeCodes;
			}
		}
		/// <summary>
		/// Built lazily the same way, by CreateObjectWriters.
		/// </summary>
		private Dictionary<Type, ObjectWriterInfo> ObjectWriters {
			get {
				if (objectWriters == null)
					CreateObjectWriters();
				return objectWriters;
			}
		}
		/// <summary>
		/// Returns this instance, so calls made through it reach the explicit IHistoryWriter
		/// implementations.
		/// </summary>
		private IHistoryWriter HistoryWriter { get { return this; } }
		internal Dictionary<object, int> HistoryTargets { get { return historyTargets; } }
		/// <summary>
		/// FileMode.Create overwrites an existing file. The stream allows concurrent readers and is
		/// closed when export ends.
		/// </summary>
		public void Export(string fileName) {
			using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read)) {
				Export(stream);
			}
		}
		/// <summary>
		/// State from any earlier export is cleared first. RegisterHistory must run before any part
		/// is written, because ids are looked up throughout. The finally block restores the data
		/// context settings and re-enables history, then clears the id tables even when an export
		/// fails.
		/// </summary>
		public void Export(System.IO.Stream stream) {
			exportedImages.Clear();
			historyTargets.Clear();
			writtenObjects.Clear();
			RegisterHistory();
			// Strings go through a UTF-16 encoder. The BinaryWriter is not disposed here, so the
			// caller's stream stays open.
			writer = new BinaryWriter(stream, Encoding.Unicode);
			model.History.DisableHistory();
			model.DataContext.SetImportExportSettings();
			try {
				WriteSignature();
				ExportDocumentCache();
				ExportDrawingCache();
				ExportStyleSheet();
				ExportSharedStrings();
				ExportWorkbookGlobals();
				ExportConnections();
				ExportPivotCaches();
				ExportWorksheets();
				WriteDefinedNames();
				ExportSlicerCaches();
				ExportSlicers();
				ExportTimelineCaches();
				ExportTimelines();
				ExportDocumentProperties();
				ExportVbaProject();
				ExportCustomXmlParts();
				ExportCustomUI();
				ExportCustomData();
				ExportDataModel();
				ExportCalculationChain();
				ExportDependenciesTree();
				ExportReferencesCollection();
				ExportCopiedRange();
				// The history objects part precedes the history items part, which refers to those
				// objects by id.
				ExportHistoryObjects();
				ExportHistory();
			}
			finally {
				model.DataContext.SetWorkbookDefinedSettings();
				model.History.EnableHistory();
				writer = null;
				exportedImages.Clear();
				historyTargets.Clear();
				writtenObjects.Clear();
			}
		}
		/// <summary>
		/// A flag says whether history follows. Indices are rebased to the undo window start. For
		/// example, with CurrentIndex 9 and UndoLevels 5, startIndex is 5, the written currentIndex
		/// is 4, and count is Count minus 5. Negative indices are written unchanged.
		/// </summary>
		private void ExportHistory() {
			WritePartHeader("History", 1);
			writer.Write(options.ExportHistory);
			if (!options.ExportHistory)
				return;
			DocumentHistory history = model.History;
			int startIndex = CalculateStartIndex(history.CurrentIndex);
			int currentIndex = history.CurrentIndex < 0 ? history.CurrentIndex : history.CurrentIndex - startIndex;
			int unmodifiedIndex = history.UnmodifiedIndex < 0 ? history.UnmodifiedIndex : history.UnmodifiedIndex - startIndex;
			int count = history.Count - startIndex;
			writer.Write(history.Modified);
			writer.Write(currentIndex);
			writer.Write(unmodifiedIndex);
			writer.Write(count);
			IHistoryWriter historyWriter = this;
			for (int i = startIndex; i < history.Count; i++) {
				HistoryItem item = history[i];
				int typeCode = historyWriter.GetTypeCode(item);
				this.writer.Write(typeCode);
				// Items with no type code are written as -1 with no payload.
				if (typeCode >= 0)
					item.Write(historyWriter);
			}
		}
		/// <summary>
		/// Each item in the undo window writes its objects and is told whether it lies after the
		/// current index. A final -1 ends the part.
		/// </summary>
		private void ExportHistoryObjects() {
			WritePartHeader("HistoryObjects", 1);
			writer.Write(options.ExportHistory);
			if (!options.ExportHistory)
				return;
			DocumentHistory history = model.History;
			int currentIndex = history.CurrentIndex;
			int startIndex = CalculateStartIndex(currentIndex);
			for (int i = startIndex; i < history.Count; i++) {
				HistoryItem item = history[i];
				item.WriteObjects(HistoryWriter, i > currentIndex);
			}
			writer.Write(-1);
		}
		/// <summary>
		/// For example, currentIndex 9 with UndoLevels 5 gives 5, while currentIndex 2 or -1 gives
		/// 0, so the window never starts before the first item.
		/// </summary>
		private int CalculateStartIndex(int currentIndex) {
			return Math.Max(0, currentIndex - options.UndoLevels + 1);
		}
		/// <summary>
		/// Ignoring null and repeats keeps ids dense: the nth distinct object gets id n-1.
		/// </summary>
		private void RegisterObjectCore(object obj) {
			if (obj == null || historyTargets.ContainsKey(obj))
				return;
			historyTargets.Add(obj, historyTargets.Count);
		}
		/// <summary>
		/// The lookup uses the exact runtime type, so a subclass needs its own entry. An object
		/// with no writer produces no bytes, not even a type code.
		/// </summary>
		private void WriteObjectCore(object obj) {
			if (obj == null)
				return;
			ObjectWriterInfo info;
			if (!ObjectWriters.TryGetValue(obj.GetType(), out info))
				return;
			writer.Write(info.TypeCode);
			info.Action(obj);
		}
		int IHistoryWriter.GetObjectId(object obj) {
			int id;
			if (obj != null) {
				if (historyTargets.TryGetValue(obj, out id))
					return id;
			}
			return -1;
		}
		int IHistoryWriter.GetTypeCode(HistoryItem historyItem) {
			int code;
			if (HistoryTypeCodes.TryGetValue(historyItem.GetType(), out code))
				return code;
			else
				return -1;
		}
		/// <summary>
		/// Walks outward from the direct parent, registering each ancestor, including the last one
		/// that is not itself a child object, and then the object. New ancestors therefore receive
		/// smaller ids than the object.
		/// </summary>
		void IHistoryWriter.RegisterObject(object obj) {
			for (ISpreadsheetChildObject child = obj as ISpreadsheetChildObject; child != null; child = child.Parent as ISpreadsheetChildObject) {
				RegisterObjectCore(child.Parent);
			}
			RegisterObjectCore(obj);
		}

		void IHistoryWriter.Write(byte[] buffer) {
			WriteByteArray(buffer);
		}
		void IHistoryWriter.Write(string value) {
			WriteUnicodeString(value);
		}
		void IHistoryWriter.Write(double value) {
			writer.Write(value);
		}
		void IHistoryWriter.Write(float value) {
			writer.Write(value);
		}
		void IHistoryWriter.Write(long value) {
			writer.Write(value);
		}
		void IHistoryWriter.Write(int value) {
			writer.Write(value);
		}
		void IHistoryWriter.Write(short value) {
			writer.Write(value);
		}
		void IHistoryWriter.Write(bool value) {
			writer.Write(value);
		}
		void IHistoryWriter.Write(byte value) {
			writer.Write(value);
		}
		/// <summary>
		/// Objects are pushed from the object outward through its ancestors, then a slicer's or
		/// timeline's cache and floating object. Popping reverses that order: floating object,
		/// cache, outermost ancestor, and finally the object. Objects already in writtenObjects are
		/// skipped.
		/// </summary>
		void IHistoryWriter.WriteObject(object obj) {
			Stack<object> stack = new Stack<object>();
			if (!writtenObjects.Contains(obj))
				stack.Push(obj);
			ISpreadsheetChildObject child = obj as ISpreadsheetChildObject;
			while (child != null) {
				if (!writtenObjects.Contains(child.Parent))
					stack.Push(child.Parent);
				child = child.Parent as ISpreadsheetChildObject;
			}
			Slicer slicer = obj as Slicer;
			Timeline timeline = obj as Timeline;
			if (slicer != null) {
				if (!writtenObjects.Contains(slicer.Cache))
					stack.Push(slicer.Cache);
				if (!writtenObjects.Contains(slicer.FloatingObject))
					stack.Push(slicer.FloatingObject);
			}
			else if (timeline != null) {
				if (!writtenObjects.Contains(timeline.Cache))
					stack.Push(timeline.Cache);
				if (!writtenObjects.Contains(timeline.FloatingObject))
					stack.Push(timeline.FloatingObject);
			}
			while (stack.Count > 0) {
				WriteObjectCore(stack.Pop());
			}
		}
		/// <summary>
		/// Registers the same window that ExportHistoryObjects and ExportHistory later write, using
		/// the same redo flag (i &gt; currentIndex), so their ids line up.
		/// </summary>
		void RegisterHistory() {
			if (!options.ExportHistory)
				return;
			DocumentHistory history = model.History;
			int currentIndex = history.CurrentIndex;
			int startIndex = CalculateStartIndex(currentIndex);
			for (int i = startIndex; i < history.Count; i++) {
				history[i].Register(this, i > currentIndex);
			}
		}
		#endregion
	}
}
