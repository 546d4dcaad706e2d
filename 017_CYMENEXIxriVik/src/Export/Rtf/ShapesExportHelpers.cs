/*
 * Converts drawing model data (canvases, group transforms, non-visual properties, lock sets and
 * embedded objects) into RTF shape properties through an RtfBuilder. Canvas export writes fixed
 * group bounds first. It then nests a shape group and an optional shape-instance group holding an
 * id, relative bounds, an unflipped transform, the shape type, fill, outline and hyperlink. The
 * group-property helpers share an Export that writes the transform before the bounds. The
 * non-visual helpers each build a fresh lock helper per call and pass on the common-locks flag.
 * RtfObjectContentExporter is a visitor that decides whether a picture is wrapped as OLE or
 * ActiveX, or written bare.
 */
using System;
using System.Collections.Generic;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Export.Binary;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Utils;
using System.Drawing;
namespace CYMENEX.IxriVik.Export.Rtf {
	#region GroupPropertiesExportHelperBase<T>
	/// <summary>
	/// Base for the helpers that write group and relative bounds; all of their coordinates go
	/// through WritePositionCore.
	/// </summary>
	public abstract class GroupPropertiesExportHelperBase<T> : RtfShapeExportHelperBase<T> {
		protected GroupPropertiesExportHelperBase(PieceTable pieceTable, RtfBuilder rtfBuilder)
			: base(pieceTable, rtfBuilder) {
		}
		/// <summary>
		/// Converts a float in model units to EMUs with UnitConverter.ModelUnitsToEmuF and writes
		/// the result as an integer shape property named by keyword.
		/// </summary>
		protected void WritePositionCore(string keyword, float value) {
			RtfBuilder.WriteShapeIntegerProperty(keyword, UnitConverter.ModelUnitsToEmuF(value));
		}
	}
	#endregion
	#region CanvasPropertiesExportHelper
	public class CanvasPropertiesExportHelper : GroupPropertiesExportHelperBase<ModelCanvas> {
		/// <summary>
		/// Supplies the value written as the canvas shape id; one id is requested per Export call.
		/// </summary>
		readonly UniqueIdManager idManager;
		public CanvasPropertiesExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, UniqueIdManager idManager)
			: base(pieceTable, rtfBuilder) {
			this.idManager = idManager;
		}
		/// <summary>
		/// The group bounds are written before and outside the shape group. Everything else goes
		/// inside the shape group and, within it, the optional shape-instance group.
		/// </summary>
		public override void Export(ModelCanvas canvas) {
			WriteGroupPositions(canvas.Size);
			WriteInsideGroup(RtfBuilder.CreateKeyword(RtfDrawingKeywords.Shape),
				() => WriteInsideGroup(RtfBuilder.CreateOptionalKeyword(RtfDrawingKeywords.ShapeInstance), () => {
					WriteCanvasInfo();
					WriteCanvasInst(canvas);
				}));
		}
		/// <summary>
		/// The canvas group always spans from the origin to the canvas size: a 100 by 50 canvas
		/// gives left 0, top 0, right 100 and bottom 50, each converted to EMUs.
		/// </summary>
		void WriteGroupPositions(SizeF size) {
			WritePositionCore(RtfDrawingKeywords.GroupLeft, 0);
			WritePositionCore(RtfDrawingKeywords.GroupTop, 0);
			WritePositionCore(RtfDrawingKeywords.GroupRight, size.Width);
			WritePositionCore(RtfDrawingKeywords.GroupBottom, size.Height);
		}
		/// <summary>
		/// Writes the id from idManager as a command under the shape lid keyword.
		/// </summary>
		void WriteCanvasInfo() {
			RtfBuilder.WriteCommand(RtfBuilder.CreateKeyword(RtfDrawingKeywords.ShapeLid), idManager.GetId());
		}
		/// <summary>
		/// Properties are written in a fixed sequence: relative bounds, flips, shape type,
		/// background fill, outline, then hyperlink.
		/// </summary>
		void WriteCanvasInst(ModelCanvas canvas) {
			WriteRelPositions(canvas.Size);
			WriteTransform2D();
			WriteShapeProperties();
			WriteBackgroundFormatting(canvas);
			WriteWhole(canvas);
			WriteHyperlinkInfo(canvas);
		}
		void WriteRelPositions(SizeF size) {
			WritePositionCore(RtfDrawingKeywords.RelLeft, 0);
			WritePositionCore(RtfDrawingKeywords.RelTop, 0);
			WritePositionCore(RtfDrawingKeywords.RelRight, size.Width);
			WritePositionCore(RtfDrawingKeywords.RelBottom, size.Height);
		}
		/// <summary>
		/// The canvas is never flipped, so both flips are written explicitly as false.
		/// </summary>
		void WriteTransform2D() {
			RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.RelFlipH, false);
			RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.RelFlipV, false);
		}
		void WriteShapeProperties() {
			RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.ShapeType, 75);
		}
		/// <summary>
		/// The binary drawing helper first builds the fill properties into a list, treating the
		/// canvas as a rectangle. That list and the canvas size are then handed to the RTF fill
		/// helper, which does the writing.
		/// </summary>
		void WriteBackgroundFormatting(ModelCanvas canvas) {
			List<IOfficeDrawingProperty> properties = new List<IOfficeDrawingProperty>();
			BinaryDrawingExportHelper.CreateFillProperties(canvas.Background.Fill, ShapePreset.Rectangle, null, properties, null);
			RtfDrawingFillExportHelper helper = new RtfDrawingFillExportHelper(PieceTable, RtfBuilder, canvas.Size, properties);
			helper.Export(canvas.Background.Fill);
		}
		void WriteWhole(ModelCanvas canvas) {
			RtfDrawingOutlineExportHelper helper = new RtfDrawingOutlineExportHelper(PieceTable, RtfBuilder);
			helper.Export(canvas.Whole.Outline);
		}
		/// <summary>
		/// Uses only the hyperlink part of the non-visual helper; a null ClickHyperlink writes
		/// nothing.
		/// </summary>
		void WriteHyperlinkInfo(ModelCanvas canvas) {
			RtfNonVisualDrawingObjectPropertiesHelper helper = new RtfNonVisualDrawingObjectPropertiesHelper(PieceTable, RtfBuilder);
			helper.WriteHyperlinkInfo(canvas.NonVisualDrawingProperties.ClickHyperlink);
		}
	}
	#endregion
	#region RtfGroupShapePropertiesExportHelperBase
	/// <summary>
	/// Shared Export for group shape properties; subclasses decide how the transform is written and
	/// which bounds follow it.
	/// </summary>
	public abstract class RtfGroupShapePropertiesExportHelperBase : GroupPropertiesExportHelperBase<GroupShapeProperties> {
		protected RtfGroupShapePropertiesExportHelperBase(PieceTable pieceTable, RtfBuilder rtfBuilder) : base(pieceTable, rtfBuilder) {
		}
		/// <summary>
		/// The transform is written first and the bounds second, for both subclasses.
		/// </summary>
		public override void Export(GroupShapeProperties groupShapeProperties) {
			WriteTransform2D(groupShapeProperties);
			WriteGroupPositions(groupShapeProperties);
		}
		protected abstract void WriteTransform2D(GroupShapeProperties groupShapeProperties);
		protected abstract void WriteGroupPositions(GroupShapeProperties groupShapeProperties);
	}
	#endregion
	#region RtfGroupShapePropertiesExportHelper
	public class RtfGroupShapePropertiesExportHelper : RtfGroupShapePropertiesExportHelperBase {
		public RtfGroupShapePropertiesExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder) : base(pieceTable, rtfBuilder) {
		}
		protected override void WriteTransform2D(GroupShapeProperties groupShapeProperties) {
			RtfTransform2DExportHelper transformHelper = new RtfTransform2DExportHelper(PieceTable, RtfBuilder);
			transformHelper.Export(groupShapeProperties.Transform2D);
		}
		/// <summary>
		/// Bounds come from the child transform as offset plus extent. For example, OffsetX 10 with
		/// Cx 30 gives left 10 and right 40; the vertical bounds use OffsetY and Cy the same way.
		/// </summary>
		protected override void WriteGroupPositions(GroupShapeProperties groupShapeProperties) {
			WritePositionCore(RtfDrawingKeywords.GroupLeft, groupShapeProperties.ChildTransform2D.OffsetX);
			WritePositionCore(RtfDrawingKeywords.GroupTop, groupShapeProperties.ChildTransform2D.OffsetY);
			WritePositionCore(RtfDrawingKeywords.GroupRight, groupShapeProperties.ChildTransform2D.Cx + groupShapeProperties.ChildTransform2D.OffsetX);
			WritePositionCore(RtfDrawingKeywords.GroupBottom, groupShapeProperties.ChildTransform2D.Cy + groupShapeProperties.ChildTransform2D.OffsetY);
		}
	}
	#endregion
	#region RtfInnerGroupShapePropertiesExportHelper
	public class RtfInnerGroupShapePropertiesExportHelper : RtfGroupShapePropertiesExportHelperBase {
		public RtfInnerGroupShapePropertiesExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder) : base(pieceTable, rtfBuilder) {
		}
		/// <summary>
		/// Nested groups use the child-object transform helper instead of
		/// RtfTransform2DExportHelper.
		/// </summary>
		protected override void WriteTransform2D(GroupShapeProperties groupShapeProperties) {
			RtfChildDrawingObjectTransform2DExportHelper transformHelper = new RtfChildDrawingObjectTransform2DExportHelper(PieceTable, RtfBuilder);
			transformHelper.Export(groupShapeProperties.Transform2D);
		}
		/// <summary>
		/// Besides the child-space group bounds, a nested group also writes its own Transform2D as
		/// relative bounds, using the same offset plus extent rule.
		/// </summary>
		protected override void WriteGroupPositions(GroupShapeProperties groupShapeProperties) {
			WritePositionCore(RtfDrawingKeywords.GroupLeft, groupShapeProperties.ChildTransform2D.OffsetX);
			WritePositionCore(RtfDrawingKeywords.GroupTop, groupShapeProperties.ChildTransform2D.OffsetY);
			WritePositionCore(RtfDrawingKeywords.GroupRight, groupShapeProperties.ChildTransform2D.Cx + groupShapeProperties.ChildTransform2D.OffsetX);
			WritePositionCore(RtfDrawingKeywords.GroupBottom, groupShapeProperties.ChildTransform2D.Cy + groupShapeProperties.ChildTransform2D.OffsetY);
			WritePositionCore(RtfDrawingKeywords.RelLeft, groupShapeProperties.Transform2D.OffsetX);
			WritePositionCore(RtfDrawingKeywords.RelTop, groupShapeProperties.Transform2D.OffsetY);
			WritePositionCore(RtfDrawingKeywords.RelRight, groupShapeProperties.Transform2D.Cx + groupShapeProperties.Transform2D.OffsetX);
			WritePositionCore(RtfDrawingKeywords.RelBottom, groupShapeProperties.Transform2D.Cy + groupShapeProperties.Transform2D.OffsetY);
		}
	}
	#endregion
	#region RtfNonVisualDrawingObjectPropertiesHelper
	public class RtfNonVisualDrawingObjectPropertiesHelper : RtfShapeExportHelperBase<NonVisualDrawingObjectProperties> {
		/// <summary>
		/// Set for canvases, whose hyperlink CanvasPropertiesExportHelper writes separately, so
		/// Export skips it when true.
		/// </summary>
		readonly bool isCanvas;
		public RtfNonVisualDrawingObjectPropertiesHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, bool isCanvas = false)
			: base(pieceTable, rtfBuilder) {
			this.isCanvas = isCanvas;
		}
		public override void Export(NonVisualDrawingObjectProperties nonVisualDrawingObjectProperties) {
			WriteName(nonVisualDrawingObjectProperties.Name);
			// A decorative object gets a description made of two double-quote characters in place
			// of its own text, so WriteDescription still writes a value for it.
			string description = nonVisualDrawingObjectProperties.Decorative ? @"""""" : nonVisualDrawingObjectProperties.Description;
			WriteDescription(description);
			if(!isCanvas)
				WriteHyperlinkInfo(nonVisualDrawingObjectProperties.ClickHyperlink);
			WriteHidden(nonVisualDrawingObjectProperties.Hidden);
		}
		/// <summary>
		/// A null hyperlink writes nothing. Otherwise the display name, source and anchor go inside
		/// an optional hyperlink group within the pihl shape property. The tooltip and the button
		/// flag follow outside that property.
		/// </summary>
		public void WriteHyperlinkInfo(HyperlinkProperties hyperlinkProperties) {
			if (hyperlinkProperties == null)
				return;
			HyperlinkInfo hyperlinkInfo = hyperlinkProperties.Info;
			RtfBuilder.WriteShapeProperty(RtfDrawingKeywords.PihlShape, () => WriteInsideGroup(RtfBuilder.CreateOptionalKeyword(RtfDrawingKeywords.ShapeHyperlink), () => {
				WriteDisplayName(hyperlinkInfo);
				WriteHyperlinkSource(hyperlinkInfo);
				WriteHyperlingAnchor(hyperlinkInfo);
			}));
			WriteTooltip(hyperlinkInfo);
			RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.IsButton, true);
		}
		/// <summary>
		/// Name and description are written as PCDATA shape properties and are skipped when null or
		/// empty.
		/// </summary>
		public void WriteName(string name) {
			if (!string.IsNullOrEmpty(name))
				RtfBuilder.WritePCDATAShapeProperty(RtfDrawingKeywords.Name, name);
		}
		public void WriteDescription(string description) {
			if (!string.IsNullOrEmpty(description))
				RtfBuilder.WritePCDATAShapeProperty(RtfDrawingKeywords.Description, description);
		}
		void WriteHidden(bool hidden) {
			if (hidden)
				RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.Hidden, true);
		}
		void WriteTooltip(HyperlinkInfo hyperlinkInfo) {
			if (!String.IsNullOrEmpty(hyperlinkInfo.ToolTip))
				RtfBuilder.WriteShapeProperty(RtfDrawingKeywords.Tooltip, hyperlinkInfo.ToolTip);
		}
		/// <summary>
		/// The display text joins address and anchor with " - ": address a with anchor b gives "a -
		/// b", and an anchor alone gives just the anchor. With no anchor it is the address alone,
		/// possibly empty, and the frame group is written in every case.
		/// </summary>
		void WriteDisplayName(HyperlinkInfo hyperlinkInfo) {
			string displayName = hyperlinkInfo.NavigateUri;
			if (!String.IsNullOrEmpty(hyperlinkInfo.Anchor)) {
				if (!String.IsNullOrEmpty(displayName))
					displayName = displayName + " - " + hyperlinkInfo.Anchor;
				else
					displayName = hyperlinkInfo.Anchor;
			}
			WriteInsideGroup(RtfBuilder.CreateKeyword(RtfDrawingKeywords.ShapeHyperlinkFrame), () => RtfBuilder.WriteCommand(" " + displayName));
		}
		void WriteHyperlinkSource(HyperlinkInfo hyperlinkInfo) {
			if (!String.IsNullOrEmpty(hyperlinkInfo.NavigateUri))
				WriteInsideGroup(RtfBuilder.CreateKeyword(RtfDrawingKeywords.ShapeHyperlinkSource), () => {
					// Backslashes become forward slashes, so dir\file.doc is written as
					// dir/file.doc.
					string source = hyperlinkInfo.NavigateUri.Replace('\\', '/');
					RtfBuilder.WriteCommand(" " + source);
				});
		}
		void WriteHyperlingAnchor(HyperlinkInfo hyperlinkInfo) {
			if (!String.IsNullOrEmpty(hyperlinkInfo.Anchor))
				WriteInsideGroup(RtfBuilder.CreateKeyword(RtfDrawingKeywords.ShapeHyperlinkLocation), () => RtfBuilder.WriteCommand(" " + hyperlinkInfo.Anchor));
		}
	}
	#endregion
	#region RtfNonVisualDrawingShapePropertiesExportHelper<T>
	/// <summary>
	/// Holds the flag that is passed to each lock helper these subclasses create.
	/// </summary>
	public abstract class RtfNonVisualDrawingShapePropertiesExportHelper<T> : RtfShapeExportHelperBase<T> {
		public RtfNonVisualDrawingShapePropertiesExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, bool shouldExportCommonDrawingLocks) : base(pieceTable, rtfBuilder) {
			this.ShouldExportCommonDrawingLocks = shouldExportCommonDrawingLocks;
		}
		protected bool ShouldExportCommonDrawingLocks { get; private set; }
	}
	#endregion
	#region RtfNonVisualGroupDrawingShapePropertiesExportHelper
	public class RtfNonVisualGroupDrawingShapePropertiesExportHelper : RtfNonVisualDrawingShapePropertiesExportHelper<NonVisualGroupDrawingShapeProperties> {
		public RtfNonVisualGroupDrawingShapePropertiesExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, bool shouldExportCommonDrawingLocks) : base(pieceTable, rtfBuilder, shouldExportCommonDrawingLocks) {
		}
		/// <summary>
		/// Only the lock set is exported from these properties.
		/// </summary>
		public override void Export(NonVisualGroupDrawingShapeProperties nonVisualGroupDrawingShapeProperties) {
			ProcessLocks(nonVisualGroupDrawingShapeProperties.Locks);
		}
		void ProcessLocks(GroupShapeLocks groupShapeLocks) {
			RtfGroupShapeLocksHelper locksHelper = new RtfGroupShapeLocksHelper(PieceTable, RtfBuilder, ShouldExportCommonDrawingLocks);
			locksHelper.Export(groupShapeLocks);
		}
	}
	#endregion
	#region RtfNonVisualConnectorPropertiesExportHelper
	public class RtfNonVisualConnectorPropertiesExportHelper : RtfNonVisualDrawingShapePropertiesExportHelper<NonVisualConnectorProperties> {
		public RtfNonVisualConnectorPropertiesExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, bool shouldExportCommonDrawingLocks) : base(pieceTable, rtfBuilder, shouldExportCommonDrawingLocks) {
		}
		public override void Export(NonVisualConnectorProperties nonVisualConnectorProperties) {
			ProcessLocks(nonVisualConnectorProperties.Locks);
		}
		void ProcessLocks(ConnectionShapeLocks locks) {
			RtfConnectionShapeLocksHelper locksHelper = new RtfConnectionShapeLocksHelper(PieceTable, this.RtfBuilder, ShouldExportCommonDrawingLocks);
			locksHelper.Export(locks);
		}
	}
	#endregion
	#region RtfNonVisualDrawingShapePropertiesExportHelper
	/// <summary>
	/// This non-generic class shares its name with its generic base and handles plain shape
	/// properties through RtfShapeLocksHelper.
	/// </summary>
	public class RtfNonVisualDrawingShapePropertiesExportHelper : RtfNonVisualDrawingShapePropertiesExportHelper<NonVisualDrawingShapeProperties> {
		public RtfNonVisualDrawingShapePropertiesExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, bool shouldExportCommonDrawingLocks) : base(pieceTable, rtfBuilder, shouldExportCommonDrawingLocks) {
		}
		public override void Export(NonVisualDrawingShapeProperties nonVisualDrawingShapeProperties) {
			ProcessLocks(nonVisualDrawingShapeProperties.Locks);
		}
		void ProcessLocks(ShapeLocks locks) {
			RtfShapeLocksHelper locksHelper = new RtfShapeLocksHelper(PieceTable, this.RtfBuilder, ShouldExportCommonDrawingLocks);
			locksHelper.Export(locks);
		}
	}
	#endregion
	#region RtfNonVisualPicturePropertiesExportHelper
	public class RtfNonVisualPicturePropertiesExportHelper : RtfNonVisualDrawingShapePropertiesExportHelper<NonVisualPictureProperties> {
		public RtfNonVisualPicturePropertiesExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, bool shouldExportCommonDrawingLocks) : base(pieceTable, rtfBuilder, shouldExportCommonDrawingLocks) {
		}
		public override void Export(NonVisualPictureProperties nonVisualPictureProperties) {
			ProcessPictureLocks(nonVisualPictureProperties.Locks);
		}
		void ProcessPictureLocks(PictureLocks locks) {
			RtfPictureLocksHelper locksHelper = new RtfPictureLocksHelper(PieceTable, this.RtfBuilder, ShouldExportCommonDrawingLocks);
			locksHelper.Export(locks);
		}
	}
	#endregion
	#region RtfObjectContentExporter
	/// <summary>
	/// Visitor over embedded object content; it keeps the shape helper and the run so each Visit
	/// can write the run's picture.
	/// </summary>
	public class RtfObjectContentExporter : IEmbeddedObjectContentVisitor {
		public RtfObjectContentExporter(RtfShapeExportHelper exportHelper, DrawingObjectContainerRun run) {
			ExportHelper = exportHelper;
			Run = run;
		}
		RtfShapeExportHelper ExportHelper { get; }
		DrawingObjectContainerRun Run { get; }
		/// <summary>
		/// The builder writes the OLE wrapper, and the callback produces the run's picture inside
		/// it.
		/// </summary>
		public void Visit(IOleObject oleObject) {
			ExportHelper.RtfBuilder.WriteOleObject(oleObject, () => ExportHelper.ProcessShpPict(Run));
		}
		public void Visit(IActiveX activeX) {
			// ActiveX content that is not an ActiveXEmbeddedContent is exported as the plain
			// picture, with no ActiveX wrapper.
			if (((object)activeX.Content as ActiveXEmbeddedContent) == null)
				ExportHelper.ProcessShpPict(Run);
			else
				ExportHelper.RtfBuilder.WriteActiveX(activeX, () => ExportHelper.ProcessShpPict(Run));
		}
	}
	#endregion
}
