/*
 * Represents a drawing object placed in a paragraph as a text run. The abstract container run owns
 * the container, graphic-frame and non-visual properties. Size, inline and text-wrap edits go
 * through atomic actions or undo history, and the resulting change actions are applied to this
 * run's own index in the piece table. Container-property and drawing-object changes can trigger a
 * recalculation of the effect extent, the extra margin that rotation or effects add around the
 * extent. Copying inserts a placeholder space, converts the object, or inserts a new run and
 * copies properties across. DrawingObjectRun holds the concrete object and keeps embedded objects
 * registered in the piece table while the run is present.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CYMENEX.IxriVik.Model {
	#region DrawingObjectContainerRun (abstract class)
	public abstract class DrawingObjectContainerRun : TextRunBase, IDrawingObjectContainer, IDrawingObjectContainerAcceptor, IPieceTableObjectAccessor, IPieceTableObject, IRectangularObject, ILayoutExcludable, IDisposable {
		#region Events
		/// <summary>
		/// Raised from BeforeRunRemoved, after the drawing object has been notified and IsDeleted
		/// has been set.
		/// </summary>
		internal event EventHandler BeforeRunRemove;
		/// <summary>
		/// Raised from AfterRunInserted, after IsDeleted has been cleared.
		/// </summary>
		internal event EventHandler AfterRunInsert;
		#endregion
		readonly DrawingObjectContainerProperties containerProperties;
		readonly NonVisualGraphicFrameProperties graphicFrameProperties;
		readonly NonVisualDrawingObjectProperties drawingObjectProperties;
		/// <summary>
		/// SetInline writes this field directly, with no history entry and no change actions; the
		/// Inline setter records history and applies changes.
		/// </summary>
		bool inline;
		/// <summary>
		/// Starts as the shared WrapNone instance until a wrap is assigned.
		/// </summary>
		TextWrap textWrap = WrapNone.Instance;
		/// <summary>
		/// The PropertyChanged subscription is what makes extent edits recalculate the effect
		/// extent and push change actions to the layout.
		/// </summary>
		protected DrawingObjectContainerRun(Paragraph paragraph)
			: base(paragraph) {
			this.containerProperties = new DrawingObjectContainerProperties(PieceTable);
			this.containerProperties.PropertyChanged += OnContainerPropertiesChanged;
			this.graphicFrameProperties = new NonVisualGraphicFrameProperties(PieceTable);
			this.drawingObjectProperties = new NonVisualDrawingObjectProperties(PieceTable);
		}
		#region Properties
		public DrawingObjectContainerProperties ContainerProperties { get { return containerProperties; } }
		public NonVisualGraphicFrameProperties GraphicFrameProperties { get { return graphicFrameProperties; } }
		public NonVisualDrawingObjectProperties DrawingObjectProperties { get { return drawingObjectProperties; } }
		public abstract IDrawingObject DrawingObject { get; }
		public bool IsWatermark { get { return DrawingObject.IsWatermark; } }
		public bool HorizontalRule { get { return ContainerProperties.HorizontalRule; } }
		public bool NoShade { get { return ContainerProperties.NoShade; } }
		public bool LockAspectRatio {
			get { return GraphicFrameProperties.Locks.NoChangeAspect; }
			set { GraphicFrameProperties.Locks.NoChangeAspect = value; }
		}
		public bool ExcludeFromLayout { get; set; }
		internal bool IsDeleted { get; set; }
		bool IDrawingObjectContainer.FitToContent { get { return true; } }
		/// <summary>
		/// Both extents change inside one atomic action, and the drawing object is told with false,
		/// so the aspect-ratio lock is not applied to this combined change.
		/// </summary>
		public Size Size {
			get { return new Size(Width, Height); }
			set {
				DocumentModel.DoAtomicAction(() => {
					SetWidth(value.Width);
					SetHeight(value.Height);
					DrawingObject.OnContainerSizeChanged(false);
				});
			}
		}
		/// <summary>
		/// Truncates floats to ints (10.9 becomes 10) and writes the extents directly, without
		/// clearing relative sizes or notifying the drawing object.
		/// </summary>
		SizeF IDrawingObjectContainer.Size {
			get { return Size; }
			set {
				ContainerProperties.ExtentWidth = (int)value.Width;
				ContainerProperties.ExtentHeight = (int)value.Height;
			}
		}
		Size IRectangularObject.ActualSize { get { return Size; } set { Size = value; } }
		public int Width {
			get { return ContainerProperties.ExtentWidth; }
			set {
				DocumentModel.DoAtomicAction(() => {
					// The new height is derived from Size before SetWidth runs; after SetWidth,
					// Size would already hold the new width.
					if (LockAspectRatio)
						SetHeight(Internal.SizeUtils.CalculateHeightKeepAspectRatioRound((SizeF)Size, value));
					SetWidth(value);
					DrawingObject.OnContainerSizeChanged(LockAspectRatio);
				});
			}
		}
		public int Height {
			get { return ContainerProperties.ExtentHeight; }
			set {
				DocumentModel.DoAtomicAction(() => {
					// Mirrors the Width setter: the width is derived from the old size before the
					// new height is stored.
					if (LockAspectRatio)
						SetWidth(Internal.SizeUtils.CalculateWidthKeepAspectRatioRound((SizeF)Size, value));
					SetHeight(value);
					DrawingObject.OnContainerSizeChanged(LockAspectRatio);
				});
			}
		}
		/// <summary>
		/// Setting an absolute width also drops any relative horizontal size.
		/// </summary>
		void SetWidth(int value) {
			ContainerProperties.ExtentWidth = value;
			ContainerProperties.RelativeHorizontalSize = DrawingObjectRelativeHorizontalSize.Empty;
		}
		/// <summary>
		/// Setting an absolute height also drops any relative vertical size.
		/// </summary>
		void SetHeight(int value) {
			ContainerProperties.ExtentHeight = value;
			ContainerProperties.RelativeVerticalSize = DrawingObjectRelativeVerticalSize.Empty;
		}
		public bool Inline {
			get { return inline; }
			set {
				this.DocumentModel.BeginUpdate();
				try {
					// SetProperty returns whether the value differed; only then are the container
					// properties and wrap reset, all inside one Begin/EndUpdate.
					bool isPropertyChanged = CYMENEX.IxriVik.Model.History.HistoryHelper.SetProperty(PieceTable, v => {
						this.inline = v;
						ApplyChanges(DrawingObjectRunChangeActionsCalculator.CalculateChangeActions(DrawingObjectRunChangeType.Inline));
					}, Inline, value);
					if (isPropertyChanged)
						OnInlinePropertyChanged();
				} finally {
					this.DocumentModel.EndUpdate();
				}
			}
		}
		void OnInlinePropertyChanged() {
			// Switching between inline and floating resets the container properties. The wrap is
			// replaced through the TextWrap setter, so that replacement is also recorded in
			// history.
			this.ContainerProperties.Reset(true);
			this.TextWrap = new WrapNone();
		}
		internal void SetInline(bool value) {
			this.inline = value;
		}
		/// <summary>
		/// Each assignment is recorded in history and applies the change actions for a TextWrap
		/// change.
		/// </summary>
		public TextWrap TextWrap {
			get { return textWrap; }
			set {
				CYMENEX.IxriVik.Model.History.HistoryHelper.SetProperty(PieceTable, v => {
					textWrap = v;
					ApplyChanges(DrawingObjectRunChangeActionsCalculator.CalculateChangeActions(DrawingObjectRunChangeType.TextWrap));
				}, this.TextWrap, value);
			}
		}
		#endregion
		internal void CreateTextWrap(DrawingObjectTextWrapType type, DrawingObjectTextWrapSide side = DrawingObjectTextWrapSide.Both, WrapPolygon wrapPolygon = null) {
			this.TextWrap = CreateTextWrapCore(type, side, wrapPolygon);
		}
		/// <summary>
		/// Square and TopAndBottom ignore the polygon. Through and Tight use the given polygon, or
		/// a rectangle built from the wrap bounds when it is null. Any other type yields
		/// WrapNone.Instance.
		/// </summary>
		TextWrap CreateTextWrapCore(DrawingObjectTextWrapType type, DrawingObjectTextWrapSide side, WrapPolygon wrapPolygon) {
			switch (type) {
				case DrawingObjectTextWrapType.Square:
					return new WrapSquare(side);
				case DrawingObjectTextWrapType.Through:
					return new WrapThrough(side, wrapPolygon ?? CreateWrapPolygon());
				case DrawingObjectTextWrapType.Tight:
					return new WrapTight(side, wrapPolygon ?? CreateWrapPolygon());
				case DrawingObjectTextWrapType.TopAndBottom:
					return new WrapTopBottom();
			}
			return WrapNone.Instance;
		}
		/// <summary>
		/// Builds a closed rectangle of five points, the last repeating the first; bounds at (0,0)
		/// sized 100x50 give (0,0),(100,0),(100,50),(0,50),(0,0).
		/// </summary>
		internal WrapPolygon CreateWrapPolygon() {
			Rectangle wrapBounds = ContainerProperties.WrapBounds;
			List<Point> coords = new List<Point>();
			coords.Add(new Point(wrapBounds.Left, wrapBounds.Top));
			coords.Add(new Point(wrapBounds.Right, wrapBounds.Top));
			coords.Add(new Point(wrapBounds.Right, wrapBounds.Bottom));
			coords.Add(new Point(wrapBounds.Left, wrapBounds.Bottom));
			coords.Add(new Point(wrapBounds.Left, wrapBounds.Top));
			return new WrapPolygon(coords);
		}
		/// <summary>
		/// Keeps the current wrap's side and polygon. A missing side becomes the enum's default
		/// value, and a missing polygon makes Through or Tight generate one from the wrap bounds.
		/// </summary>
		internal void ChangeTextWrap(DrawingObjectTextWrapType type) {
			TextWrapPropertiesAccessor accessor = new TextWrapPropertiesAccessor(this.TextWrap);
			this.CreateTextWrap(type, accessor.WrapSide.GetValueOrDefault(), accessor.WrapPolygon);
		}
		PieceTable IPieceTableObject.PieceTable { get { return PieceTable; } }
		IPieceTableObject IPieceTableObjectAccessor.PieceTableObject { get { return this; } }
		#region Public methods
		public DocumentModelPosition GetPosition() {
			return PieceTable.GetRunModelPosition(this);
		}
		public void ResetCachedImage() {
			if (DrawingObject != null)
				DrawingObject.ResetCachedImage();
		}
		/// <summary>
		/// Selects exactly the one log position the run occupies; the update bracket makes setting
		/// start and end a single selection change.
		/// </summary>
		public void Select() {
			DocumentLogPosition position = PieceTable.GetRunLogPosition(this);
			Selection selection = DocumentModel.Selection;
			selection.BeginUpdate();
			try {
				selection.Start = position;
				selection.End = position + 1;
			} finally {
				selection.EndUpdate();
			}
		}
		#endregion
		/// <summary>
		/// A single extent edit can first fill in a missing effect extent and then apply that
		/// property's change actions.
		/// </summary>
		void OnContainerPropertiesChanged(object sender, CYMENEX.Office.OfficePropertyChangedEventArgs e) {
			if (ShouldCalculateEffectExtent(e.PropertyKey))
				EnsureEffectExtent();
			DocumentModelChangeActions changeActions = DrawingObjectContainerPropertiesChangeActionsCalculator.CalculateChangeActions(e.PropertyKey);
			ApplyChanges(changeActions);
		}
		/// <summary>
		/// True only when both extents are non-zero and the changed key is the width or height.
		/// </summary>
		bool ShouldCalculateEffectExtent(CYMENEX.Office.PropertyKey propertyKey) {
			if (ContainerProperties.ExtentWidth == 0)
				return false;
			if (ContainerProperties.ExtentHeight == 0)
				return false;
			if (propertyKey != DrawingObjectContainerProperties.ExtentWidthPropertyKey && propertyKey != DrawingObjectContainerProperties.ExtentHeightPropertyKey)
				return false;
			return true;
		}
		/// <summary>
		/// Computes only when no extent is stored yet and the object is rotated or has effects, so
		/// a stored extent is never overwritten here.
		/// </summary>
		protected void EnsureEffectExtent() {
			if (ContainerProperties.EffectExtent.IsEmpty && DrawingObject != null && (DrawingObject.RotationAngle != 0 || DrawingObject.HasEffects))
				CalculateEffectExtent();
		}
		internal void CalculateEffectExtent() {
			// ChangeSilently keeps the EffectExtent assignment from raising PropertyChanged and
			// re-entering OnContainerPropertiesChanged. If the calculation throws, the old extent
			// stays, and the finally still restores the flag on return.
			ContainerProperties.ChangeSilently = true;
			try {
				try {
					ContainerProperties.EffectExtent = CalculateEffectExtentCore();
				} catch (Exception) {
					return;
				}
			} finally {
				ContainerProperties.ChangeSilently = false;
			}
		}
		/// <summary>
		/// Lays out the object, formats it, then measures its render bounds from the unrotated
		/// formatted bounds. Each side of the extent is the non-negative gap between the rotated
		/// bounds and the render bounds, converted to model units. For example, a rotated left of
		/// 100 against a render left of 90 gives a left extent of 10 layout units before
		/// conversion. Empty render bounds give an empty extent.
		/// </summary>
		internal virtual DrawingObjectEffectExtent CalculateEffectExtentCore() {
			Layout.Engine.FloatingObjectSizeController controller = new Layout.Engine.FloatingObjectSizeController(PieceTable, null);
			controller.Initialize(this);
			Rectangle bounds = controller.CalculateActualSizeBounds(false, false);
			using (Layout.Engine.SimpleDrawingObjectFormatter formatter = new Layout.Engine.SimpleDrawingObjectFormatter(DocumentModel)) {
				bounds = formatter.Format(this, bounds, null);
			}
			Rectangle sourceBounds = new RenderBoundsCalculator().Calculate(this, bounds);
			if (!sourceBounds.IsEmpty) {
				bounds = controller.ApplyRotation(bounds, DrawingObject.RotationAngle);
				return new DrawingObjectEffectExtent() {
					Left = DocumentModel.ToDocumentLayoutUnitConverter.ToModelUnits(Math.Max(0, bounds.Left - sourceBounds.Left)),
					Top = DocumentModel.ToDocumentLayoutUnitConverter.ToModelUnits(Math.Max(0, bounds.Top - sourceBounds.Top)),
					Right = DocumentModel.ToDocumentLayoutUnitConverter.ToModelUnits(Math.Max(0, sourceBounds.Right - bounds.Right)),
					Bottom = DocumentModel.ToDocumentLayoutUnitConverter.ToModelUnits(Math.Max(0, sourceBounds.Bottom - bounds.Bottom)),
				};
			}
			return new DrawingObjectEffectExtent();
		}
		#region IDrawingObjectContainer Members
		/// <summary>
		/// A deleted run ignores changes. The run index is recalculated on every call, and the
		/// actions cover just that single run.
		/// </summary>
		public virtual void ApplyChanges(DocumentModelChangeActions changeActions) {
			if (IsDeleted)
				return;
			RunIndex runIndex = PieceTable.CalculateRunIndex(this);
			try {
				DocumentModel.BeginUpdate();
				PieceTable.ApplyChangesCore(changeActions, runIndex, runIndex);
			} finally {
				DocumentModel.EndUpdate();
			}
		}
		#endregion
		#region IDrawingObjectContainerAcceptor members
		void IDrawingObjectContainerAcceptor.Visit(IDrawingObjectContainerVisitor visitor) {
			Accept(visitor);
		}
		#endregion
		protected abstract void Accept(IDrawingObjectContainerVisitor visitor);
		#region IDrawingObjectContainer Members
		void IDrawingObjectContainer.OnChildChanged(DrawingObjectChangeType changeType) {
			OnDrawingObjectChanged(changeType);
		}
		#endregion
		/// <summary>
		/// A size change copies the object's size into the extents silently and recalculates the
		/// extent only when the angle is positive. Rotation and decoration changes always
		/// recalculate. The change actions then reach the layout.
		/// </summary>
		protected internal virtual void OnDrawingObjectChanged(DrawingObjectChangeType changeType) {
			if (changeType == DrawingObjectChangeType.Size) {
				SyncSizeWithDrawingObject();
				if (DrawingObject.RotationAngle > 0)
					CalculateEffectExtent();
			}
			if (changeType == DrawingObjectChangeType.Rotation || changeType == DrawingObjectChangeType.Decoration)
				CalculateEffectExtent();
			DocumentModelChangeActions changeActions = DrawingObjectChangeActionsCalculator.CalculateChangeActions(changeType);
			ApplyChanges(changeActions);
		}
		/// <summary>
		/// Done silently so that the extent update does not re-enter OnContainerPropertiesChanged.
		/// </summary>
		internal void SyncSizeWithDrawingObject() {
			ContainerProperties.ChangeSilently = true;
			try {
				ContainerProperties.ApplyExtentSize(DrawingObject.Size.ToSize());
			} finally {
				ContainerProperties.ChangeSilently = false;
			}
		}
		/// <summary>
		/// Locks are copied only when the drawing object has them; size and non-visual properties
		/// are always synchronized.
		/// </summary>
		internal void SyncWithDrawingObject() {
			if (DrawingObject.Locks != null)
				GraphicFrameProperties.Locks.CopyFrom(DrawingObject.Locks);
			SyncSizeWithDrawingObject();
			DrawingObjectProperties.CopyFrom(DrawingObject.NonVisualDrawingProperties);
		}
		/// <summary>
		/// The order matters: the object is notified, then the run is marked deleted so later
		/// ApplyChanges calls return early, then listeners are told.
		/// </summary>
		protected internal override void BeforeRunRemoved() {
			if (DrawingObject != null)
				DrawingObject.OnContainerRemove();
			IsDeleted = true;
			if (BeforeRunRemove != null)
				BeforeRunRemove(this, EventArgs.Empty);
		}
		protected internal override void AfterRunInserted() {
			if (DrawingObject != null)
				DrawingObject.OnContainerInsert();
			IsDeleted = false;
			if (AfterRunInsert != null)
				AfterRunInsert(this, EventArgs.Empty);
		}
		/// <summary>
		/// When the copy manager rejects the drawing object, a single space is inserted instead and
		/// the run found at the target index is returned.
		/// </summary>
		public override TextRunBase Copy(DocumentModelCopyManager copyManager) {
			PieceTable destinationPieceTable = copyManager.TargetPieceTable;
			DocumentModelPosition destinationPosition = copyManager.TargetPosition;
			System.Diagnostics.Debug.Assert(DocumentModel == copyManager.SourceModel);
			System.Diagnostics.Debug.Assert(destinationPosition.PieceTable == destinationPieceTable);
			System.Diagnostics.Debug.Assert(destinationPosition.RunOffset == 0);
			if (!CanCopyWithContent(copyManager)) {
				destinationPieceTable.InsertText(destinationPosition.LogPosition, " ");
				return destinationPieceTable.Runs[destinationPosition.RunIndex];
			}
			return CopyCore(copyManager);
		}
		protected internal bool CanCopyWithContent(DocumentModelCopyManager copyManager) {
			return copyManager.ShouldInsertDrawingObject(DrawingObject.Type, Inline);
		}
		/// <summary>
		/// A target that cannot hold composite content gets a converted object instead of a full
		/// copy.
		/// </summary>
		protected virtual TextRunBase CopyCore(DocumentModelCopyManager copyManager) {
			if (!copyManager.TargetPieceTable.CanContainCompositeContent())
				return ConvertDrawingObject(this, copyManager);
			return CopyRunWithContent(copyManager);
		}
		protected DrawingObjectContainerRun CopyRunWithContent(DocumentModelCopyManager copyManager, bool forceInline = false) {
			PieceTable destinationPieceTable = copyManager.TargetPieceTable;
			destinationPieceTable.DocumentModel.BeginUpdate();
			try {
				DrawingObjectContainerRun destinationRun = InsertRun(copyManager);
				CopyRunProperties(destinationRun, copyManager, forceInline);
				return destinationRun;
			} finally {
				destinationPieceTable.DocumentModel.EndUpdate();
			}
		}
		/// <summary>
		/// Inline is set without history. If the target's id manager cannot hold the source id, a
		/// new id is allocated. The name is regenerated only when it still equals the default
		/// generated for the old id, so custom names survive.
		/// </summary>
		void CopyRunProperties(DrawingObjectContainerRun destination, DocumentModelCopyManager copyManager, bool forceInline = false) {
			if (forceInline)
				destination.SetInline(true);
			else
				destination.SetInline(Inline);
			destination.ContainerProperties.CopyFrom(ContainerProperties);
			// Cloned so that the two runs never share one wrap instance.
			destination.TextWrap = TextWrap.Clone();
			destination.DrawingObjectProperties.CopyFrom(DrawingObjectProperties);
			Utils.UniqueIdManager idManager = copyManager.TargetModel.DrawingObjectIdManager;
			if (!idManager.HoldId(destination.DrawingObjectProperties.Id)) {
				int id = idManager.GetId();
				if (IsNameDefault(destination))
					destination.DrawingObjectProperties.Name = DrawingObjectNameGenerator.Generate(destination.DrawingObject, id);
				destination.DrawingObjectProperties.Id = id;
			}
			destination.GraphicFrameProperties.CopyFrom(GraphicFrameProperties);
			CopyCore(copyManager, destination);
		}
		bool IsNameDefault(DrawingObjectContainerRun run) {
			int id = run.DrawingObjectProperties.Id;
			string name = DrawingObjectNameGenerator.Generate(run.DrawingObject, id);
			return string.Equals(run.DrawingObjectProperties.Name, name, StringComparison.Ordinal);
		}
		protected abstract TextRunBase ConvertDrawingObject(DrawingObjectContainerRun sourceRun, DocumentModelCopyManager copyManager);
		protected abstract DrawingObjectContainerRun InsertRun(DocumentModelCopyManager copyManager);
		#region IDisposable Members
		/// <summary>
		/// Only the drawing object is disposed, when present.
		/// </summary>
		public virtual void Dispose() {
			if (DrawingObject != null)
				DrawingObject.Dispose();
		}
		#endregion
		public override bool SupportsSplitByCharset() {
			return false;
		}
	}
	#endregion
	public class DrawingObjectRun : DrawingObjectContainerRun {
		IDrawingObject drawingObject;
		public DrawingObjectRun(Paragraph paragraph)
			: base(paragraph) {
		}
		public override IDrawingObject DrawingObject { get { return drawingObject; } }
		public override bool CanPlaceCaretBefore { get { return true; } }
		public override RunType Type { get { return RunType.DrawingObjectRun; } }
		public override bool CanJoinWith(TextRunBase nextRun) {
			return false;
		}
		/// <summary>
		/// Pictures and horizontal rules are copied as forced-inline runs. A text box's content is
		/// copied into a fresh temporary model and inserted at the target as converted content. Any
		/// other object becomes a single space, and null is returned.
		/// </summary>
		protected override TextRunBase ConvertDrawingObject(DrawingObjectContainerRun sourceRun, DocumentModelCopyManager copyManager) {
			if (sourceRun.DrawingObject.Type == DrawingObjectType.Picture)
				return CopyRunWithContent(copyManager, true);
			if (sourceRun.ContainerProperties.HorizontalRule)
				return CopyRunWithContent(copyManager, true);
			ShapeTextBox textBox = new DrawingObjectPropertiesAccessor(sourceRun.DrawingObject).TextBox;
			if (textBox != null) {
				PieceTable destinationPieceTable = copyManager.TargetPieceTable;
				DocumentModelPosition destinationPosition = copyManager.TargetPosition;
				DocumentModel destinationModel = copyManager.TargetModel;
				DocumentLogPosition targetLogPosition = destinationPosition.LogPosition;
				PieceTable tempTextBoxContentPieceTable = textBox.Content.PieceTable;
				DocumentModel tempModel = tempTextBoxContentPieceTable.DocumentModel.CreateNew(false, false);
				DocumentLogPosition start = tempTextBoxContentPieceTable.DocumentStartLogPosition;
				DocumentLogPosition end = tempTextBoxContentPieceTable.DocumentEndLogPosition;
				// The length is inclusive of both ends, hence end - start + 1.
				DocumentModelCopyOptions options = new DocumentModelCopyOptions(start, end - start + 1);
				DocumentModelCopyCommand copyCommand = tempTextBoxContentPieceTable.DocumentModel.CreateDocumentModelCopyCommand(tempTextBoxContentPieceTable, tempModel, options);
				copyCommand.Execute();
				CalculateDocumentVariableEventRouter router = new CalculateDocumentVariableEventRouter(copyManager.SourceModel);
				// Document-variable calculations raised during the insert are routed to the source
				// model; the finally removes the handler even if the insert throws.
				destinationModel.CalculateDocumentVariable += router.OnCalculateDocumentVariable;
				try {
					PieceTableInsertContentConvertedToDocumentModelCommand insertCommand = new PieceTableInsertContentConvertedToDocumentModelCommand(destinationPieceTable, tempModel, targetLogPosition, false);
					insertCommand.Execute();
				} finally {
					destinationModel.CalculateDocumentVariable -= router.OnCalculateDocumentVariable;
				}
				return destinationPieceTable.Runs[destinationPosition.RunIndex];
			}
			else {
				copyManager.TargetModel.ResetMerging();
				copyManager.TargetPieceTable.InsertText(copyManager.TargetPosition.LogPosition, " ");
				return null;
			}
		}
		/// <summary>
		/// Inserts an empty drawing-object run, then attaches a clone of this run's object, which
		/// also sets the clone's container.
		/// </summary>
		protected override DrawingObjectContainerRun InsertRun(DocumentModelCopyManager copyManager) {
			DocumentModelPosition destinationPosition = copyManager.TargetPosition;
			DrawingObjectRun destinationRun = copyManager.TargetPieceTable.InsertDrawingObjectRunCore(destinationPosition.ParagraphIndex, destinationPosition.LogPosition, false);
			destinationRun.SetDrawingObject(DrawingObject.Clone(copyManager));
			return destinationRun;
		}
		public override void Export(IDocumentModelExporter exporter) {
			exporter.Export(this);
		}
		/// <summary>
		/// The run measures as zero size.
		/// </summary>
		protected internal override void Measure(Layout.Engine.BoxInfo boxInfo, Layout.Engine.IObjectMeasurer measurer) {
			boxInfo.Size = Size.Empty;
		}
		protected internal override bool TryAdjustEndPositionToFit(Layout.Engine.BoxInfo boxInfo, int maxWidth, Layout.Engine.IObjectMeasurer measurer) {
			return false;
		}
		protected override void Accept(IDrawingObjectContainerVisitor visitor) {
			visitor.Visit(this);
		}
		/// <summary>
		/// May be called only once per run. The back-reference is set before EnsureEffectExtent,
		/// which reads DrawingObject.
		/// </summary>
		internal void SetDrawingObject(IDrawingObject drawingObject) {
			System.Diagnostics.Debug.Assert(DrawingObject == null);
			this.drawingObject = drawingObject;
			this.drawingObject.Container = this;
			EnsureEffectExtent();
		}
		/// <summary>
		/// The base runs first to clear IsDeleted, then every embedded object, including those
		/// nested in groups, is registered.
		/// </summary>
		protected internal override void AfterRunInserted() {
			base.AfterRunInserted();
			foreach (IEmbeddedObject embeddedObject in EnumerateObjects(DrawingObject))
				PieceTable.ObjectCollection.Add(embeddedObject);
		}
		/// <summary>
		/// The base runs first to notify the object and mark the run deleted, then the same
		/// embedded objects are unregistered.
		/// </summary>
		protected internal override void BeforeRunRemoved() {
			base.BeforeRunRemoved();
			foreach (IEmbeddedObject embeddedObject in EnumerateObjects(DrawingObject))
				PieceTable.ObjectCollection.Remove(embeddedObject);
		}
		/// <summary>
		/// Depth-first: yields the object itself if it is embedded, then recurses into the items of
		/// any container object. A null object yields nothing.
		/// </summary>
		IEnumerable<IEmbeddedObject> EnumerateObjects(IDrawingObject drawingObject) {
			IEmbeddedObject embeddedObject = drawingObject as IEmbeddedObject;
			if (embeddedObject != null)
				yield return embeddedObject;
			ContainerDrawingObject group = drawingObject as ContainerDrawingObject;
			if (group != null)
				foreach (IDrawingObject child in group.Items)
					foreach (IEmbeddedObject nestedEmbeddedObject in EnumerateObjects(child))
						yield return nestedEmbeddedObject;
		}
	}
}
