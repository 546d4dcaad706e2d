/*
 * Presents a group of drawings to the public API and keeps a lazily built list of wrappers for its
 * members in step with the model. The first GetChildren call builds the list by visiting each
 * model drawing, which adds wrappers only for pictures, charts, shapes, nested groups and
 * connectors. After that, the collection's added, inserted and removed events update the list in
 * place. Invalidating the group also invalidates its fill and each child wrapper, and detaches the
 * event handlers. A group has no geometry or outline and returns null for both.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Pdf;
using CYMENEX.Printing.Export.Pdf;
using CYMENEX.Spreadsheet;
using CYMENEX.Spreadsheet.Drawings;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.API.Native.Implementation.Charts;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Export.Pdf;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Options;
using CYMENEX.SyvoRia.Services;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region NativeGroupShape
	internal class NativeGroupShape : NativeDrawingObject, IDrawingObjectVisitor {
		readonly GroupShape modelGroupShape;
		NativeShapeFill nativeFill;
		/// <summary>
		/// Null until built by CreateChildren or supplied by CreateChildrenInternal; the event
		/// handlers leave it alone while it is null.
		/// </summary>
		List<NativeDrawingObject> children;
		public NativeGroupShape(GroupShape modelGroupShape, NativeWorksheet worksheet)
			: base(modelGroupShape.DrawingObject, worksheet) {
			this.modelGroupShape = modelGroupShape;
			// Subscribed at construction so that a children list built later stays current; the
			// handlers are removed when the wrapper is invalidated.
			SubscribeDrawingCollectionEvents();
		}
		public GroupShape ModelGroupShape { get { return modelGroupShape; } }
		#region Properties
		public override ShapeType ShapeType {
			get {
				CheckValid();
				return ShapeType.Group;
			}
		}
		public override ShapeGeometry ShapeGeometry {
			get {
				CheckValid();
				return null;
			}
		}
		public override ShapeFill Fill {
			get {
				CheckValid();
				return nativeFill ?? (nativeFill = new NativeShapeFill(modelGroupShape.GroupShapeProperties, NativeWorkbook));
			}
		}
		public override ShapeOutline Outline {
			get {
				CheckValid();
				return null;
			}
		}
		/// <summary>
		/// Rotation is stored in model units and converted to and from whole degrees. Writes go
		/// through SetRotation, and IncrementRotation goes through Rotate on the model group.
		/// </summary>
		public override int Rotation {
			get {
				CheckValid();
				return UnitConverter.ModelUnitsToDegree(ModelGroupShape.GroupShapeProperties.Transform2D.Rotation);
			}
			set {
				CheckValid();
				ModelGroupShape.SetRotation(UnitConverter.DegreeToModelUnits(value));
			}
		}
		#endregion
		#region Methods
		public override void IncrementRotation(int degrees) {
			CheckValid();
			ModelGroupShape.Rotate(UnitConverter.DegreeToModelUnits(degrees));
		}
		public override int ZOrderPosition {
			get {
				CheckValid();
				return ModelGroupShape.ZOrder;
			}
			set {
				CheckValid();
				ModelGroupShape.ZOrder = value;
			}
		}
		/// <summary>
		/// Later calls return the same cached list, so changes applied by the collection events
		/// show up in a list the caller already holds.
		/// </summary>
		public override IReadOnlyList<Shape> GetChildren() {
			CheckValid();
			if (children == null)
				CreateChildren();
			return children;
		}
		#endregion
		protected internal override IDrawingObject ModelDrawing { get { return modelGroupShape; } }
		protected override void SetIsValid(bool value) {
			base.SetIsValid(value);
			if (nativeFill != null)
				nativeFill.IsValid = value;
			if (children != null)
				children.ForEach(item => item.IsValid = value);
			if (!value)
				UnsubscribeDrawingCollectionEvents();
		}
		void CreateChildren() {
			children = new List<NativeDrawingObject>();
			modelGroupShape.DrawingObjects.ForEach(item => item.Visit(this));
		}
		/// <summary>
		/// Replaces the list with the given shapes; each one must be a NativeDrawingObject or the
		/// cast throws. The shapes are then sorted by model collection index so their order matches
		/// the group's.
		/// </summary>
		internal void CreateChildrenInternal(IList<Shape> nativeChildren) {
			children = new List<NativeDrawingObject>();
			ArrayHelper.ForEach(nativeChildren, item => children.Add((NativeDrawingObject)item));
			children.Sort(new NativeDrawingObjectComparer());
		}
		#region Visitations
		class NativeDrawingObjectComparer : IComparer<NativeDrawingObject> {
			public int Compare(NativeDrawingObject x, NativeDrawingObject y) {
				return x.ModelDrawing.IndexInCollection.CompareTo(y.ModelDrawing.IndexInCollection);
			}
		}
		void IDrawingObjectVisitor.Visit(Picture picture) { children.Add(new NativePicture(picture, Worksheet)); }
		void IDrawingObjectVisitor.Visit(Chart chart) { children.Add(new NativeChart(chart, Worksheet)); }
		void IDrawingObjectVisitor.Visit(ModelShape shape) { children.Add(new NativeShape(shape, Worksheet)); }
		void IDrawingObjectVisitor.Visit(GroupShape groupShape) { children.Add(new NativeGroupShape(groupShape, Worksheet)); }
		void IDrawingObjectVisitor.Visit(ConnectionShape connectionShape) { children.Add(new NativeConnector(connectionShape, Worksheet)); }
		/// <summary>
		/// Form controls, SmartArt, slicers, timelines, extended charts and simple text boxes get
		/// no wrapper from visiting, so they are left out of the list built this way.
		/// </summary>
		void IDrawingObjectVisitor.Visit(FormControlBase formControl) { }
		void IDrawingObjectVisitor.Visit(SmartArtDiagram smartArt) { }
		void IDrawingObjectVisitor.Visit(SlicerFloatingObject slicerFloatingObject) { }
		void IDrawingObjectVisitor.Visit(TimelineFloatingObject timelineFloatingObject) { }
		void IDrawingObjectVisitor.Visit(ChartEx chartEx) { }
		void IDrawingObjectVisitor.Visit(SimpleTextBox simpleTextBox) { }
		#endregion
		#region drawing collection handlers
		void SubscribeDrawingCollectionEvents() {
			modelGroupShape.DrawingObjects.DrawingAdded += OnDrawingAdded;
			modelGroupShape.DrawingObjects.DrawingInserted += OnDrawingInserted;
			modelGroupShape.DrawingObjects.DrawingRemoved += OnDrawingRemoved;
		}
		void UnsubscribeDrawingCollectionEvents() {
			modelGroupShape.DrawingObjects.DrawingAdded -= OnDrawingAdded;
			modelGroupShape.DrawingObjects.DrawingInserted -= OnDrawingInserted;
			modelGroupShape.DrawingObjects.DrawingRemoved -= OnDrawingRemoved;
		}
		void OnDrawingAdded(object sender, DrawingObjectsCollectionChangedEventArgs e) {
			if (children == null)
				return;
			// Appended at the end through the visitor, so the same drawing kinds are skipped as
			// when the list is first built.
			e.Drawing.Visit(this);
		}
		void OnDrawingInserted(object sender, DrawingInsertedEventArgs e) {
			if (children == null)
				return;
			IDrawingObject drawing = e.Drawing;
			NativeDrawingObject nativeZOrder = null;
			// Besides the kinds the visitor wraps, ChartEx drawings are wrapped here unless their
			// layout is RegionMap. Any other drawing type leaves nativeZOrder null, and nothing is
			// inserted.
			switch (drawing.DrawingType) {
				case DrawingObjectType.Chart:
					nativeZOrder = new NativeChart((Chart)drawing, Worksheet);
					break;
				case DrawingObjectType.ChartEx:
					ChartEx chartEx = (ChartEx)drawing;
					if (chartEx.Layout == SeriesExLayout.RegionMap)
						break;
					nativeZOrder = new NativeChartEx(chartEx, Worksheet);
					break;
				case DrawingObjectType.Picture:
					nativeZOrder = new NativePicture((Picture)drawing, Worksheet);
					break;
				case DrawingObjectType.Shape:
					nativeZOrder = new NativeShape((ModelShape)drawing, Worksheet);
					break;
				case DrawingObjectType.ConnectionShape:
					nativeZOrder = new NativeConnector((ConnectionShape)drawing, Worksheet);
					break;
				case DrawingObjectType.GroupShape:
					nativeZOrder = new NativeGroupShape((GroupShape)drawing, Worksheet);
					break;
			}
			if (nativeZOrder != null) {
				// Inserts before the first child whose collection index is not below the event
				// index. With child indices 0, 1, 3 and e.Index 2, the scan stops at position 2
				// and the new wrapper goes ahead of the index-3 child.
				int position = 0;
				while (position < children.Count && children[position].ModelDrawing.IndexInCollection < e.Index)
					position++;
				children.Insert(position, nativeZOrder);
			}
		}
		void OnDrawingRemoved(object sender, DrawingObjectsCollectionChangedEventArgs e) {
			if (children == null)
				return;
			IDrawingObject drawing = e.Drawing;
			// Matches on the underlying drawing object rather than wrapper identity, and removes
			// only the first match found when scanning from the end.
			for (int i = children.Count - 1; i >= 0; i--) {
				NativeDrawingObject nativeDrawingObject = children[i];
				if (nativeDrawingObject.ModelDrawingObject == drawing.DrawingObject) {
					children.RemoveAt(i);
					return;
				}
			}
		}
		#endregion
		#region ExportToImage
		/// <summary>
		/// Returns null when the document model offers no shape image service or the service gives
		/// no result for the group's initial bounds.
		/// </summary>
		public override OfficeImage ExportToImage() {
			CheckValid();
			Services.IShapeImageService service = NativeWorkbook.DocumentModel.GetService<Services.IShapeImageService>();
			if (service != null) {
				ImageResult result = service.GetImage(modelGroupShape, GetShapeInitialBounds(modelGroupShape));
				if (result != null)
					return OfficeImage.CreateImage(result.Image);
			}
			return null;
		}
		#endregion
	}
	#endregion
}
