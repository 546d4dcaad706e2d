/*
 * These destinations read the graphic content of a SpreadsheetML drawing and a few related leaf
 * elements. A graphic element hands off to graphicData, which records its uri attribute and routes
 * its chart, relIds, slicer, lockedCanvas and timeslicer children to destinations that share the
 * same DrawingObject. Chart references are resolved through the importer's relationships,
 * registered in its chart or chartex relation map, and placed on the current chartsheet or drawing
 * container. AlternateContentDestination picks a Choice or Fallback branch, and when it closes it
 * pops the choice namespace tables it pushed. The other classes convert anchor offsets from EMUs,
 * attach slicers and timelines as floating objects, and read cell protection flags.
 */
using System;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region GraphicDestination
	/// <summary>
	/// Handles only graphicData children and passes the DrawingObject it was given, unchanged, to
	/// the destination it creates for them.
	/// </summary>
	public class GraphicDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		readonly DrawingObject drawingObjectInfo;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("graphicData", OnGraphicData);
			return result;
		}
		public GraphicDestination(SpreadsheetMLBaseImporter importer, DrawingObject drawingObjectInfo)
			: base(importer) {
			this.drawingObjectInfo = drawingObjectInfo;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// The handlers are static, so they reach the instance through the importer's destination
		/// stack; the cast assumes this destination is on top while its child elements are being
		/// handled.
		/// </summary>
		static GraphicDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (GraphicDestination)importer.PeekDestination();
		}
		static Destination OnGraphicData(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new GraphicDataDestination(importer, GetThis(importer).drawingObjectInfo);
		}
		/// <summary>
		/// Built once and shared by all instances, because the handler table holds only static
		/// methods.
		/// </summary>
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
	}
	#endregion
	#region GraphicDataDestination
	public class GraphicDataDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		readonly DrawingObject drawingObjectInfo;
		/// <summary>
		/// Set when graphicData opens and read by OnChart, so a chart child sees the uri of the
		/// graphicData element that encloses it.
		/// </summary>
		string uri;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("chart", OnChart);
			result.Add("relIds", OnDiagramRelationships);
			result.Add("slicer", OnSlicer);
			result.Add("lockedCanvas", OnLockedCanvas);
			result.Add("timeslicer", OnTimeline);
			return result;
		}
		public GraphicDataDestination(SpreadsheetMLBaseImporter importer, DrawingObject drawingObjectInfo)
			: base(importer) {
			this.drawingObjectInfo = drawingObjectInfo;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		static GraphicDataDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (GraphicDataDestination)importer.PeekDestination();
		}
		static Destination OnChart(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			GraphicDataDestination thisInstance = GetThis(importer);
			// Only an exact match with the chartex namespace selects the ChartEx path. Any other
			// uri, or a missing one (null), produces a plain Chart.
			bool fromOldVersion = thisInstance.uri == "http://schemas.microsoft.com/office/drawing/2014/chartex";
			return new ChartRefDestination(importer, thisInstance.drawingObjectInfo, fromOldVersion);
		}
		static Destination OnDiagramRelationships(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new DiagramRelationshipsDestination(importer, GetThis(importer).drawingObjectInfo);
		}
		static Destination OnSlicer(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new DrawingSlicerDestination(importer, GetThis(importer).drawingObjectInfo);
		}
		static Destination OnTimeline(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new DrawingTimelineDestination(importer, GetThis(importer).drawingObjectInfo);
		}
		static Destination OnLockedCanvas(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new LockedCanvasDestination(importer, GetThis(importer).drawingObjectInfo);
		}
		/// <summary>
		/// Stores the uri before any child element is dispatched. A missing attribute leaves null.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			uri = reader.GetAttribute("uri");
		}
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
	}
	#endregion
	#region ChartRefDestination
	public class ChartRefDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly DrawingObject drawingObjectInfo;
		readonly bool isChartEx;
		public ChartRefDestination(SpreadsheetMLBaseImporter importer, DrawingObject drawingObjectInfo, bool isChartEx) : base(importer) {
			this.drawingObjectInfo = drawingObjectInfo;
			this.isChartEx = isChartEx;
		}
		/// <summary>
		/// An explicit cast, so an importer that is not a RelationBasedImporter fails with
		/// InvalidCastException on first use.
		/// </summary>
		internal RelationBasedImporter Importer { get { return (RelationBasedImporter)base.Importer; } }
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			// When the document does not allow charts, the element is skipped before its relation
			// id is read, so no drawing object is created or added.
			if (!Importer.DocumentModel.DocumentCapabilities.ChartsAllowed)
				return;
			string embedId = reader.GetAttribute("id", Importer.RelationsNamespace);
			// A missing or empty relationship id is reported as an invalid file instead of being
			// looked up.
			if (string.IsNullOrEmpty(embedId))
				Importer.ThrowInvalidFile("relationId is null or empty");
			// The resolved part path becomes the key under which the new chart object is
			// registered below.
			string path = Importer.LookupRelationTargetById(Importer.DocumentRelations, embedId, Importer.DocumentRootFolder, string.Empty);
			IDrawingObject drawingObject;
			if (isChartEx) {
				// The second argument is true when the chart element's own namespace is not the
				// chartex namespace. For example, graphicData with the chartex uri and a child in
				// another namespace gives a ChartEx with ImportedFromOldVersion set.
				drawingObject = CreateChartEx(path, reader.NamespaceURI != "http://schemas.microsoft.com/office/drawing/2014/chartex");
			} else {
				drawingObject = CreateChart(path);
			}
			// A chartsheet takes the object as its inner drawing object and selects it. Any other
			// container appends it to its DrawingObjects.
			if (Importer.CurrentDrawingObjectsContainer is Chartsheet) {
				Importer.CurrentChartsheet.SetInnerDrawingObject(drawingObject);
				Importer.CurrentChartsheet.SelectInnerDrawingObject();
			}
			else
				Importer.CurrentDrawingObjectsContainer.DrawingObjects.Add(drawingObject);
		}
		ChartEx CreateChartEx(string relationPath, bool importedFromOldVersion) {
			// Captures the choice namespace tables in effect at this point of the AlternateContent
			// nesting.
			ChartEx chartEx = new ChartEx(drawingObjectInfo, Importer.CurrentChoiceNamespaces);
			chartEx.ImportedFromOldVersion = importedFromOldVersion;
			// Keyed by the resolved part path, which links the chart part to this object.
			Importer.ChartExRelations.Add(relationPath, chartEx);
			return chartEx;
		}
		Chart CreateChart(string relationPath) {
			Chart chart = new Chart(drawingObjectInfo);
			Importer.ChartRelations.Add(relationPath, chart);
			return chart;
		}
	}
	#endregion
	#region DrawingColumnOffsetDestination
	public class DrawingColumnOffsetDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly AnchorReadingHelper readingHelper;
		public DrawingColumnOffsetDestination(SpreadsheetMLBaseImporter importer, AnchorReadingHelper readingHelper)
			: base(importer) {
			this.readingHelper = readingHelper;
		}
		/// <summary>
		/// The text is an integer count of EMUs, converted to float model units. Empty text fails
		/// the guard, non-numeric text makes Convert.ToInt32 throw FormatException, and values
		/// outside the int range throw OverflowException.
		/// </summary>
		public override bool ProcessText(XmlReader reader) {
			string stValue = reader.Value;
			Guard.ArgumentIsNotNullOrEmpty(stValue, "DrawingColOffsetValue");
			int value = Convert.ToInt32(stValue);
			float modelValue = Importer.DocumentModel.UnitConverter.EmuToModelUnitsF(value);
			readingHelper.ColOffset = modelValue;
			return true;
		}
	}
	#endregion
	#region DrawingRowOffsetDestination
	public class DrawingRowOffsetDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly AnchorReadingHelper readingHelper;
		public DrawingRowOffsetDestination(SpreadsheetMLBaseImporter importer, AnchorReadingHelper readingHelper)
			: base(importer) {
			this.readingHelper = readingHelper;
		}
		/// <summary>
		/// Same conversion as the column offset, stored as RowOffset instead.
		/// </summary>
		public override bool ProcessText(XmlReader reader) {
			string stValue = reader.Value;
			Guard.ArgumentIsNotNullOrEmpty(stValue, "DrawingRowOffsetValue");
			int value = Convert.ToInt32(stValue);
			float modelValue = Importer.DocumentModel.UnitConverter.EmuToModelUnitsF(value);
			readingHelper.RowOffset = modelValue;
			return true;
		}
	}
	#endregion
	#region AlternateContentDestination
	public class AlternateContentDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		readonly AlternateContentSupportedElementDestination parentDestination;
		/// <summary>
		/// Becomes true once a Choice has been accepted, so later Choice or Fallback siblings are
		/// skipped.
		/// </summary>
		bool hasProcessedChoice;
		/// <summary>
		/// Counts the namespace tables this block left on the importer's stack, so that closing
		/// pops exactly those.
		/// </summary>
		int pushedChoiceCount;
		/// <summary>
		/// Left empty because every child is dispatched by ProcessCurrentElement instead.
		/// </summary>
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			return result;
		}
		public AlternateContentDestination(SpreadsheetMLBaseImporter importer, AlternateContentSupportedElementDestination parentDestination)
			: base(importer) {
			this.parentDestination = parentDestination;
		}
		internal RelationBasedImporter Importer { get { return (RelationBasedImporter)base.Importer; } }
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		protected override Destination ProcessCurrentElement(XmlReader reader) {
			// After an accepted Choice, every later sibling is skipped unless the parent forces
			// fallback reading.
			if (hasProcessedChoice && !parentDestination.ForceFallbackReading)
				return new EmptyDestination<SpreadsheetMLBaseImporter>(Importer);
			parentDestination.IsAlternateContentProcessing = true;
			string localName = reader.LocalName;
			switch(localName) {
				case "Choice":
					parentDestination.IsFallbackProcessing = false;
					string requiredNamespaces = reader.GetAttribute("Requires");
					// A Choice without a Requires attribute is skipped and pushes nothing.
					if (requiredNamespaces is null)
						return new EmptyDestination<SpreadsheetMLBaseImporter>(Importer);
					ChoiceNamespaceTable choiceNamespaces = new ChoiceNamespaceTable();
					// Requires holds space-separated prefixes; a repeated prefix keeps its first
					// entry. For example, "c14 cx" yields two entries, each mapped to the
					// namespace URI the reader resolves for it.
					foreach (string rPrefix in requiredNamespaces.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries)) {
						if (!choiceNamespaces.ContainsKey(rPrefix))
							choiceNamespaces.Add(rPrefix, reader.LookupNamespace(rPrefix)); 
					}
					// The table is pushed before the check below and popped again if the check
					// rejects it. Otherwise it is counted and popped when the AlternateContent element closes.
					Importer.ChoiceNamespacesStack.Push(choiceNamespaces);
					if (!parentDestination.CheckSupportedNamespaces(choiceNamespaces.Values)) {
						Importer.ChoiceNamespacesStack.Pop();
						return new EmptyDestination<SpreadsheetMLBaseImporter>(Importer);
					}
					pushedChoiceCount++;
					hasProcessedChoice = true;
					// Returning the parent makes the Choice content parse as if it were directly
					// inside the parent element.
					return parentDestination;
				case "Fallback":
					// A Fallback runs no namespace check and does not set hasProcessedChoice.
					parentDestination.IsFallbackProcessing = true;
					return parentDestination;
				default:
					return new EmptyDestination<SpreadsheetMLBaseImporter>(Importer);
			}
		}
		public override void ProcessElementClose(XmlReader reader) {
			// The parent is notified before the stack is popped and before the processing flag is
			// cleared.
			parentDestination.AlternateContentClose();
			// Only the tables this block pushed are popped, so a block that pushed nothing (a
			// rejected Choice, a Choice without Requires, only a Fallback) leaves outer tables alone.
			for (; pushedChoiceCount > 0; pushedChoiceCount--)
				Importer.ChoiceNamespacesStack.Pop();
			parentDestination.IsAlternateContentProcessing = false;
		}
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
	}
	#endregion
	#region DrawingSlicerDestination
	public class DrawingSlicerDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly DrawingObject drawingObjectInfo;
		public DrawingSlicerDestination(SpreadsheetMLBaseImporter importer, DrawingObject drawingObjectInfo)
			: base(importer) {
			this.drawingObjectInfo = drawingObjectInfo;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string slicerName = Importer.GetWpSTXString(reader, "name");
			// The slicer is matched by name among the worksheet's slicers. The floating object is
			// added to the current container and also assigned back to the slicer, so each refers
			// to the other.
			Slicer slicer = drawingObjectInfo.Worksheet.Slicers.InnerList.Find(x => x.Name == slicerName);
			SlicerFloatingObject slicerFloatingObject = new SlicerFloatingObject(drawingObjectInfo, slicer);
			Importer.CurrentDrawingObjectsContainer.DrawingObjects.Add(slicerFloatingObject);
			slicer.FloatingObject = slicerFloatingObject; 
		}
	}
	#endregion
	#region DrawingTimelineDestination
	public class DrawingTimelineDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly DrawingObject drawingObjectInfo;
		public DrawingTimelineDestination(SpreadsheetMLBaseImporter importer, DrawingObject drawingObjectInfo)
			: base(importer) {
			this.drawingObjectInfo = drawingObjectInfo;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string timelineName = Importer.GetWpSTXString(reader, "name");
			// Matched by name among the worksheet's timelines and linked in both directions, like
			// slicers.
			Timeline timeline = drawingObjectInfo.Worksheet.Timelines.InnerList.Find(x => x.Name == timelineName);
			TimelineFloatingObject timelineFloatingObject = new TimelineFloatingObject(drawingObjectInfo, timeline);
			Importer.CurrentDrawingObjectsContainer.DrawingObjects.Add(timelineFloatingObject);
			timeline.FloatingObject = timelineFloatingObject;
		}
	}
	#endregion
	#region ExternalDefinedNamesDestination
	public class ExternalDefinedNamesDestination : DefinedNamesDestinationBase<Model.External.ExternalDefinedName> {
		public ExternalDefinedNamesDestination(SpreadsheetMLBaseImporter importer, IModelWorkbook workbook) : base(importer, workbook) {
		}
		/// <summary>
		/// Supplies the destination that the base class uses for external defined-name elements.
		/// </summary>
		protected internal override Destination GetDefinedNameDestination(SpreadsheetMLBaseImporter importer, IModelWorkbook workbook) {
			return new ExternalDefinedNameDestination(importer, workbook);
		}
	}
	#endregion
	#region CellProtectionDestination
	public class CellProtectionDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly ImportCellFormatInfo info;
		public CellProtectionDestination(SpreadsheetMLBaseImporter importer, ImportCellFormatInfo info)
			: base(importer) {
			Guard.ArgumentNotNull(info, "info");
			this.info = info;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// Each flag falls back to the current FormatFlagsInfo value, so a missing attribute
			// keeps the existing setting.
			info.IsHidden = Importer.GetWpSTOnOffValue(reader, "hidden", info.FormatFlagsInfo.Hidden);
			info.IsLocked = Importer.GetWpSTOnOffValue(reader, "locked", info.FormatFlagsInfo.Locked);
		}
	}
	#endregion
}
