/*
 * Maps drawing child elements to destinations that build picture, chart, group and shape models
 * during WordprocessingML import. A container destination looks up an element name in its static
 * handler table. The handler builds a model object on the importer's piece table and passes it to
 * the subclass's Container through a DrawingObjectSetterVisitor. It then returns a new destination
 * that fills that object from the element's children. Handlers are static, so they recover the
 * current destination instance with GetThis, which works only while that destination is the one
 * PeekDestination returns. DrawingPictureDestination adds a placeholder image at close when none
 * was read.
 */
using CYMENEX.Office;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region ContainerDrawingObjectDestination
	/// <summary>
	/// Base for destinations whose children are drawing objects; subclasses supply Container, which
	/// receives each object built by these handlers.
	/// </summary>
	public abstract class ContainerDrawingObjectDestination : ElementDestination {
		#region StaticMembers
		static readonly ElementHandlerTable handlerTable = CreateSimpleDrawingObjectHandlers();
		/// <summary>
		/// Builds a new table on each call, so a subclass can add entries to its own result without
		/// altering the shared handlerTable.
		/// </summary>
		protected static ElementHandlerTable CreateSimpleDrawingObjectHandlers() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("pic", OnPicture);
			result.Add("wsp", OnWordProcessingShape);
			result.Add("wgp", OnWordProcessingGroup);
			result.Add("chart", OnChart);
			return result;
		}
		/// <summary>
		/// Casts the importer's top destination; if it is not this type, the cast throws
		/// InvalidCastException.
		/// </summary>
		static ContainerDrawingObjectDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (ContainerDrawingObjectDestination)((DestinationBasedImporter)importer).PeekDestination();
		}
		static Destination OnPicture(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			Model.ModelPicture modelPicture = new Model.ModelPicture(importer.PieceTable);
			DrawingObjectSetterVisitor visitor = new DrawingObjectSetterVisitor(modelPicture);
			GetThis(importer).Container.Visit(visitor);
			return new DrawingPictureDestination(importer, modelPicture);
		}
		static Destination OnChart(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			// When the document model disallows charts, returning null means no chart is created
			// and no OLE object id is taken from the manager.
			if (!importer.DocumentModel.ChartsAllowed)
				return null;
			Model.ModelChart chart = new Model.ModelChart(importer.PieceTable);
			chart.OleObjectId = importer.OleObjectIdManager.GetId();
			DrawingObjectSetterVisitor visitor = new DrawingObjectSetterVisitor(chart);
			GetThis(importer).Container.Visit(visitor);
			return new DrawingChartDestination(importer, chart);
		}
		static Destination OnWordProcessingShape(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			// Unlike the other handlers, no model object is created here; the shape destination
			// receives the container itself.
			return new WordProcessingShapeDestination(importer, GetThis(importer).Container);
		}
		static Destination OnWordProcessingGroup(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			Model.ModelGroup group = new Model.ModelGroup(importer.PieceTable);
			DrawingObjectSetterVisitor visitor = new DrawingObjectSetterVisitor(group);
			GetThis(importer).Container.Visit(visitor);
			return new DrawingGroupShapeDestination(importer, group);
		}
		#endregion
		protected ContainerDrawingObjectDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected abstract Model.IDrawingObjectContainerAcceptor Container { get; }
	}
	#endregion
	#region DrawingPictureDestination
	/// <summary>
	/// Fills a ModelPicture from non-visual properties, blip fill and shape properties; the picture
	/// it receives has already been passed to a container by
	/// ContainerDrawingObjectDestination.OnPicture.
	/// </summary>
	public class DrawingPictureDestination : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		readonly Model.ModelPicture modelPicture;
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("nvPicPr", OnPictureNonVisualProperties);
			result.Add("blipFill", OnBlipFill);
			result.Add("AlternateContent", OnAlternateContent);
			result.Add("Choice", OnChoice);
			result.Add("Fallback", OnFallback);
			result.Add("spPr", OnShapeProperties); 
			return result;
		}
		public DrawingPictureDestination(WordProcessingMLBaseImporter importer, Model.ModelPicture modelPicture)
			: base(importer) {
			Guard.ArgumentNotNull(modelPicture, "modelPicture");
			this.modelPicture = modelPicture;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected Model.ModelPicture ModelPicture { get { return modelPicture; } }
		/// <summary>
		/// After the children are processed, a picture that still has no image gets a 1 by 1
		/// placeholder from UriBasedOfficeImageBase.CreatePlaceHolder.
		/// </summary>
		public override void ProcessElementClose(System.Xml.XmlReader reader) {
			base.ProcessElementClose(reader);
			if (modelPicture.Image == null)
				modelPicture.SetImage(CYMENEX.Office.Utils.UriBasedOfficeImageBase.CreatePlaceHolder((IDocumentModel)DocumentModel, 1, 1));
		}
		static DrawingPictureDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (DrawingPictureDestination)((DestinationBasedImporter)importer).PeekDestination();
		}
		static Destination OnBlipFill(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new CYMENEX.Office.Import.OpenXml.DrawingBlipFillDestination((DestinationAndXmlBasedImporter)importer, GetThis(importer).ModelPicture.BlipFill);
		}
		static Destination OnShapeProperties(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new CYMENEX.Office.Import.OpenXml.ShapePropertiesDestination((DestinationAndXmlBasedImporter)importer, GetThis(importer).ModelPicture.ShapeProperties);
		}
		static Destination OnPictureNonVisualProperties(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new PictureNonVisualPropertiesDestination(importer, GetThis(importer).ModelPicture);
		}
		/// <summary>
		/// AlternateContent, Choice and Fallback return this same destination, so their children
		/// are looked up in this table as if they were direct children of the picture element.
		/// </summary>
		protected static Destination OnAlternateContent(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return GetThis(importer);
		}
		protected static Destination OnChoice(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return GetThis(importer);
		}
		protected static Destination OnFallback(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return GetThis(importer);
		}
	}
	#endregion
	#region DrawingLockedCanvasDestination
	/// <summary>
	/// Registers no child handlers; it only stores the locked canvas created by
	/// DrawingGraphicDataDestination.OnWordProcessingLockedCanvas.
	/// </summary>
	class DrawingLockedCanvasDestination : ElementDestination {
		#region StaticMembers
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			return result;
		}
		#endregion
		readonly Model.ModelLockedCanvas lockedCanvas;
		public DrawingLockedCanvasDestination(WordProcessingMLBaseImporter importer, Model.ModelLockedCanvas lockedCanvas)
			: base(importer) {
			Guard.ArgumentNotNull(lockedCanvas, "lockedCanvas");
			this.lockedCanvas = lockedCanvas;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
}
