/*
 * Represents a connector drawing object whose locks come from its connector-specific properties
 * rather than from the base shape. It dispatches itself to visitors and clones itself into another
 * piece table.
 */
using System;
using CYMENEX.Utils;
using CYMENEX.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Model.History;

namespace CYMENEX.IxriVik.Model {
	#region ModelConnector

	public class ModelConnector : ModelShapeBase {
		public ModelConnector(PieceTable pieceTable) : base(pieceTable) {
			this.NonVisualConnectorProperties = new NonVisualConnectorProperties(PieceTable);
		}
		public override DrawingObjectType Type { get { return DrawingObjectType.Connector; } }
		public override ICommonDrawingLocks Locks { get { return NonVisualConnectorProperties.Locks; } }
		public override bool IsWatermark { get { return false; } }
		public NonVisualConnectorProperties NonVisualConnectorProperties { get; private set; }
		/// <summary>
		/// Builds the copy in the target piece table and copies base shape data, then connector
		/// properties, inside one transacted change. The shape id is carried over only when the
		/// copy manager asks for it.
		/// </summary>
		public override IDrawingObject Clone(DocumentModelCopyManager copyManager) {
			ModelConnector result = new ModelConnector(copyManager.TargetPieceTable);
			result.DoTransactedChanges(() => {
				result.CopyFromCore(this);
				result.NonVisualConnectorProperties.CopyFrom(NonVisualConnectorProperties);
			});
			if (copyManager.ShouldCopyShapeId)
				result.ShapeId = ShapeId;
			return result;
		}
		public override void Accept(IDrawingObjectVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
}
