/*
 * Routes WordprocessingML elements for footnotes, note references, VBA macro data and charts to
 * destination classes, each handling one element and mapping child element names to further
 * destinations through a static table. A note's body is read into the note's own piece table,
 * which is pushed on open and popped on close before the note is registered by id, and separator
 * footnotes are accepted only for ids already collected by FootnoteSeparatorDestination. Charts
 * are loaded by gathering the chart part and its related data, color and style parts into a
 * package that a chart model service loads. OpenXmlMetroBlobImporter reuses the same packaging for
 * a standalone graphic-frame document, where the e2oholder, graphic, graphicData and chart chain
 * records the chart's relation id for use after the main document is read.
 */
#region usings

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Model;

#endregion

namespace CYMENEX.IxriVik.Import.OpenXml
{
	public class FootnotesDestination : ElementDestination
	{
		#region CreateElementHandlerTable (static)
		/// <summary>
		/// The only child mapped is footnote, each one getting a fresh FootnoteDestination.
		/// </summary>
		private static ElementHandlerTable CreateElementHandlerTable()
		{
			ElementHandlerTable result = new ElementHandlerTable();

			result.Add("footnote", OnFootNote);

			return result;
		}
		#endregion
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();

		public FootnotesDestination(WordProcessingMLBaseImporter importer)
			: base(importer)
		{
		}

		protected internal override ElementHandlerTable ElementHandlerTable
		{
			get { return handlerTable; }
		}

		protected static Destination OnFootNote(WordProcessingMLBaseImporter importer, XmlReader reader)
		{
			return new FootnoteDestination(importer);
		}
	}

	public class FootnoteSeparatorDestination : LeafElementDestination
	{
		public FootnoteSeparatorDestination(OpenXmlImporter importer)
			: base(importer)
		{
		}

		internal OpenXmlImporter Importer { get { return (OpenXmlImporter)base.Importer; } }
		
		/// <summary>
		/// Collects the separator's id on the importer; CanAddFootnote later accepts a non-normal
		/// footnote only when its id is in this set, so these ids must be gathered before the
		/// footnotes are read. Elements without an id add nothing.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader)
		{
			string id = reader.GetAttribute("id", Importer.WordProcessingNamespaceConst);
			if (!string.IsNullOrEmpty(id))
				Importer.FootnoteSeparatorId.Add(id);
		}
	}

	/// <summary>
	/// Imports the body of one note of type T into the piece table of the newly created note.
	/// </summary>
	public abstract class NoteDestinationBase<T> : BodyDestinationBase where T : Note
	{
		string id;
		T note;

		protected NoteDestinationBase(WordProcessingMLBaseImporter importer)
			: base(importer)
		{
		}

		#region CreateElementHandlerTable (static)
		/// <summary>
		/// Note bodies accept the same block-level content as the main body, except that paragraphs
		/// come from the importer's own paragraph destination.
		/// </summary>
		private static ElementHandlerTable CreateElementHandlerTable()
		{
			ElementHandlerTable result = new ElementHandlerTable();

			result.Add("p", OnParagraph);

			result.Add("tbl", BodyDestinationBase.OnTable);

			result.Add("bookmarkStart", BodyDestinationBase.OnBookmarkStart);
			result.Add("bookmarkEnd", BodyDestinationBase.OnBookmarkEnd);

			result.Add("permStart", BodyDestinationBase.OnRangePermissionStart);
			result.Add("permEnd", BodyDestinationBase.OnRangePermissionEnd);

			result.Add("sdt", BodyDestinationBase.OnStructuredDocument);

			result.Add("oMathPara", BodyDestinationBase.OnMathParagraph);
			result.Add("oMath", BodyDestinationBase.OnMath);

			result.Add("customXml", BodyDestinationBase.OnCustomXml);
			return result;
		}
		#endregion
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }

		/// <summary>
		/// A missing type attribute means a normal note. The note's piece table becomes the
		/// importer's current piece table until ProcessElementClose pops it.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader)
		{
			NoteType type = Importer.GetWpEnumValue(reader, "type", Export.OpenXml.WordProcessingMLBaseExporter.noteTypeTable, NoteType.Normal);
			note = CreateNote(type);
			PieceTable pieceTable = note.PieceTable;
			Importer.PushCurrentPieceTable(pieceTable);
			id = reader.GetAttribute("id", Importer.WordProcessingNamespaceConst);
		}
		/// <summary>
		/// The finishing steps for the last paragraph, pending bookmarks, range permissions, move
		/// revision bookmarks, tables and hyperlink styles all run before the pop, and the note is
		/// passed to AddNote only after it.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader)
		{
			PieceTable.FixLastParagraph();
			Importer.InsertBookmarks();
			Importer.InsertRangePermissions();
			Importer.InsertMoveFromRevisionBookmarks();
			Importer.InsertMoveToRevisionBookmarks();
			PieceTable.FixTables();
			PieceTable.CalculateRunsWithSurrogateHyperlinkStyle();
			Importer.PopCurrentPieceTable();
			AddNote(note, id);
		}
		/// <summary>
		/// Subclasses create the note for the given type and decide whether and where to store it;
		/// the id is null when the attribute is absent.
		/// </summary>
		protected internal abstract T CreateNote(NoteType type);
		protected internal abstract void AddNote(T note, string id);

		static Destination OnParagraph(WordProcessingMLBaseImporter importer, XmlReader reader)
		{
			return importer.CreateParagraphDestination();
		}
	}
	public class FootnoteDestination : NoteDestinationBase<Footnote>
	{
		public FootnoteDestination(WordProcessingMLBaseImporter importer)
			: base(importer)
		{
		}

		OpenXmlImporter Importer { get { return (OpenXmlImporter)base.Importer; } }

		protected internal override Footnote CreateNote(NoteType type)
		{
			return new Footnote(DocumentModel, type);
		}
		/// <summary>
		/// Normal footnotes go into the importer's dictionary under their id, where references look
		/// them up; any other type becomes the document's separator of that type.
		/// </summary>
		protected internal override void AddNote(Footnote note, string id)
		{
			if (!CanAddFootnote(note, id))
				return;
			if (note.Type == NoteType.Normal)
				Importer.Footnotes.Add(id, note);
			else
				DocumentModel.Footnotes.SetSeparator(note);
		}
		/// <summary>
		/// Rejects a footnote with no id. A normal footnote is rejected when its id is already
		/// present, so the first one wins. For a separator type, an existing separator of that type
		/// wins, and otherwise the id must have been collected by FootnoteSeparatorDestination.
		/// </summary>
		bool CanAddFootnote(Note note, string id)
		{
			if (string.IsNullOrEmpty(id))
				return false;
			else if (note.Type == NoteType.Normal)
				return !Importer.Footnotes.ContainsKey(id);
			else
			{
				if (DocumentModel.Footnotes.GetSeparator(note.Type) != null)
					return false;
				return Importer.FootnoteSeparatorId.Contains(id);
			}
		}
	}
	/// <summary>
	/// Resolves a note reference by its id and handles it either directly or as a note whose mark
	/// comes in a following run.
	/// </summary>
	public abstract class NoteReferenceDestinationBase<T> : LeafElementDestination where T : Note
	{
		readonly RunDestination runDestination;

		protected NoteReferenceDestinationBase(WordProcessingMLBaseImporter importer, RunDestination runDestination)
			: base(importer)
		{
			this.runDestination = runDestination;
		}

		protected RunDestination RunDestination { get { return runDestination; } }

		protected abstract void ProcessNoteRun(T note);
		/// <summary>
		/// No reference run is inserted here; the note is attached to the run destination together
		/// with the index of the next run, and run merging in the document model is reset.
		/// </summary>
		protected virtual void ProcessCustomNoteRun(T note)
		{
			RunDestination.AssociatedNote = note;
			RunDestination.NoteCustomMarkRunIndex = Importer.Position.CurrentRunIndex + 1;
			DocumentModel.ResetMerging();
		}

		protected abstract bool TryGetNote(string id, out T note);

		/// <summary>
		/// An id with no matching note leaves the reference unprocessed. customMarkFollows defaults
		/// to false.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader)
		{
			string id = reader.GetAttribute("id", Importer.WordProcessingNamespaceConst);
			T note;
			if (!TryGetNote(id, out note))
				return;
			bool customMarkFollows = Importer.GetWpSTOnOffValue(reader, "customMarkFollows", false);
			if (customMarkFollows) 
				ProcessCustomNoteRun(note);
			else
				ProcessNoteRun(note);
		}
	}
	public class NoteSelfReferenceDestination : LeafElementDestination
	{
		public NoteSelfReferenceDestination(WordProcessingMLBaseImporter importer)
			: base(importer)
		{
		}

		/// <summary>
		/// Passes a null note, so the run is tied to no particular note; whether an endnote or a
		/// footnote run is inserted follows the current piece table.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader)
		{
			if (PieceTable.IsEndNote)
				PieceTable.InsertEndnoteRun((InputPosition)Importer.Position, (Endnote)null);
			else
				PieceTable.InsertFootnoteRun((InputPosition)Importer.Position, (Footnote)null);
		}
	}
	/// <summary>
	/// VBA supplementary data maps mcds to VbaDataDestination, which in turn maps each mcd to
	/// McdDestination.
	/// </summary>
	public class VbaSuppDataDestination : ElementDestination
	{
		#region CreateElementHandlerTable (static)
		private static ElementHandlerTable CreateElementHandlerTable()
		{
			ElementHandlerTable result = new ElementHandlerTable();

			result.Add("mcds", OnVbaData);

			return result;
		}
		#endregion
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();

		public VbaSuppDataDestination(WordProcessingMLBaseImporter importer)
			: base(importer)
		{
		}

		protected internal override ElementHandlerTable ElementHandlerTable
		{
			get { return handlerTable; }
		}

		protected static Destination OnVbaData(WordProcessingMLBaseImporter importer, XmlReader reader)
		{
			return new VbaDataDestination(importer);
		}
	}
	public class VbaDataDestination : ElementDestination
	{
		#region CreateElementHandlerTable (static)
		private static ElementHandlerTable CreateElementHandlerTable()
		{
			ElementHandlerTable result = new ElementHandlerTable();

			result.Add("mcd", OnVbaData);

			return result;
		}
		#endregion
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();

		public VbaDataDestination(WordProcessingMLBaseImporter importer)
			: base(importer)
		{
		}

		protected internal override ElementHandlerTable ElementHandlerTable
		{
			get { return handlerTable; }
		}

		protected static Destination OnVbaData(WordProcessingMLBaseImporter importer, XmlReader reader)
		{
			return new McdDestination(importer);
		}
	}
	public class McdDestination : ElementDestination
	{
		public McdDestination(WordProcessingMLBaseImporter importer)
			: base(importer)
		{
		}

		protected internal override ElementHandlerTable ElementHandlerTable 
		{ 
			get { return ElementHandlerTable.Empty; } 
		}

		#region ProcessElementOpen
		/// <summary>
		/// Both attributes are read in the VBA data namespace. Entries without a macro name are
		/// dropped, and for a repeated macro name the first name read is kept.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader)
		{
			base.ProcessElementOpen(reader);
			string macroName = Importer.ReadAttribute(reader, "macroName", Export.OpenXml.OpenXmlExporter.VbaDataContentType);
			string name = Importer.ReadAttribute(reader, "name", Export.OpenXml.OpenXmlExporter.VbaDataContentType);
			if (string.IsNullOrEmpty(macroName))
				return;
			if (!DocumentModel.VbaData.ContainsKey(macroName))
				DocumentModel.VbaData.Add(macroName, name);
		}
		#endregion
	}

	/// <summary>
	/// Imports a drawing chart: after the picture handling in the base class, the chart part and
	/// its related parts are packaged and loaded into a new chart instance through the chart model
	/// service.
	/// </summary>
	public class DrawingChartDestination : DrawingPictureDestination
	{
		public DrawingChartDestination(WordProcessingMLBaseImporter importer, ModelChart modelChart)
			: base(importer, modelChart) {
		}

		internal virtual OpenXmlImporter Importer { get { return (OpenXmlImporter)base.Importer; } }
		ModelChart ModelChart { get { return (ModelChart)ModelPicture; } }

		/// <summary>
		/// The element's namespace picks the package key: the chartex namespace gives chartex, any
		/// other gives chart. Without the service, a relationship id or any package stream, the
		/// chart instance stays unset.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader)
		{
			base.ProcessElementOpen(reader);
			string chartContentType = string.Empty;
			string uriNamespace = reader.NamespaceURI;
			if (uriNamespace == "http://schemas.microsoft.com/office/drawing/2014/chartex")
				chartContentType = "chartex";
			else
				chartContentType = "chart";
			Office.Services.Implementation.ISpreadsheetChartModelService service = DocumentModel.GetService<Office.Services.Implementation.ISpreadsheetChartModelService>();
			if (service == null) //No chart model service - charts not supported.
				return;
			string relationId = reader.GetAttribute("id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
			if (string.IsNullOrEmpty(relationId))
				return;
			Office.Services.Implementation.ChartModelPackage package = new Office.Services.Implementation.ChartModelPackage();
			package.Format = Office.Services.Implementation.ChartModelPackageFormat.Internal;
			PrepareChartPackage(Importer, package, relationId, chartContentType);
			if (package.Count <= 0)
				return;
			object chartInstance = service.Create();
			service.Load(chartInstance, package, DocumentModel.OfficeTheme);
			ModelChart.ChartInstance = chartInstance;
			ModelChart.SerializationHint = service.GetSerializationHint(chartInstance);
		}

		/// <summary>
		/// The main chart stream is stored under the given content type, then the chart part's own
		/// relationships, read from the _rels folder beside it (chart1.xml has chart1.xml.rels),
		/// decide which extra parts are added. Relation, stream and image scopes are pushed while
		/// those parts are resolved and popped afterwards. If the chart stream is not found nothing
		/// is added, so the package count stays zero.
		/// </summary>
		public static void PrepareChartPackage(OpenXmlImporter importer, Office.Services.Implementation.ChartModelPackage package, string relationId, string chartContentType) {
			Stream streamToLoad = importer.LookupPackageFileStreamByRelationId(relationId, importer.DocumentRootFolder, false);
			if (streamToLoad == null) //No chart.
			  return;

			package.Add(chartContentType, streamToLoad);

			string chartFileName = importer.LookupRelationTargetById(importer.DocumentRelations, relationId, importer.DocumentRootFolder, string.Empty);
			string chartFileRoot = System.IO.Path.GetDirectoryName(chartFileName);
			OpenXmlRelationCollection relations = importer.ImportRelations(chartFileRoot + "/_rels/" + System.IO.Path.GetFileName(chartFileName) + ".rels");
			importer.DocumentRelationsStack.Push(relations);
			importer.PackageFileStreamsStack.Push(new Office.Utils.PackageFileStreams());
			importer.PackageImagesStack.Push(new Dictionary<string, Office.Utils.OfficeNativeImage>());

			foreach (OpenXmlRelation relation in relations) {
				switch (relation.Type) {
					// The embedded data package is resolved against the chart's folder with
					// a plain stream. Colors and style are resolved against the chart's folder
					// with seekable streams.
					case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/package":
						package.Add("data", LookupPackageFileStreamByRelationId(importer, relation.Id, chartFileRoot));
						break;
					case "http://schemas.microsoft.com/office/2011/relationships/chartColorStyle":
						package.Add("colors", LookupPackageFileSeekableStreamByRelationId(importer, relation.Id, chartFileRoot));
						break;
					case "http://schemas.microsoft.com/office/2011/relationships/chartStyle":
						package.Add("style", LookupPackageFileSeekableStreamByRelationId(importer, relation.Id, chartFileRoot));
						break;
				}
			}

			importer.PackageFileStreamsStack.Pop();
			importer.DocumentRelationsStack.Pop();
			importer.PackageImagesStack.Pop();
		}

		/// <summary>
		/// Turns a relation id into a file name under rootFolder and opens it as a plain stream.
		/// </summary>
		static Stream LookupPackageFileStreamByRelationId(OpenXmlImporter importer, string id, string rootFolder)
		{
			string fileName = Office.Utils.OpenXmlImportRelationHelper.LookupRelationTargetById(importer.DocumentRelations, id, rootFolder, string.Empty);
			return importer.GetPackageFileStream(fileName);
		}

		/// <summary>
		/// Same lookup as above, but opens a seekable stream.
		/// </summary>
		static Stream LookupPackageFileSeekableStreamByRelationId(OpenXmlImporter importer, string id, string rootFolder)
		{
			string fileName = Office.Utils.OpenXmlImportRelationHelper.LookupRelationTargetById(importer.DocumentRelations, id, rootFolder, string.Empty);
			return importer.GetPackageFileSeekableStream(fileName);
		}
	}

	/// <summary>
	/// Imports a standalone graphic-frame document that holds a chart, filling the caller's chart
	/// package instead of building document content.
	/// </summary>
	public class OpenXmlMetroBlobImporter : OpenXmlImporter
	{
		/// <summary>
		/// Must not be null; AfterImportMainDocument fills it.
		/// </summary>
		readonly Office.Services.Implementation.ChartModelPackage chartPackage;

		public OpenXmlMetroBlobImporter(CYMENEX.IxriVik.Model.DocumentModel documentModel, OpenXmlDocumentImporterOptions options, Office.Services.Implementation.ChartModelPackage chartPackage)
			: base(documentModel, options)
		{
			Guard.ArgumentNotNull(chartPackage, "chartPackage");
			this.chartPackage = chartPackage;
		}

		/// <summary>
		/// Both are set by E2OHolderChartDestination while the main document is read, and both must
		/// be non-empty for the package to be filled.
		/// </summary>
		protected internal string ChartRelationId { get; set; }
		protected internal string ChartContentType { get; set; }

		/// <summary>
		/// The main part is found by relation type, with e2oDoc.xml passed as the fallback target.
		/// </summary>
		protected override string FindMainDocumentFileName(OpenXmlRelationCollection rootRelations)
		{
			string xlMetroBlobDocumentRelationId = "http://schemas.microsoft.com/office/2006/relationships/graphicFrameDoc";
			return LookupRelationTargetByType(rootRelations, xlMetroBlobDocumentRelationId, string.Empty, "e2oDoc.xml");
		}

		protected override bool ReadToMainDocumentRootElement(XmlReader reader)
		{
			return ReadToRootElement(reader, "e2oholder", Export.OpenXml.OpenXmlExportHelper.WordProcessingDrawingNamespace);
		}

		/// <summary>
		/// Document content and property parts are not imported for this kind of document, so these
		/// overrides do nothing.
		/// </summary>
		public override void BeginSetMainDocumentContent()
		{
		}

		public override void EndSetMainDocumentContent()
		{
		}

		public override void SetMainDocumentEmptyContent()
		{
		}

		protected override void BeforeImportMainDocument()
		{
		}

		/// <summary>
		/// Runs after the destination chain has recorded the chart's id and content type; without
		/// either, the package is left as it was.
		/// </summary>
		protected override void AfterImportMainDocument()
		{
			if (string.IsNullOrEmpty(ChartRelationId) || string.IsNullOrEmpty(ChartContentType))
				return;
			DrawingChartDestination.PrepareChartPackage(this, chartPackage, ChartRelationId, ChartContentType);
		}

		protected internal override void ImportApplicationProperties(OpenXmlRelationCollection rootRelations)
		{
		}

		protected internal override void ImportCoreProperties(OpenXmlRelationCollection rootRelations)
		{
		}

		protected internal override void ImportCustomProperties(OpenXmlRelationCollection rootRelations)
		{
		}

		protected override Destination CreateMainDocumentDestination()
		{
			return new E2OHolderDestination(this);
		}
	}

	/// <summary>
	/// Top of the chain e2oholder, graphic, graphicData, chart, in which each level maps only its
	/// single child element.
	/// </summary>
	public class E2OHolderDestination : ElementDestination
	{
		#region CreateElementHandlerTable (static)
		private static ElementHandlerTable CreateElementHandlerTable()
		{
			ElementHandlerTable result = new ElementHandlerTable();

			result.Add("graphic", OnGraphic);

			return result;
		}
		#endregion
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();

		static Destination OnGraphic(WordProcessingMLBaseImporter importer, XmlReader reader)
		{
			return new E2OHolderGraphicDestination(importer);
		}

		public E2OHolderDestination(WordProcessingMLBaseImporter importer)
			: base(importer)
		{
		}

		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}

	public class E2OHolderGraphicDestination : ElementDestination
	{
		#region CreateElementHandlerTable (static)
		private static ElementHandlerTable CreateElementHandlerTable()
		{
			ElementHandlerTable result = new ElementHandlerTable();

			result.Add("graphicData", OnGraphicData);

			return result;
		}
		#endregion
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();

		static Destination OnGraphicData(WordProcessingMLBaseImporter importer, XmlReader reader)
		{
			return new E2OHolderGraphicDataDestination(importer);
		}

		public E2OHolderGraphicDestination(WordProcessingMLBaseImporter importer)
			: base(importer)
		{
		}

		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}

	public class E2OHolderGraphicDataDestination : ElementDestination
	{
		#region CreateElementHandlerTable (static)
		private static ElementHandlerTable CreateElementHandlerTable()
		{
			ElementHandlerTable result = new ElementHandlerTable();

			result.Add("chart", OnChart);

			return result;
		}
		#endregion
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();

		static Destination OnChart(WordProcessingMLBaseImporter importer, XmlReader reader)
		{
			return new E2OHolderChartDestination(importer);
		}

		public E2OHolderGraphicDataDestination(WordProcessingMLBaseImporter importer)
			: base(importer)
		{
		}

		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}

	public class E2OHolderChartDestination : LeafElementDestination
	{
		public E2OHolderChartDestination(WordProcessingMLBaseImporter importer)
			: base(importer)
		{
		}

		/// <summary>
		/// Records the content type (chartex for the chartex namespace, chart otherwise) and the
		/// relationship id on the importer; with any other importer the element is ignored. The id
		/// is null when the attribute is missing, which makes AfterImportMainDocument skip the
		/// package.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader)
		{
			OpenXmlMetroBlobImporter importerE2OBlob = Importer as OpenXmlMetroBlobImporter;
			if (importerE2OBlob != null) {
				string uriNamespace = reader.NamespaceURI;
				if (uriNamespace == "http://schemas.microsoft.com/office/drawing/2014/chartex")
					importerE2OBlob.ChartContentType = "chartex";
				else
					importerE2OBlob.ChartContentType = "chart";
				importerE2OBlob.ChartRelationId = reader.GetAttribute("id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
			}
		}
	}
}
