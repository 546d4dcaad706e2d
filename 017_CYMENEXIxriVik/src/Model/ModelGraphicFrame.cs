/*
 * A graphic-frame drawing object that holds non-visual drawing properties, non-visual frame
 * properties, a 2D transform and replaceable graphic data. All of these are created against the
 * piece table passed to the constructor. Assigning graphic data goes through HistoryHelper.
 * Cloning copies every part inside one transacted change on a frame in the copy manager's target
 * piece table.
 */
#region Using Directives
using System;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Pdf;
using CYMENEX.IxriVik.Model.DrawingObjects;
using CYMENEX.IxriVik.Model.History;
#endregion

namespace CYMENEX.IxriVik.Model {
	#region ModelGraphicFrame
	public class ModelGraphicFrame : DrawingObject {
		readonly NonVisualDrawingObjectProperties nonVisualDrawingProperties;
		readonly NonVisualGraphicFrameProperties nonVisualGraphicFrameProperties;
		IGraphicData graphicData;
		public ModelGraphicFrame(PieceTable pieceTable)
			: base(pieceTable) {
			// PieceTable and DocumentModel are read from the base class, which the base
			// constructor has already set up.
			this.nonVisualDrawingProperties = new NonVisualDrawingObjectProperties(PieceTable);
			this.nonVisualGraphicFrameProperties = new NonVisualGraphicFrameProperties(PieceTable);
			Transform2D = new Transform2D(DocumentModel);
		}
		protected internal override Transform2D Transform2D { get; }
		public override NonVisualDrawingObjectProperties NonVisualDrawingProperties { get { return nonVisualDrawingProperties; } }
		public NonVisualGraphicFrameProperties NonVisualGraphicFrameProperties { get { return nonVisualGraphicFrameProperties; } }
		public override bool IsWatermark => false;
		public IGraphicData GraphicData {
			get { return graphicData; }
			set {
				// The old value and the new value are passed together with a setter lambda, so the
				// field is written by HistoryHelper rather than assigned directly here.
				HistoryHelper.SetProperty(PieceTable, v => graphicData = v, GraphicData, value);
			}
		}
		public override DrawingObjectType Type { get { return DrawingObjectType.GraphicFrame; } }
		public override bool HasEffects { get { return false; } }
		/// <summary>
		/// The locks come from the graphic-frame properties, not from the general non-visual
		/// drawing properties.
		/// </summary>
		public override ICommonDrawingLocks Locks => NonVisualGraphicFrameProperties.Locks;
		#region IDrawingObject Members
		public override IDrawingObject Clone(DocumentModelCopyManager copyManager) {
			// The copy is built in the target piece table, and all four parts are copied inside a
			// single DoTransactedChanges call. GraphicData must be non-null, since Clone is called
			// on it.
			ModelGraphicFrame result = new ModelGraphicFrame(copyManager.TargetPieceTable);
			result.DoTransactedChanges(() => {
				result.NonVisualDrawingProperties.CopyFrom(NonVisualDrawingProperties);
				result.NonVisualGraphicFrameProperties.CopyFrom(NonVisualGraphicFrameProperties);
				result.Transform2D.CopyFrom(Transform2D);
				result.GraphicData = GraphicData.Clone();
			});
			// The shape id is copied only when the copy manager asks for it. Otherwise the new
			// frame keeps its own id.
			if (copyManager.ShouldCopyShapeId)
				result.ShapeId = ShapeId;
			return result;
		}
		public override void Accept(IDrawingObjectVisitor visitor) {
			 visitor.Visit(this);
		}
		protected override IDrawingObjectImageCache CreateImageCache() {
			throw new NotImplementedException();
		}
		#endregion
	}
	#endregion
}
