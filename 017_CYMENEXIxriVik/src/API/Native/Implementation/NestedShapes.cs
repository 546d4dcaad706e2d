/*
 * Exposes the children of a model group or canvas as native shapes, and lets callers add, ungroup
 * or remove them. The generic base re-reads the model container's Items on every access and wraps
 * each item in a new native object through the container's factory. Every Add method creates the
 * model object, appends it, and then fetches the new wrapper through Last. The whole step runs
 * inside DoShapeCreation, which checks the document and brackets the change in a document update.
 * The group subclass adds ungrouping, and the canvas subclass adds removal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Drawing;
using System.IO;

using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Services;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeNestedShapeCollection
	/// <summary>
	/// TShape is the native container that owns this collection and TModelShape is the model
	/// container whose Items it mirrors. Nothing is cached, so results always reflect the current
	/// model.
	/// </summary>
	abstract class NativeNestedShapeCollection<TShape, TModelShape> : NativeShapeCollectionBase, NestedShapeCollection where TShape : NativeDrawingObject where TModelShape : ContainerDrawingObject {
		protected abstract TModelShape ModelShape { get; }

		/// <summary>
		/// Changed only through DoLockedAction, which restores the earlier value, so nested locked
		/// actions keep the outer lock.
		/// </summary>
		protected bool IsLocked { get; private set; }
		protected TShape Shape { get; }
		protected NativeSubDocument Document => Shape.Document;
		protected override DocumentModel DocumentModel => PieceTable.DocumentModel;
		PieceTable PieceTable => Document.PieceTable;

		/// <summary>
		/// The Add methods read this right after AddItem to get a wrapper for the item just added,
		/// so that item must be the last one in Items.
		/// </summary>
		NativeDrawingObject Last => this[Count - 1];


		public int Count {
			get {
				Document.CheckValid();
				// Count() walks the Items sequence each time it is called, and CheckValid runs
				// first.
				return ModelShape.Items.Count();
			}
		}

		internal NativeDrawingObject this[int index] {
			get {
				Document.CheckValid();
				// Skip/FirstOrDefault makes an index at or past the end return null instead of
				// throwing, and Skip treats a negative count as zero, so a negative index returns
				// the first item.
				var modelShape = ModelShape.Items.Skip(index).FirstOrDefault();
				return modelShape != null ? Shape.Factory.Create(modelShape, null) : null;
			}
		}

		bool ICollection.IsSynchronized => false;
		object ICollection.SyncRoot => this;

		NestedShape CYMENEX.Office.ISimpleCollection<NestedShape>.this[int index] => this[index];


		internal NativeNestedShapeCollection(TShape container) {
			Shape = container;
		}

		/// <summary>
		/// Goes through the generic enumerator so that the CheckValid call there also covers
		/// non-generic enumeration.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator() {
			return ((IEnumerable<NestedShape>)this).GetEnumerator();
		}
		IEnumerator<NestedShape> IEnumerable<NestedShape>.GetEnumerator() {
			// CheckValid runs when the enumerator is created, but EnumerateShapes is lazy, so
			// Items is read only as MoveNext advances.
			Document.CheckValid();
			return EnumerateShapes().GetEnumerator();
		}

		void ICollection.CopyTo(Array array, int index) {
			Document.CheckValid();
			Guard.ArgumentNotNull(array, "array");
			// Takes a snapshot of the wrappers first so the length and index checks use a fixed
			// count. For example, with 3 shapes and an array of length 5, index may be 0 to 2.
			NativeDrawingObject[] shapes = EnumerateShapes().ToArray();
			Guard.ArgumentMatch(array, "array", arr => arr.Length >= shapes.Length);
			Guard.ArgumentIsInRange(0, array.Length - shapes.Length, index, "index");
			Array.Copy(shapes.ToArray(), 0, array, index, shapes.Length);
		}

		/// <summary>
		/// Lazy sequence that creates a new wrapper for each model item on every pass.
		/// </summary>
		protected IEnumerable<NativeDrawingObject> EnumerateShapes() {
			foreach (IDrawingObject shape in ModelShape.Items)
				yield return Shape.Factory.Create(shape, null);
		}

		/// <summary>
		/// The model shape gets its preset, configuration and default style before it is appended.
		/// Size and offset are applied afterwards through the native wrapper, which exists only
		/// once the item is in the container.
		/// </summary>
		public NestedShape AddShape(ShapeGeometryPreset preset, RectangleF bounds) {
			return DoShapeCreation(() => {
				ModelShape shape = new ModelShape(PieceTable);
				// This cast maps by underlying numeric value, so the two preset enumerations must
				// keep matching values.
				shape.ShapeProperties.ShapeType = (CYMENEX.Office.Drawing.ShapePreset)preset;
				ConfigureDrawingObject(shape);
				shape.SetUpDefaultStyle();
				ModelShape.AddItem(shape);
				NativeDrawingObject result = Last;
				result.SetSizeFitToParent(bounds.Size);
				result.SetOffsetFitToParent(bounds.Location);
				return result;
			});
		}

		/// <summary>
		/// Unlike the bounds overload, this one sets only the offset and never sets a size.
		/// </summary>
		public NestedShape AddPicture(DocumentImageSource imageSource, PointF location) {
			return DoShapeCreation(() => {
				ModelPicture picture = new ModelPicture(PieceTable);
				ConfigureDrawingObject(picture);
				ModelShape.AddItem(picture);
				NativeDrawingObject result = Last;
				result.PictureFormat.SetPicture(imageSource);
				result.SetOffsetFitToParent(location);
				return result;
			});
		}
		/// <summary>
		/// Image overloads convert through DocumentImageSource.FromGdiImage and delegate to the
		/// DocumentImageSource overloads.
		/// </summary>
		public NestedShape AddPicture(Image image, PointF location) {
			return AddPicture(DocumentImageSource.FromGdiImage(image), location);
		}
		public NestedShape AddPicture(DocumentImageSource imageSource, RectangleF bounds) {
			return DoShapeCreation(() => {
				ModelPicture picture = new ModelPicture(PieceTable);
				ConfigureDrawingObject(picture);
				ModelShape.AddItem(picture);
				NativeDrawingObject result = Last;
				result.PictureFormat.SetPicture(imageSource);
				result.SetSizeFitToParent(bounds.Size);
				result.SetOffsetFitToParent(bounds.Location);
				return result;
			});
		}
		public NestedShape AddPicture(Image image, RectangleF bounds) {
			return AddPicture(DocumentImageSource.FromGdiImage(image), bounds);
		}

		/// <summary>
		/// Adds an empty group. No default style, size or offset is applied.
		/// </summary>
		public NestedShape AddGroup() {
			return DoShapeCreation(() => {
				ModelGroup group = new ModelGroup(PieceTable);
				ConfigureDrawingObject(group);
				ModelShape.AddItem(group);
				NativeDrawingObject result = Last;
				return result;
			});
		}

		/// <summary>
		/// The endpoints become a normalized bounding box plus flip flags. Example: start (10,50)
		/// and end (40,20) give FlipH false and FlipV true, with bounds from (10,20) to (40,50),
		/// that is size 30x30 at offset (10,20).
		/// </summary>
		public NestedShape AddLine(PointF start, PointF end) {
			return DoShapeCreation(() => {
				ModelConnector connector = new ModelConnector(PieceTable);
				ConfigureDrawingObject(connector);
				connector.SetUpDefaultStyle();
				CYMENEX.Office.Drawing.Transform2D transform2D = connector.ShapeProperties.Transform2D;
				// The flips keep the line's direction, which the min/max bounds below lose. They
				// are set on the model before it is appended.
				transform2D.FlipH = start.X > end.X;
				transform2D.FlipV = start.Y > end.Y;
				ModelShape.AddItem(connector);
				float leftTopX = Math.Min(start.X, end.X);
				float leftTopY = Math.Min(start.Y, end.Y);
				float rightBottomX = Math.Max(start.X, end.X);
				float rightBottomY = Math.Max(start.Y, end.Y);
				RectangleF shapeBounds = RectangleF.FromLTRB(leftTopX, leftTopY, rightBottomX, rightBottomY);
				NativeDrawingObject result = Last;
				// Forced to Straight before sizing, so the line is a straight connector across the
				// computed box.
				result.ConnectorFormat.ConnectorType = ConnectorType.Straight;
				result.SetSizeFitToParent(shapeBounds.Size);
				result.SetOffsetFitToParent(shapeBounds.Location);
				return result;
			});
		}

		/// <summary>
		/// In the OLE overloads, a stream means Embedded content and a file name means Linked
		/// content. When no progId is given, it comes from DetectProgId(fileName). The PointF
		/// overloads pass SizeF.Empty so no size is set. The content is built while the arguments
		/// are evaluated, before DoShapeCreation checks the document.
		/// </summary>
		public NestedShape AddOleObject(Stream stream, string progId, DocumentImageSource presentation, PointF location) {
			return AddOleObjectCore(CreateEmbeddedOleObjectContent(stream), OleInsertType.Embedded, progId, OleObjectRepresentationType.Content, presentation, location, SizeF.Empty);
		}
		public NestedShape AddOleObject(Stream stream, string progId, Image presentation, PointF location) {
			return AddOleObjectCore(CreateEmbeddedOleObjectContent(stream), OleInsertType.Embedded, progId, OleObjectRepresentationType.Content, DocumentImageSource.FromGdiImage(presentation), location, SizeF.Empty);
		}
		public NestedShape AddOleObject(string fileName, string progId, DocumentImageSource presentation, PointF location) {
			return AddOleObjectCore(CreateExternalOleObjectContent(fileName), OleInsertType.Linked, progId, OleObjectRepresentationType.Content, presentation, location, SizeF.Empty);
		}
		public NestedShape AddOleObject(string fileName, string progId, Image presentation, PointF location) {
			return AddOleObjectCore(CreateExternalOleObjectContent(fileName), OleInsertType.Linked, progId, OleObjectRepresentationType.Content, DocumentImageSource.FromGdiImage(presentation), location, SizeF.Empty);
		}
		public NestedShape AddOleObject(string fileName, DocumentImageSource presentation, PointF location) {
			return AddOleObjectCore(CreateExternalOleObjectContent(fileName), OleInsertType.Linked, DetectProgId(fileName), OleObjectRepresentationType.Content, presentation, location, SizeF.Empty);
		}
		public NestedShape AddOleObject(string fileName, Image presentation, PointF location) {
			return AddOleObjectCore(CreateExternalOleObjectContent(fileName), OleInsertType.Linked, DetectProgId(fileName), OleObjectRepresentationType.Content, DocumentImageSource.FromGdiImage(presentation), location, SizeF.Empty);
		}

		/// <summary>
		/// The AsIcon overloads differ from AddOleObject only in passing
		/// OleObjectRepresentationType.Icon as the draw aspect.
		/// </summary>
		public NestedShape AddOleObjectAsIcon(Stream stream, string progId, DocumentImageSource presentation, PointF location) {
			return AddOleObjectCore(CreateEmbeddedOleObjectContent(stream), OleInsertType.Embedded, progId, OleObjectRepresentationType.Icon, presentation, location, SizeF.Empty);
		}
		public NestedShape AddOleObjectAsIcon(Stream stream, string progId, Image icon, PointF location) {
			return AddOleObjectCore(CreateEmbeddedOleObjectContent(stream), OleInsertType.Embedded, progId, OleObjectRepresentationType.Icon, DocumentImageSource.FromGdiImage(icon), location, SizeF.Empty);
		}
		public NestedShape AddOleObjectAsIcon(string fileName, string progId, DocumentImageSource icon, PointF location) {
			return AddOleObjectCore(CreateExternalOleObjectContent(fileName), OleInsertType.Linked, progId, OleObjectRepresentationType.Icon, icon, location, SizeF.Empty);
		}
		public NestedShape AddOleObjectAsIcon(string fileName, string progId, Image icon, PointF location) {
			return AddOleObjectCore(CreateExternalOleObjectContent(fileName), OleInsertType.Linked, progId, OleObjectRepresentationType.Icon, DocumentImageSource.FromGdiImage(icon), location, SizeF.Empty);
		}
		public NestedShape AddOleObjectAsIcon(string fileName, DocumentImageSource icon, PointF location) {
			return AddOleObjectCore(CreateExternalOleObjectContent(fileName), OleInsertType.Linked, DetectProgId(fileName), OleObjectRepresentationType.Icon, icon, location, SizeF.Empty);
		}
		public NestedShape AddOleObjectAsIcon(string fileName, Image icon, PointF location) {
			return AddOleObjectCore(CreateExternalOleObjectContent(fileName), OleInsertType.Linked, DetectProgId(fileName), OleObjectRepresentationType.Icon, DocumentImageSource.FromGdiImage(icon), location, SizeF.Empty);
		}

		public NestedShape AddOleObject(Stream stream, string progId, DocumentImageSource presentation, RectangleF bounds) {
			return AddOleObjectCore(CreateEmbeddedOleObjectContent(stream), OleInsertType.Embedded, progId, OleObjectRepresentationType.Content, presentation, bounds.Location, bounds.Size);
		}
		public NestedShape AddOleObject(Stream stream, string progId, Image presentation, RectangleF bounds) {
			return AddOleObjectCore(CreateEmbeddedOleObjectContent(stream), OleInsertType.Embedded, progId, OleObjectRepresentationType.Content, DocumentImageSource.FromGdiImage(presentation), bounds.Location, bounds.Size);
		}
		public NestedShape AddOleObject(string fileName, string progId, DocumentImageSource presentation, RectangleF bounds) {
			return AddOleObjectCore(CreateExternalOleObjectContent(fileName), OleInsertType.Linked, progId, OleObjectRepresentationType.Content, presentation, bounds.Location, bounds.Size);
		}
		public NestedShape AddOleObject(string fileName, string progId, Image presentation, RectangleF bounds) {
			return AddOleObjectCore(CreateExternalOleObjectContent(fileName), OleInsertType.Linked, progId, OleObjectRepresentationType.Content, DocumentImageSource.FromGdiImage(presentation), bounds.Location, bounds.Size);
		}
		public NestedShape AddOleObject(string fileName, DocumentImageSource presentation, RectangleF bounds) {
			return AddOleObjectCore(CreateExternalOleObjectContent(fileName), OleInsertType.Linked, DetectProgId(fileName), OleObjectRepresentationType.Content, presentation, bounds.Location, bounds.Size);
		}
		public NestedShape AddOleObject(string fileName, Image presentation, RectangleF bounds) {
			return AddOleObjectCore(CreateExternalOleObjectContent(fileName), OleInsertType.Linked, DetectProgId(fileName), OleObjectRepresentationType.Content, DocumentImageSource.FromGdiImage(presentation), bounds.Location, bounds.Size);
		}

		public NestedShape AddOleObjectAsIcon(Stream stream, string progId, DocumentImageSource icon, RectangleF bounds) {
			return AddOleObjectCore(CreateEmbeddedOleObjectContent(stream), OleInsertType.Embedded, progId, OleObjectRepresentationType.Icon, icon, bounds.Location, bounds.Size);
		}
		public NestedShape AddOleObjectAsIcon(Stream stream, string progId, Image icon, RectangleF bounds) {
			return AddOleObjectCore(CreateEmbeddedOleObjectContent(stream), OleInsertType.Embedded, progId, OleObjectRepresentationType.Icon, DocumentImageSource.FromGdiImage(icon), bounds.Location, bounds.Size);
		}
		public NestedShape AddOleObjectAsIcon(string fileName, string progId, DocumentImageSource icon, RectangleF bounds) {
			return AddOleObjectCore(CreateExternalOleObjectContent(fileName), OleInsertType.Linked, progId, OleObjectRepresentationType.Icon, icon, bounds.Location, bounds.Size);
		}
		public NestedShape AddOleObjectAsIcon(string fileName, string progId, Image icon, RectangleF bounds) {
			return AddOleObjectCore(CreateExternalOleObjectContent(fileName), OleInsertType.Linked, progId, OleObjectRepresentationType.Icon, DocumentImageSource.FromGdiImage(icon), bounds.Location, bounds.Size);
		}
		public NestedShape AddOleObjectAsIcon(string fileName, DocumentImageSource icon, RectangleF bounds) {
			return AddOleObjectCore(CreateExternalOleObjectContent(fileName), OleInsertType.Linked, DetectProgId(fileName), OleObjectRepresentationType.Icon, icon, bounds.Location, bounds.Size);
		}
		public NestedShape AddOleObjectAsIcon(string fileName, Image icon, RectangleF bounds) {
			return AddOleObjectCore(CreateExternalOleObjectContent(fileName), OleInsertType.Linked, DetectProgId(fileName), OleObjectRepresentationType.Icon, DocumentImageSource.FromGdiImage(icon), bounds.Location, bounds.Size);
		}

		/// <summary>
		/// Order of steps: create the model object, append it, get its wrapper, position it, set
		/// its size if one is given, attach the content under the model object's non-visual name,
		/// then apply the representation image.
		/// </summary>
		NestedShape AddOleObjectCore(OleObjectContent content, OleInsertType connectionType, string progId, OleObjectRepresentationType drawAspect, DocumentImageSource imageSource, PointF location, SizeF size) {
			return DoShapeCreation(() => {
				CYMENEX.IxriVik.Model.OleObject oleObject = new CYMENEX.IxriVik.Model.OleObject();
				EmbeddedObject modelObject = new EmbeddedObject(PieceTable, oleObject);
				ConfigureDrawingObject(modelObject);
				ModelShape.AddItem(modelObject);
				NativeDrawingObject shape = Last;
				shape.SetOffsetFitToParent(location);
				// SizeF.IsEmpty is true only when width and height are both zero, so bounds with a
				// zero size keep the default size while the offset is still applied.
				if (!size.IsEmpty)
					shape.SetSizeFitToParent(size);
				NativeOleFormat oleFormat = (NativeOleFormat)shape.OleFormat;
				oleFormat.SetContent(content, connectionType, progId, modelObject.NonVisualDrawingProperties.Name);
				oleFormat.ChangeRepresentation(drawAspect, imageSource);
				return shape;
			});
		}

		/// <summary>
		/// CheckValid runs before any change. EndUpdate sits in finally so the update is always
		/// closed, even if creation throws. The container is told about the new child before the
		/// update ends.
		/// </summary>
		NativeDrawingObject DoShapeCreation(Func<NativeDrawingObject> func) {
			Document.CheckValid();
			DocumentModel.BeginUpdate();
			try {
				NativeDrawingObject result = func();
				Shape.OnChildChanged(result);
				return result;
			} finally {
				DocumentModel.EndUpdate();
			}
		}

		/// <summary>
		/// Saving and restoring IsLocked in finally keeps the flag correct when actions nest or
		/// throw.
		/// </summary>
		protected void DoLockedAction(Action action) {
			bool restoreIsLocked = IsLocked;
			IsLocked = true;
			try {
				action();
			} finally {
				IsLocked = restoreIsLocked;
			}
		}
		/// <summary>
		/// When already locked, the action is skipped entirely rather than run.
		/// </summary>
		protected void DoLockedActionIfNotLocked(Action action) {
			if (!IsLocked)
				DoLockedAction(action);
		}
	}
	#endregion

	#region NativeGroupShapeCollection
	/// <summary>
	/// Adds ungrouping to the nested collection of a group shape.
	/// </summary>
	class NativeGroupShapeCollection : NativeNestedShapeCollection<NativeDrawingGroup, ModelGroupBase>, GroupShapeCollection {
		protected override ModelGroupBase ModelShape => Shape.ModelGroup;

		/// <summary>
		/// A second copy of PieceTable, because the base class's property is private.
		/// </summary>
		PieceTable PieceTable => Document.PieceTable;


		internal NativeGroupShapeCollection(NativeDrawingGroup group)
			: base(group) {
		}


		/// <summary>
		/// A group with an Owner is top-level, so its children become separate runs in the
		/// paragraph. Otherwise the group sits inside another model container and its children move
		/// into that container. Both paths run inside one document update.
		/// </summary>
		public IEnumerable<DrawingObject> Ungroup() {
			Document.CheckValid();
			DocumentModel.BeginUpdate();
			try {
				if (Shape.Owner != null)
					return UngroupTopLevelShape(Shape.Owner);
				else {
					ContainerDrawingObject modelContainer = ModelShape.Container as ContainerDrawingObject;
					// Debug.Assert checks only in debug builds. In release a null container
					// reaches UngroupNestedShape unchecked.
					Debug.Assert(modelContainer != null);
					return UngroupNestedShape(modelContainer);
				}
			} finally {
				DocumentModel.EndUpdate();
			}
		}

		/// <summary>
		/// Each child is inserted as its own run at successive log positions starting at the
		/// group's position. It is positioned relative to the page and given the group's wrap type
		/// on both sides. The group run is deleted once all children are placed.
		/// </summary>
		List<DrawingObject> UngroupTopLevelShape(NativeShape groupShape) {
			DrawingObjectContainerRun groupRun = groupShape.DrawingObjectRun;
			DocumentLogPosition groupPosition = groupShape.LogPosition;
			Point offset = CalculateParentOffset(groupShape);
			List<DrawingObject> result = new List<DrawingObject>();
			foreach (IDrawingObject childShape in ModelShape.Ungroup()) {
				DrawingObjectRun childsRun = PieceTable.InsertDrawingObjectRunCore(groupShape.ParagraphIndex, groupPosition, childShape,
					false, false, true, false);
				// Advancing the position keeps the children in their original order.
				groupPosition++;
				childsRun.ContainerProperties.HorizontalPositionType = DrawingObjectHorizontalPositionType.Page;
				// Child offsets are relative to the group, so the group's page offset is added.
				// Example: child offset 12.6 and group offset 1000 give 1013. Math.Round rounds
				// halves to even, so 12.5 becomes 12.
				childsRun.ContainerProperties.HorizontalOffset = (int)Math.Round(childShape.Offset.X) + offset.X;
				childsRun.ContainerProperties.VerticalPositionType = DrawingObjectVerticalPositionType.Page;
				childsRun.ContainerProperties.VerticalOffset = (int)Math.Round(childShape.Offset.Y) + offset.Y;

				// The run now carries the position, so the child's own offset is cleared to keep
				// it from being counted twice.
				childShape.Offset = new PointF(0, 0);
				childsRun.CreateTextWrap(groupRun.TextWrap.Type, DrawingObjectTextWrapSide.Both, null);
				result.Add(new NativeShape(Document, childsRun.GetRunIndex()));
			}
			DocumentModel.UnsafeEditor.DeleteRuns(PieceTable, groupShape.ParagraphIndex, groupShape.RunIndex, 1);
			return result;
		}

		/// <summary>
		/// Resolves the group's anchor to page-relative coordinates, using the section that
		/// contains the group.
		/// </summary>
		Point CalculateParentOffset(NativeShape groupShape) {
			SectionIndex sectionIndex = DocumentModel.FindSectionIndex(groupShape.LogPosition);
			Section section = DocumentModel.Sections[sectionIndex];
			Point offset = new Point() {
				X = CalculateParrentOffsetX(groupShape.DrawingObjectRun.ContainerProperties, section),
				Y = CalculateParrentOffsetY(groupShape.DrawingObjectRun.ContainerProperties, section)
			};
			return offset;
		}
		/// <summary>
		/// Page and LeftMargin offsets are returned as is. Margin adds the left margin, and
		/// RightMargin adds page width minus right margin. Example: width 12240, right margin 1440,
		/// offset 100 give 10900. Any other type returns 0 and drops the offset.
		/// </summary>
		int CalculateParrentOffsetX(DrawingObjectContainerProperties properties, Section section) {
			switch (properties.HorizontalPositionType) {
				case DrawingObjectHorizontalPositionType.Page:
				case DrawingObjectHorizontalPositionType.LeftMargin:
					return properties.HorizontalOffset;
				case DrawingObjectHorizontalPositionType.Margin:
					return properties.HorizontalOffset + section.Margins.Left;
				case DrawingObjectHorizontalPositionType.RightMargin:
					return properties.HorizontalOffset + section.Page.Width - section.Margins.Right;
			}
			return 0;
		}
		/// <summary>
		/// Mirrors the horizontal rules: TopMargin is returned as is, Margin adds the top margin,
		/// and BottomMargin adds page height minus bottom margin. Example: Margin with top margin
		/// 1440 and offset 500 gives 1940. Other types give 0.
		/// </summary>
		int CalculateParrentOffsetY(DrawingObjectContainerProperties properties, Section section) {
			switch (properties.VerticalPositionType) {
				case DrawingObjectVerticalPositionType.Page:
				case DrawingObjectVerticalPositionType.TopMargin:
					return properties.VerticalOffset;
				case DrawingObjectVerticalPositionType.Margin:
					return properties.VerticalOffset + section.Margins.Top;
				case DrawingObjectVerticalPositionType.BottomMargin:
					return properties.VerticalOffset + section.Page.Height - section.Margins.Bottom;
			}
			return 0;
		}

		/// <summary>
		/// Child offsets are shifted into the parent's coordinate space by adding the group's
		/// offset. Example: group (100,50) and child (10,20) give (110,70). The group is removed
		/// after all children have moved.
		/// </summary>
		List<DrawingObject> UngroupNestedShape(ContainerDrawingObject parentContainer) {
			// The returned wrappers are copied from the group's items before ModelShape.Ungroup
			// runs, while the items still belong to the group.
			List<DrawingObject> result = new List<DrawingObject>(Shape.GroupItems);

			foreach (IDrawingObject childShape in ModelShape.Ungroup()) {
				PointF offset = childShape.Offset;
				offset.X += ModelShape.Offset.X;
				offset.Y += ModelShape.Offset.Y;
				childShape.Offset = offset;
				parentContainer.AddItem(childShape);
			}
			parentContainer.RemoveItem(ModelShape);
			return result;
		}
	}
	#endregion

	#region NativeCanvasShapeCollection
	class NativeCanvasShapeCollection : NativeNestedShapeCollection<NativeDrawingCanvas, ModelCanvas>, CanvasShapeCollection {
		protected override ModelCanvas ModelShape => Shape.ModelCanvas;

		internal NativeCanvasShapeCollection(NativeDrawingCanvas canvas)
			: base(canvas) {
		}


		/// <summary>
		/// Removes the model item first, then releases the wrapper's hold on its model object. This
		/// runs without its own document update.
		/// </summary>
		public void Remove(NestedShape shape) {
			Guard.ArgumentNotNull(shape, "shape");
			Document.CheckValid();
			Guard.ArgumentNotNull(shape, "shape");

			NativeDrawingObject nativeShape = (NativeDrawingObject)shape;
			ModelShape.RemoveItem(nativeShape.ModelDrawingObject);
			nativeShape.ReleaseModelObject();
		}


		public void RemoveAt(int index) {
			Document.CheckValid();
			// An out-of-range index makes the indexer return null, so nothing is removed and no
			// exception is thrown.
			NestedShape shape = this[index];
			if (shape != null)
				Remove(shape);
		}

		public void Clear() {
			Document.CheckValid();
			DocumentModel.DoAtomicAction(() => {
				// A snapshot is taken first because Remove changes Items. Removal runs from last
				// to first inside one atomic action.
				NativeDrawingObject[] array = EnumerateShapes().ToArray();
				for (int i = array.Length - 1; i >= 0; i--)
					Remove(array[i]);
			});
		}
	}
	#endregion
}
