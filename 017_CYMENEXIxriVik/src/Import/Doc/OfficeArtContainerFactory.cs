/*
 * Builds the OfficeArt shape container record for one drawing object during binary export.
 * CreateShapeContainer fills the child anchor, unit converter, client data, shape identifier,
 * child and OLE flags, pseudo-inline flag, name, description and any click hyperlink.
 * CreateTopmostShapeContainer starts from that result, marks it as an anchored group, writes the
 * transform properties and the child coordinate system, and finalizes both property tables.
 * IsGroupMember, IsCanvas and Topmost are only read inside the create methods, so set them before
 * calling either one.
 */
using System;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import.OpenXml;

namespace CYMENEX.IxriVik.Import.Doc {
	#region OfficeArtContainerFactory
	public class OfficeArtContainerFactory {
		readonly IDrawingObject drawingObject;
		readonly int shapeId;
		readonly int shapeType;
		readonly bool pseudoInline;
		public OfficeArtContainerFactory(IDrawingObject drawingObject, int shapeId, int shapeType, bool pseudoInline) {
			this.drawingObject = drawingObject;
			this.shapeId = shapeId;
			this.shapeType = shapeType;
			this.pseudoInline = pseudoInline;
		}
		/// <summary>
		/// Used twice by CreateShapeContainer: passed to the container constructor and copied to
		/// ShapeRecord.IsChild.
		/// </summary>
		public bool IsGroupMember { get; set; }
		public bool IsCanvas { get; set; }
		public bool Topmost { get; set; }
		public OfficeArtShapeContainer CreateShapeContainer(Office.Drawing.Transform2D transform2D) {
			OfficeArtShapeContainer shapeContainer = new OfficeArtShapeContainer(shapeType, Topmost, IsGroupMember);
			// The anchor comes from the transform returned by GetOriginalTransform, not from the
			// model transform passed in.
			Office.Export.Binary.BinaryDrawingExportHelper.SetupChildAnchor(GetOriginalTransform(transform2D), shapeContainer.OfficeArtChildAnchor);
			shapeContainer.ArtProperties.UnitConverter = drawingObject.Container.PieceTableObject.PieceTable.DocumentModel.UnitConverter;
			shapeContainer.AddClientData();
			shapeContainer.ShapeRecord.ShapeIdentifier = shapeId;
			shapeContainer.ShapeRecord.IsChild = IsGroupMember;
			// True for an EmbeddedObject, or for a ModelChart whose serialization hint has the RTF
			// storage type "ole". A chart with no hint, and every other shape, gives false.
			shapeContainer.ShapeRecord.IsOleShape = IsOleShape(drawingObject);
			shapeContainer.ArtTertiaryProperties.PseudoInline = pseudoInline;
			NonVisualDrawingObjectProperties nvp = drawingObject.NonVisualDrawingProperties;
			shapeContainer.ArtProperties.ShapeName = nvp.Name;
			shapeContainer.ArtProperties.ShapeDescription = nvp.Description;
			SetUpHyperlink(shapeContainer.ArtProperties, shapeContainer.ArtTertiaryProperties, nvp.ClickHyperlink);
			return shapeContainer;
		}
		bool IsOleShape(IDrawingObject drawingObject) {
			if (drawingObject is EmbeddedObject)
				return true;
			ModelChart chart = drawingObject as ModelChart;
			if (chart != null && chart.SerializationHint != null && chart.SerializationHint.RtfStorageType == "ole")
				return true;
			return false;
		}
		public OfficeArtShapeContainer CreateTopmostShapeContainer(Office.Drawing.Transform2D transform2D, Office.Drawing.Transform2D childTransform2D) {
			// The topmost container reuses every setting from CreateShapeContainer and then adds
			// the group flags on top.
			OfficeArtShapeContainer shapeContainer = CreateShapeContainer(transform2D);
			shapeContainer.ShapeRecord.IsGroup = true;
			shapeContainer.ShapeRecord.HaveAnchor = true;
			shapeContainer.ArtTertiaryProperties.IsCanvas = IsCanvas;
			OfficeArtProperties props = shapeContainer.ArtProperties;
			// A null transform skips the transform properties, but both property tables are still
			// finalized below.
			if (transform2D != null)
				Office.Export.Binary.BinaryDrawingExportHelper.CreateTransformProperties(transform2D, props, shapeContainer.ShapeRecord);
			// Only this path calls CreateProperties. A container from CreateShapeContainer alone
			// is returned without this step.
			props.CreateProperties();
			shapeContainer.ArtTertiaryProperties.CreateProperties();
			Office.Export.Binary.BinaryDrawingExportHelper.FillCoordinateSystem(childTransform2D, shapeContainer.ShapeGroupCoordinateSystem);
			return shapeContainer;
		}
		Office.Drawing.Transform2D GetOriginalTransform(Office.Drawing.Transform2D modelTransform) {
			return Internal.BinaryDrawingObjectExportHelper.GetOriginalTransform(modelTransform);
		}
		void SetUpHyperlink(OfficeArtProperties artProperties, OfficeArtTertiaryProperties artTertiaryProperties, HyperlinkProperties hyperlinkProperties) {
			// Without hyperlink properties the shape gets no hyperlink, no tooltip and no button
			// flags.
			if (hyperlinkProperties == null)
				return;
			CYMENEX.Export.Binary.BinaryHyperlinkObject hyperlink = new CYMENEX.Export.Binary.BinaryHyperlinkObject();
			Uri uri;
			// A moniker is attached only when NavigateUri parses as a relative or absolute URI.
			// Otherwise the record can still carry a location or frame name.
			if (Uri.TryCreate(hyperlinkProperties.NavigateUri, UriKind.RelativeOrAbsolute, out uri)) {
				hyperlink.IsAbsolute = uri.IsAbsoluteUri;
				hyperlink.HasMoniker = true;
				hyperlink.OleMoniker = CreateOleMoniker(uri, hyperlinkProperties.NavigateUri);
			}
			if(!String.IsNullOrEmpty(hyperlinkProperties.Anchor)) {
				hyperlink.Location = hyperlinkProperties.Anchor;
				hyperlink.HasLocationString = true;
			}
			if (!String.IsNullOrEmpty(hyperlinkProperties.TargetFrame)) {
				hyperlink.FrameName = hyperlinkProperties.TargetFrame;
				hyperlink.HasFrameName = true;
			}
			byte[] hyperlinkData = hyperlink.GetHyperlinkData();
			// The shape hyperlink property is added only when GetHyperlinkData returns data.
			if (hyperlinkData != null) {
				DrawingShapeHyperlink h = new DrawingShapeHyperlink();
				h.HyperlinkData = hyperlinkData;
				artProperties.Properties.Add(h);
			}
			if (!String.IsNullOrEmpty(hyperlinkProperties.Tooltip)) {
				DrawingShapeTooltip tooltip = new DrawingShapeTooltip();
				// The tooltip goes into the tertiary table rather than artProperties, and is
				// passed through TerminateString first.
				tooltip.Data = artProperties.TerminateString(hyperlinkProperties.Tooltip);
				artTertiaryProperties.Properties.Add(tooltip);
			}
			// The button flags are set for every non-null hyperlink, even when no hyperlink data
			// was added.
			artProperties.UseIsButton = true;
			artProperties.IsButton = true;
		}
		CYMENEX.Export.Binary.BinaryHyperlinkMonikerBase CreateOleMoniker(Uri uri, string navigateUri) {
			// An absolute URI with the http scheme gets a URL moniker. An absolute file-scheme URI
			// and any relative URI both get a file moniker, and either moniker keeps the original
			// navigateUri string unchanged.
			if (uri.IsAbsoluteUri && uri.Scheme != "file") {
				CYMENEX.Export.Binary.BinaryHyperlinkURLMoniker urlMoniker = new CYMENEX.Export.Binary.BinaryHyperlinkURLMoniker();
				urlMoniker.Url = navigateUri;
				urlMoniker.HasOptionalData = true;
				urlMoniker.AllowImplicitFileScheme = true;
				urlMoniker.AllowRelative = true;
				urlMoniker.Canonicalize = true;
				urlMoniker.CrackUnknownSchemes = true;
				urlMoniker.DecodeExtraInfo = true;
				urlMoniker.IESettings = true;
				urlMoniker.NoEncodeForbiddenChars = true;
				urlMoniker.PreProcessHtmlUri = true;
				return urlMoniker;
			} else {
				CYMENEX.Export.Binary.BinaryHyperlinkFileMoniker fileMoniker = new CYMENEX.Export.Binary.BinaryHyperlinkFileMoniker();
				fileMoniker.Path = navigateUri;
				return fileMoniker;
			}
		}
	}
	#endregion
}
