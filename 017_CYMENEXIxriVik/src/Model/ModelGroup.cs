/*
 * Concrete group drawing object whose children live in an undoable collection tied to the piece
 * table. Every Modified event from that collection is reported as a Size change of the group.
 * Rotation, layout and size changes from children are picked out in OnChildChanged before the
 * change is passed to the base. A group reports that it fits its content and is not a watermark.
 */
using System;
using System.Collections.Generic;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.Office.History;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
namespace CYMENEX.IxriVik.Model {
	#region ModelGroup
	public class ModelGroup : ModelGroupBase {
		readonly UndoableCollection<IDrawingObject> items;
		public ModelGroup(PieceTable pieceTable)
			: base(pieceTable) {
			this.items = new UndoableCollection<IDrawingObject>(PieceTable);
			// Subscribed once in the constructor, so each Modified event from the collection
			// becomes a Size change on the group.
			this.items.Modified += OnItemsModified;
		}
		#region Properties
		public override DrawingObjectType Type { get { return DrawingObjectType.Group; } }
		public override IEnumerable<IDrawingObject> Items { get { return items; } }
		public override bool FitToContent { get { return true; } }
		public override bool IsWatermark { get {
			return false;
		} }
		#endregion
		protected override void AddItemCore(IDrawingObject item) {
			items.Add(item);
		}
		protected override bool RemoveItemCore(IDrawingObject drawingObject) {
			return items.Remove(drawingObject);
		}
		public override void Accept(IDrawingObjectVisitor visitor) {
			visitor.Visit(this);
		}
		protected override ModelGroupBase CreateInstance(PieceTable pieceTable) {
			return new ModelGroup(pieceTable);
		}
		void OnItemsModified(object sender, EventArgs e) {
			OnPropertyChanged(DrawingObjectChangeType.Size);
		}
		public override void OnChildChanged(DrawingObjectChangeType changeType) {
			switch (changeType) {
				case DrawingObjectChangeType.Rotation:
				case DrawingObjectChangeType.Layout:
				case DrawingObjectChangeType.Size:
					UpdateGroupLayoutProperties();
					break;
			}
			base.OnChildChanged(changeType);
		}
		public override void Visit(IDrawingObjectContainerVisitor visitor) {
			visitor.Visit(this);
		}
		public bool ShouldExportAsAlternateContent() {
			// Searches depth first: a picture directly inside, or inside a nested group at any
			// depth, returns true. Example: a group holding a shape and a subgroup that holds a
			// picture gives true, while a group of shapes alone gives false.
			foreach (IDrawingObject item in items) {
				if (item.Type == DrawingObjectType.Picture)
					return true;
				if (item.Type == DrawingObjectType.Group && (item as ModelGroup).ShouldExportAsAlternateContent())
					return true;
			}
			return false;
		}
		void UpdateGroupLayoutProperties() {
		}
	}
	#endregion
}
