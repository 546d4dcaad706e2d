/*
 * Wraps a model drawing object as a public drawing object, converting positions and sizes between
 * the document's units and model units through the owning sub-document. Line and fill wrappers are
 * built lazily and released with the model object, while the hyperlink wrapper is rebuilt whenever
 * the model's click hyperlink changes. Offset and Size writes run inside one document update: the
 * bounds are clamped through the parent chain's ValidateChildBounds, scaled by any parent group's
 * child scale, stored, and then reported upward through OnChildChanged. Subclasses supply the
 * outline, fill, style and rotation storage.
 */
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using System;
using System.Drawing;
using CYMENEX.Office.Utils.UndoEngine;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.Office;
using Model = CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	abstract class NativeDrawingObject : ModelObjectWrapper<IDrawingObject>, NestedShape, DrawingObject {
		/// <summary>
		/// Built on first access through the virtual CreateLine and CreateFill, so subclasses can
		/// supply their own wrappers; release only touches the wrappers already created.
		/// </summary>
		readonly Lazy<NativeShapeLine> lineLazy;
		readonly Lazy<NativeShapeFill> fillLazy;
		/// <summary>
		/// Cached wrapper over the model's click hyperlink, replaced by UpdateHyperlink whenever
		/// ShouldUpdateHyperlink finds it out of step with the model.
		/// </summary>
		NativeShapeHyperlink hyperlink;

		protected NativeDrawingObject(NativeSubDocument document, IDrawingObject drawingObject, NativeShape owner ) 
			: base(drawingObject) {
			// Only the document and model object are checked; owner may be null for an object that
			// no NativeShape wraps.
			Guard.ArgumentNotNull((object)document, "document");
			Guard.ArgumentNotNull((object)drawingObject, "drawingObject");

			this.Document = document;
			this.Owner = owner;
			this.lineLazy = new Lazy<NativeShapeLine>(CreateLine);
			this.fillLazy = new Lazy<NativeShapeFill>(CreateFill);
			this.Factory = new NativeDrawingObjectFactory(this.Document, this);
		}

		#region Properties

		internal NativeDrawingObjectFactory Factory { get; private set; }
		internal IDrawingObject ModelDrawingObject { get { return this.ModelObject; } }
		internal NativeSubDocument Document { get; private set; }
		internal DocumentModel DocumentModel { get { return this.Document.DocumentModel; } }
		internal PieceTable PieceTable { get { return this.Document.PieceTable; } }
		internal NativeShapeFill NativeShapeFill { get { return this.fillLazy.Value; } }
		internal NativeShapeLine NativeShapeLine { get { return this.lineLazy.Value; } }
		internal HyperlinkProperties HyperlinkProperties {
			get { return this.DrawingObjectProperties.ClickHyperlink; }
			set {
				this.DrawingObjectProperties.ClickHyperlink = value;
			}
		}

		NonVisualDrawingObjectProperties DrawingObjectProperties { get { return this.ModelObject.NonVisualDrawingProperties; } }
		DocumentModelUnitConverter UnitConverter { get { return this.DocumentModel.UnitConverter; } }
		internal NativeShape Owner { get; set; }
		/// <summary>
		/// Returns the NativeShape that wraps this object when there is one, otherwise this object
		/// itself.
		/// </summary>
		internal DrawingObject TopLevelObject { get { return this.Owner ?? (DrawingObject)this; } }

		/// <summary>
		/// Null when there is no parent or the parent is not a group; sizes and offsets are then
		/// used without any scaling.
		/// </summary>
		internal NativeDrawingGroup ParentGroup { get { return NativeParent as NativeDrawingGroup; } }
		internal NativeDrawingObject NativeParent { get; set; }

		/// <summary>
		/// Unscaled offset in document units; GetOffset and SetOffset apply the parent group's
		/// child scale on top of it.
		/// </summary>
		internal PointF ActualOffset {
			get {
				float x = this.Document.ModelUnitsToUnitsF(this.ModelObject.Offset.X);
				float y = this.Document.ModelUnitsToUnitsF(this.ModelObject.Offset.Y);
				return new PointF(x, y);
			}
			set {
				float x = this.Document.UnitsToModelUnitsF(value.X);
				float y = this.Document.UnitsToModelUnitsF(value.Y);
				this.ModelObject.Offset = new PointF(x, y);
			}
		}

		internal SizeF ActualSize {
			get {
				float width = this.Document.ModelUnitsToUnitsF(this.ModelObject.Size.Width);
				float height = this.Document.ModelUnitsToUnitsF(this.ModelObject.Size.Height);
				return new SizeF(width, height);
			}
			set {
				float width = this.Document.UnitsToModelUnitsF(value.Width);
				float height = this.Document.UnitsToModelUnitsF(value.Height);
				this.ModelObject.Size = new SizeF(width, height);
			}
		}

		#endregion

		#region DrawingShape Members

		public string Name {
			get { return this.DrawingObjectProperties.Name; }
			set {
				this.DrawingObjectProperties.Name = value;
			}
		}

		/// <summary>
		/// The setter turns the scale into a new size and assigns it through Size, so clamping to
		/// the parent and the change notification still apply.
		/// </summary>
		public float ScaleX {
			get { return GetScaleX(this.Size); }
			set { this.Size = SetScaleX(this.Size, value); }
		}

		public float ScaleY {
			get { return GetScaleY(this.Size); }
			set { this.Size = SetScaleY(this.Size, value); }
		}

		/// <summary>
		/// Stored in model units and shown in degrees; the setter throws before any write when
		/// CanRotate forbids rotation.
		/// </summary>
		public float RotationAngle {
			get {
				return this.UnitConverter.ModelUnitsToDegreeF(this.GetRotationAngle());
			}
			set {
				if(!CanRotate())
					Exceptions.ThrowInvalidOperationException("This shape is locked from rotation.");
				this.SetRotationAngle(this.UnitConverter.DegreeToModelUnits(value));
			}
		}

		public PointF Offset {
			get { return GetOffset(); }
			set {
				// The move and the parent notification both happen inside a single
				// BeginUpdate/EndUpdate pair.
				this.DoTransactedAction(() => {
						this.SetOffsetFitToParent(value);
						if(this.NativeParent != null)
							this.NativeParent.OnChildChanged(this);
					});
			}
		}

		public SizeF Size {
			get { return GetSize(); }
			set {
				this.DoTransactedAction(() => {
						this.SetSizeFitToParent(value);
						if(this.NativeParent != null)
							this.NativeParent.OnChildChanged(this);
					});
			}
		}

		/// <summary>
		/// Converts the subclass's model-unit original size to document units; the scale properties
		/// compare Size against this value.
		/// </summary>
		public virtual SizeF OriginalSize {
			get {
				SizeF originalSize = this.GetOriginalSize();
				return new SizeF(this.Document.ModelUnitsToUnitsF(originalSize.Width), this.Document.ModelUnitsToUnitsF(originalSize.Height));
			}
		}

		public ShapeFill Fill { get { CheckIsReleased(); return this.NativeShapeFill; } }
		public ShapeLine Line { get { CheckIsReleased(); return this.NativeShapeLine; } }

		/// <summary>
		/// Syncs the cached wrapper with the model before returning it, so the result is null when
		/// the model has no click hyperlink.
		/// </summary>
		public Hyperlink Hyperlink {
			get {
				if(this.ShouldUpdateHyperlink())
					this.UpdateHyperlink();
				return this.hyperlink;
			}
		}

		public string Title {
			get { return this.DrawingObjectProperties.Title; }
			set {
				this.DrawingObjectProperties.Title = value;
			}
		}

		public string Description {
			get { return this.DrawingObjectProperties.Description; }
			set {
				this.DrawingObjectProperties.Description = value;
			}
		}

		public bool Decorative {
			get { return this.DrawingObjectProperties.Decorative; }
			set {
				this.DrawingObjectProperties.Decorative = value;
			}
		}

		public string AltText {
			get { return this.DrawingObjectProperties.AltText; }
			set {
				this.DrawingObjectProperties.AltText = value;
			}
		}

		public int Id { get { return this.DrawingObjectProperties.Id; } }

		public virtual ConnectorFormat ConnectorFormat { get { return null; } }
		public virtual ShapeFormat ShapeFormat { get { return null; } }
		public virtual PictureFormat PictureFormat { get { return null; } }
		public virtual OleFormat OleFormat { get { return null; } }
		public virtual ActiveXFormat ActiveXFormat { get { return null; } }
		public virtual ChartFormat ChartFormat { get { return null; } }
		public virtual WatermarkFormat WatermarkFormat { get { return null; } }

		/// <summary>
		/// Reports the parent's owning NativeShape when it has one, otherwise the parent itself;
		/// null for an object with no parent.
		/// </summary>
		public DrawingObject Parent { get { return (DrawingObject) NativeParent?.Owner ?? NativeParent; } }
		public virtual GroupShapeCollection GroupItems { get { return null; } }
		public  virtual CanvasShapeCollection CanvasItems { get { return null; } }

		public bool LockAspectRatio {
			get { return this.ModelObject.Locks.NoChangeAspect; }
			set { this.ModelObject.Locks.NoChangeAspect = value; }
		}

		/// <summary>
		/// Writes the model width directly, without the parent clamping, group scaling or
		/// notification that the Size setter applies.
		/// </summary>
		public float Width {
			get { return this.Document.ModelUnitsToUnitsF(this.ModelObject.Width); }
			set {
				this.ModelObject.Width = this.Document.UnitsToModelUnitsF(value);
			}
		}

		public float Height {
			get { return this.Document.ModelUnitsToUnitsF(this.ModelObject.Height); }
			set {
				this.ModelObject.Height = this.Document.UnitsToModelUnitsF(value);
			}
		}
		#endregion

		/// <summary>
		/// Creates hyperlink properties only when none exist, so a second call keeps the first
		/// link; the returned wrapper comes from the Hyperlink getter, which builds it on this
		/// read.
		/// </summary>
		public Hyperlink AddHyperlink() {
			if(this.HyperlinkProperties == null)
				this.HyperlinkProperties = new HyperlinkProperties(ModelObject.PieceTable);
			return this.Hyperlink;
		}
		/// <summary>
		/// Only clears the model properties; the next Hyperlink read releases the old wrapper and
		/// returns null.
		/// </summary>
		public void DeleteHyperlink() {
			this.HyperlinkProperties = null;
		}

		/// <summary>
		/// Releases the old wrapper before building a new one over the current properties, or
		/// leaving null when there are none.
		/// </summary>
		void UpdateHyperlink() {
			if(this.hyperlink != null)
				this.hyperlink.ReleaseModelObject();
			HyperlinkProperties properties = this.HyperlinkProperties;
			if(properties != null)
				this.hyperlink = new NativeShapeHyperlink(properties);
			else
				this.hyperlink = null;

		}
		/// <summary>
		/// True in three cases: properties removed while a wrapper exists, properties added while
		/// none exists, or properties whose Info no longer equals the wrapper's HyperlinkInfo.
		/// </summary>
		bool ShouldUpdateHyperlink() {
			HyperlinkProperties properties = this.HyperlinkProperties;
			if(properties == null && this.hyperlink != null)
				return true;
			if(properties != null && this.hyperlink == null)
				return true;
			if(properties != null && !properties.Info.Equals(this.hyperlink.HyperlinkInfo))
				return true;
			return false;
		}

		protected virtual NativeShapeFill CreateFill() {
			return new NativeShapeFill(this);
		}

		protected virtual NativeShapeLine CreateLine() {
			return new NativeShapeLine(this);
		}

		protected internal virtual float GetScaleX(SizeF size) {
			return ScalableObjectUtils.CalculateScale(this.OriginalSize, size, GetSourceRect()).Width;
		}

		protected internal virtual SizeF SetScaleX(SizeF size, float value) {
			// Math.Abs makes a negative scale act as its positive value, so -1.5 and 1.5 give the
			// same size.
			return ScalableObjectUtils.UpdateScaleX(this.OriginalSize, size, GetSourceRect(), Math.Abs(value));
		}

		protected internal virtual float GetScaleY(SizeF size) {
			return ScalableObjectUtils.CalculateScale(this.OriginalSize, size, GetSourceRect()).Height;
		}

		protected internal virtual SizeF SetScaleY(SizeF size, float value) {
			return ScalableObjectUtils.UpdateScaleY(this.OriginalSize, size, GetSourceRect(), Math.Abs(value));
		}

		internal void SetOffsetFitToParent(PointF offset) {
			SetBoundsFitToParent(new RectangleF(offset, Size));
		}

		internal void SetSizeFitToParent(SizeF size) {
			SetBoundsFitToParent(new RectangleF(Offset, size));
		}

		/// <summary>
		/// Bounds are first passed up the parent chain for validation, then size and offset are
		/// written only when they differ from the current scaled values, size before offset; this
		/// update nests inside any caller's.
		/// </summary>
		internal void SetBoundsFitToParent(RectangleF bounds) {
			DoTransactedAction(() => {
				if(NativeParent != null)
					bounds = NativeParent.ValidateChildBounds(bounds);
				SizeF newSize = bounds.Size;
				if(GetSize() != newSize)
					SetSize(newSize);
				PointF newLocation = bounds.Location;
				if(GetOffset() != newLocation)
					SetOffset(newLocation);
			});
		}

		/// <summary>
		/// Applies the parent group's child scale: with ChildScaleX 0.5, a stored width of 200
		/// reads as 100.
		/// </summary>
		SizeF GetSize() {
			SizeF size = this.ActualSize;
			if(this.ParentGroup != null) {
				size.Width *= this.ParentGroup.ChildScaleX;
				size.Height *= this.ParentGroup.ChildScaleY;
			}
			return size;
		}
		/// <summary>
		/// With an owning NativeShape the size goes through the owner's Size instead; otherwise the
		/// group scale is divided out, so writing 100 with ChildScaleX 0.5 stores 200, the inverse
		/// of GetSize.
		/// </summary>
		void SetSize(SizeF size) {
			if(Owner != null)
				Owner.Size = size;
			else {
				if(ParentGroup != null) {
					size.Width /= ParentGroup.ChildScaleX;
					size.Height /= ParentGroup.ChildScaleY;
				}
				ActualSize = size;
			}
		}

		PointF GetOffset() {
			PointF offset = ActualOffset;
			if(ParentGroup != null) {
				offset.X *= ParentGroup.ChildScaleX;
				offset.Y *= ParentGroup.ChildScaleY;
			}
			return offset;
		}
		/// <summary>
		/// Divides out the group scale like SetSize, but always writes this object's own offset,
		/// even when an owner exists.
		/// </summary>
		void SetOffset(PointF offset) {
			if(ParentGroup != null) {
				offset.X /= ParentGroup.ChildScaleX;
				offset.Y /= ParentGroup.ChildScaleY;
			}
			this.ActualOffset = offset;
		}
		/// <summary>
		/// Both style fills are solid fills made from the style's colour, or null without a style;
		/// GetStyleLineFill serves the line fill format's automatic fallback.
		/// </summary>
		internal IDrawingFill GetStyleShapeFill() {
			ShapeStyle style = this.GetStyle();
			return style != null ? DrawingSolidFill.Create(style.FillColor) : null;
		}
		internal IDrawingFill GetStyleLineFill() {
			ShapeStyle style = this.GetStyle();
			return style != null ? DrawingSolidFill.Create(style.LineColor) : null;
		}

		protected internal abstract Outline GetOutline();
		protected internal abstract IDrawingFill GetFill();
		protected internal abstract void SetFill(IDrawingFill fill);
		protected internal abstract ShapeStyle GetStyle();
		/// <summary>
		/// Empty by default; the scale calculations pass it to ScalableObjectUtils together with
		/// OriginalSize.
		/// </summary>
		protected internal virtual RelativeRect GetSourceRect() {
			return RelativeRect.Empty;
		}

		/// <summary>
		/// Fixed default in model units, which OriginalSize converts to document units for the
		/// scale calculations.
		/// </summary>
		protected internal virtual SizeF GetOriginalSize() {
			return new SizeF(1000, 1000);
		}

		protected abstract int GetRotationAngle();
		protected abstract void SetRotationAngle(int value);

		protected virtual bool CanRotate() {
			return true;
		}

		/// <summary>
		/// IsValueCreated is checked so release never builds a wrapper only to release it; the fill
		/// wrapper is disposed and the line wrapper released before the base release runs.
		/// </summary>
		protected override void OnModelObjectReleased() {
			if(this.fillLazy.IsValueCreated)
				this.fillLazy.Value.Dispose();
			if(this.lineLazy.IsValueCreated)
				this.lineLazy.Value?.ReleaseModelObject();
			base.OnModelObjectReleased();
		}

		public abstract ShapeType Type { get; }

		/// <summary>
		/// The default forwards the notice up the parent chain unchanged, so each ancestor's
		/// override sees the original child.
		/// </summary>
		protected internal virtual void OnChildChanged(NativeDrawingObject drawingObject) {
			if (NativeParent != null)
				NativeParent.OnChildChanged(drawingObject);
		}

		/// <summary>
		/// EndUpdate runs in finally, so an exception in the action still closes the update; calls
		/// nest, as the Offset setter's update wraps SetBoundsFitToParent's.
		/// </summary>
		void DoTransactedAction(Action action) {
			DocumentModel.BeginUpdate();
			try {
				action.Invoke();
			} finally {
				DocumentModel.EndUpdate();
			}
		}

		/// <summary>
		/// By default each level defers to its own parent, and the top of the chain returns the
		/// bounds unchanged; overrides can clamp them.
		/// </summary>
		protected virtual RectangleF ValidateChildBounds(RectangleF bounds) {
			return NativeParent != null ? NativeParent.ValidateChildBounds(bounds) : bounds;
		}
	}
}
