/*
 * Models a locked canvas: a group whose children live in a plain list. The base group class calls
 * AddItemCore and RemoveItemCore to change that list, and CreateInstance to make a new empty
 * locked canvas in a given piece table. Child change notifications are routed to
 * Exceptions.ThrowInternalException instead of being passed up to a container.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.Model {
    public class ModelLockedCanvas : ModelGroupBase {
        readonly List<IDrawingObject> items = new List<IDrawingObject>();

        public ModelLockedCanvas(PieceTable pieceTable) : base(pieceTable) {
        }

        #region Props
        public override DrawingObjectType Type { get { return DrawingObjectType.LockedCanvas; } }
        public override IEnumerable<IDrawingObject> Items { get { return items; } }
        public override bool FitToContent { get { return false; } }
        public override bool IsWatermark { get { return false; } }
        #endregion
        #region Items
        protected override bool RemoveItemCore(IDrawingObject drawingObject) {
            return items.Remove(drawingObject);
        }
        #endregion
        public override void Accept(IDrawingObjectVisitor visitor) {
            visitor.Visit(this);
        }
        protected override void AddItemCore(IDrawingObject item) {
            items.Add(item);
        }
        protected override ModelGroupBase CreateInstance(PieceTable pieceTable) {
            return new ModelLockedCanvas(pieceTable);
        }
        public override void OnChildChanged(DrawingObjectChangeType changeType) {
            Exceptions.ThrowInternalException();
        }
        public override void Visit(IDrawingObjectContainerVisitor visitor) {
            visitor.Visit(this);
        }
    }
}
