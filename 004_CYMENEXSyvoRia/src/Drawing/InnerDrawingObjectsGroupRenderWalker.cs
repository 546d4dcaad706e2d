/*
 * Builds the layout records for the drawings inside a group shape so they can be painted later.
 * CreateLayout pushes the group, its pixel bounds, its transform, its fill and a new
 * GroupShapeLayoutInfo onto parallel stacks, then visits each child in z-order. Each Visit
 * overload maps the child's model offsets into the group's pixel bounds, builds a ShapeLayoutInfo
 * and appends it to the layout on top of the stack. Nested groups recurse through CreateLayout, so
 * the stacks always describe the innermost open group. Leaf layouts at every depth are also
 * recorded in one order map owned by the outermost group's result, keyed by their index in that
 * group's inner-object array.
 */
namespace CYMENEX.SyvoRia.Drawing {
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using CYMENEX.Drawing;
	using CYMENEX.Office;
	using CYMENEX.Office.Drawing;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.Office.Utils;
	using CYMENEX.Office.Services;
	#region InnerDrawingObjectsGroupRenderWalker
	internal class InnerDrawingObjectsGroupRenderWalker : IDrawingObjectVisitor {
		/// <summary>
		/// Half-transparent black outline used for the placeholder rectangles built in feedback
		/// mode.
		/// </summary>
		readonly Color feedbackOutlineColor = Color.FromArgb(128, 0, 0, 0);
		/// <summary>
		/// When true, charts, form controls and unsupported items become outlined rectangles,
		/// upright text is ignored, and shape and group effects are skipped.
		/// </summary>
		readonly bool feedbackMode;
		readonly float scaleFactor;
		readonly float dpiScale;
		readonly bool createHitTests;
		/// <summary>
		/// These five stacks grow and shrink together inside CreateLayout; their tops always belong
		/// to the group whose children are being visited.
		/// </summary>
		readonly Stack<DXMatrix> transforms;
		readonly Stack<GroupShape> parentGroup;
		readonly Stack<Rectangle> parentBounds;
		readonly Stack<LazyGroupBrush> fills;
		readonly Stack<GroupShapeLayoutInfo> innerDrawingsLayoutInfos;
		/// <summary>
		/// Set only by the outermost CreateLayout call and cleared when it returns; GetDrawingIndex
		/// searches it for every leaf at any nesting depth.
		/// </summary>
		IDrawingObject[] innerDrawings;
		/// <summary>
		/// Refers to the outermost result's InnerDrawingsOrder. Dictionary.Add throws on a repeated
		/// key, so each drawing can be recorded only once per top-level layout.
		/// </summary>
		Dictionary<int, ShapeLayoutInfo> innerDrawingsOrder;
		readonly bool groupShapePropertiesBlackAndWhitePrintMode;
		readonly bool renderUnsupportedItems;
		public InnerDrawingObjectsGroupRenderWalker(bool feedbackMode, float scaleFactor, bool groupShapePropertiesBlackAndWhitePrintMode, bool renderUnsupportedItems, bool createHitTests, float dpiScale = 1.0f) {
			this.parentGroup = new Stack<GroupShape>();
			this.transforms = new Stack<DXMatrix>();
			this.parentBounds = new Stack<Rectangle>();
			this.fills = new Stack<LazyGroupBrush>();
			this.innerDrawingsLayoutInfos = new Stack<GroupShapeLayoutInfo>();
			this.feedbackMode = feedbackMode;
			this.scaleFactor = scaleFactor;
			this.groupShapePropertiesBlackAndWhitePrintMode = groupShapePropertiesBlackAndWhitePrintMode;
			this.renderUnsupportedItems = renderUnsupportedItems;
			this.dpiScale = dpiScale;
			this.createHitTests = createHitTests;
		}
		#region CurrentItem
		/// <summary>
		/// Stack.Peek throws on an empty stack, so these properties, and every Visit method that
		/// uses them, work only while a CreateLayout call is in progress.
		/// </summary>
		DXMatrix CurrentTransform { get { return transforms.Peek(); } }
		GroupShape CurrentParentGroup { get { return parentGroup.Peek(); } }
		Rectangle CurrentParentBounds { get { return parentBounds.Peek(); } }
		/// <summary>
		/// Reading Value runs the lazy initializer, so a group brush is built only when some child
		/// actually asks for the group fill.
		/// </summary>
		DXBrush CurrentFill { get { return fills.Peek().Value; } }
		GroupShapeLayoutInfo CurrentGroupShapeLayoutInfo { get { return innerDrawingsLayoutInfos.Peek(); } }
		#endregion
		#region GetBounds
		/// <summary>
		/// Converts the group's pixel size back to model units, asks the group for child scale
		/// ratios, scales the child's offset and size relative to the group's child origin, then
		/// converts back and adds the group's pixel origin. Example: child OffsetX 300, group child
		/// origin 100, xRatio 0.5 gives 100 model units, converted to layout units and added to the
		/// parent's Left.
		/// </summary>
		Rectangle GetBounds(DrawingObject drawingObject) {
			DocumentModelUnitToLayoutUnitConverter unitConverter = drawingObject.DocumentModel.ToDocumentLayoutUnitConverter;
			int groupWidth = unitConverter.ToModelUnits(CurrentParentBounds.Width);
			int groupHeight = unitConverter.ToModelUnits(CurrentParentBounds.Height);
			float xRatio = CurrentParentGroup.CalculateChildScaleX(groupWidth);
			float yRatio = CurrentParentGroup.CalculateChildScaleY(groupHeight);
			RectangleF layoutBounds = new RectangleF(GetChildX(drawingObject), GetChildY(drawingObject), GetChildWidth(drawingObject), GetChildHeight(drawingObject));
			// For rotations where AnchorData.NeedToSwap holds, width and height are swapped before
			// scaling and swapped back afterwards, so each ratio is applied to the other stored
			// dimension.
			bool needToSwap = AnchorData.NeedToSwap(drawingObject.Transform2D.GetRotationAngleInDegrees());
			if (needToSwap)
				layoutBounds = RectangleUtils.SwapWidthAndHeight(layoutBounds);
			layoutBounds = new RectangleF(layoutBounds.X * xRatio, layoutBounds.Y * yRatio, layoutBounds.Width * xRatio, layoutBounds.Height * yRatio);
			if (needToSwap)
				layoutBounds = RectangleUtils.SwapWidthAndHeight(layoutBounds);
			int pixelLeft = CurrentParentBounds.Left + (int)Math.Round(unitConverter.ToLayoutUnits(layoutBounds.X));
			int pixelTop = CurrentParentBounds.Top + (int)Math.Round(unitConverter.ToLayoutUnits(layoutBounds.Y));
			int pixelWidth = (int)Math.Round(unitConverter.ToLayoutUnits(layoutBounds.Width));
			int pixelHeight = (int)Math.Round(unitConverter.ToLayoutUnits(layoutBounds.Height));
			Rectangle bounds = new Rectangle(pixelLeft, pixelTop, pixelWidth, pixelHeight);
			return bounds;
		}
		float GetChildX(DrawingObject drawingObject) {
			// Offsets are measured from the group's ChildTransform2D origin, not from the group's
			// own position.
			float result = (float)(drawingObject.Transform2D.OffsetX - CurrentParentGroup.GroupShapeProperties.ChildTransform2D.OffsetX);
			return result;
		}
		float GetChildY(DrawingObject drawingObject) {
			float result = (float)(drawingObject.Transform2D.OffsetY - CurrentParentGroup.GroupShapeProperties.ChildTransform2D.OffsetY);
			return result;
		}
		float GetChildWidth(DrawingObject drawingObject) {
			return (float)drawingObject.Transform2D.Cx;
		}
		float GetChildHeight(DrawingObject drawingObject) {
			return (float)drawingObject.Transform2D.Cy;
		}
		#endregion
		/// <summary>
		/// Array.IndexOf returns -1 when the drawing is not among the outermost group's inner
		/// objects.
		/// </summary>
		int GetDrawingIndex(IDrawingObject drawingObject) {
			return Array.IndexOf(innerDrawings, drawingObject);
		}
		public void Visit(Picture picture) {
			Rectangle bounds = GetBounds(picture.DrawingObject);
			// Pictures are skipped when either dimension rounds to zero; shapes and connectors
			// below are skipped only when both do.
			if ((bounds.Width == 0) || (bounds.Height == 0))
				return;
			// Writes the group's print mode onto the picture fill itself before the layout is
			// built from it.
			picture.PictureFill.BlackAndWhitePrintMode = groupShapePropertiesBlackAndWhitePrintMode;
			// GetBrush is passed as a delegate so that a picture asking for the group fill
			// resolves it from this walker's fill stack.
			ShapeLayoutInfo layout = SpreadsheetShapesPainter.CreateLayout(picture, bounds, CurrentTransform, GetBrush, scaleFactor, feedbackMode, false, createHitTests);
			CurrentGroupShapeLayoutInfo.AddShapeLayoutInfo(layout);
			// HasMetafile is set on the current group and copied upward in Visit(GroupShape), so
			// the outermost result reports metafiles at any depth.
			if (SpreadsheetShapesPainter.RenderAsMetafile(picture))
				CurrentGroupShapeLayoutInfo.HasMetafile = true;
			innerDrawingsOrder.Add(GetDrawingIndex(picture), layout);
		}
		public void Visit(Chart chart) {
			if (chart.IsSupported)
				VisitChart(chart);
			else
				VisitUnsupportedDrawing(chart);
		}
		void VisitChart(Chart chart) {
			this.RenderChartCore(chart);
		}
		/// <summary>
		/// Shared by Chart and ChartEx; both record the chart's bounds in InitialBounds so the
		/// chart itself can be laid out at paint time.
		/// </summary>
		void RenderChartCore(IChartBase chart) {
			Rectangle bounds = this.GetBounds(((IDrawingObject)(chart)).DrawingObject);
			if ((bounds.Width == 0) || (bounds.Height == 0))
				return;
			ShapeLayoutInfo chartLayoutInfo = (this.feedbackMode ? this.CreateFeedbackLayoutInfo(bounds) : this.CreateChartLayoutInfo(chart, bounds));
			chartLayoutInfo.InitialBounds = bounds;
			this.CurrentGroupShapeLayoutInfo.AddShapeLayoutInfo(chartLayoutInfo);
			this.innerDrawingsOrder.Add(GetDrawingIndex(chart), chartLayoutInfo);
		}
		ShapeLayoutInfo CreateChartLayoutInfo(IChartBase chart, Rectangle bounds) {
			ShapeLayoutInfo layoutInfo = ShapeLayoutInfo.GetShapeLayoutInfo(false, false);
			layoutInfo.ScaleFactor = scaleFactor;
			// The current transform is cloned so the layout owns a matrix that stays independent
			// of the stack entry.
			layoutInfo.ShapeTransform = CurrentTransform != null ? CurrentTransform.Clone() : null;
			layoutInfo.Paths.Add(new ChartPathInfo(chart, bounds, CreateBoundingGraphicsPath(bounds)));
			return layoutInfo;
		}
		/// <summary>
		/// Geometry is calculated at the shape's real size in model units. Text is laid out in a
		/// rectangle corrected for flips, and for upright text by the accumulated angle. The text
		/// transform is derived last, from the ShapeTransform that FillShapeLayoutInfo has just
		/// set.
		/// </summary>
		public void Visit(ModelShape shape) {
			Rectangle bounds = GetBounds(shape.DrawingObject);
			if ((bounds.Width == 0) && (bounds.Height == 0))
				return;
			ShapeProperties shapeProperties = shape.ShapeProperties;
			ShapeLayoutInfo innerShapeLayoutInfo = ShapeLayoutInfoFactory.GetShapeLayoutInfo(shape);
			DocumentModel documentModel = shape.DocumentModel;
			DocumentModelUnitToLayoutUnitConverter unitConverter = documentModel.ToDocumentLayoutUnitConverter;
			ModelShapeCustomGeometry geometry = shape.GetCalculatedGeometry(unitConverter.ToModelUnits(bounds.Width), unitConverter.ToModelUnits(bounds.Height));
			TextRectanglePathInfo textPathInfo = null;
			bool backwardRotation = false;
			if (shape.HasTextProperties) {
				TextProperties textProperties = shape.TextProperties;
				Transform2D shapeTransform2D = shape.ShapeProperties.Transform2D;
				RectangleF innerTextRectangle = ShapeRenderHelper.CalculateTextRect(geometry.ShapeTextRectangle, bounds, shape.DocumentModel, shapeTransform2D.FlipH, shapeTransform2D.FlipV);
				DrawingTextBodyProperties bodyProperties = textProperties.BodyProperties;
				// Upright text is honoured only outside feedback mode.
				backwardRotation = !feedbackMode && bodyProperties.UprightText;
				if (backwardRotation)
					innerTextRectangle = ShapeRenderHelper.CorrectTextRectangleForUprightText(innerTextRectangle, this.CalculateResultAngle(shape));
				textPathInfo = TextRenderer.CalculateTextLayoutInfo(new TextRendererContext(textProperties.Paragraphs, bodyProperties, innerTextRectangle, shape.ShapeStyle, textProperties.ListStyles) {
					BlackAndWhitePrintMode = groupShapePropertiesBlackAndWhitePrintMode,
					ShouldApplyEffects = !feedbackMode,
					FontScale = dpiScale
				});
			}
			FillShapeLayoutInfo(innerShapeLayoutInfo, shapeProperties, shape.ShapeStyle, geometry, bounds, CurrentTransform, textPathInfo);
			// Must follow FillShapeLayoutInfo, which is where innerShapeLayoutInfo.ShapeTransform
			// is assigned.
			if (textPathInfo != null)
				textPathInfo.TextTransform = CreateSpecificTextTransform(shape, innerShapeLayoutInfo.ShapeTransform, bounds, backwardRotation);
			CurrentGroupShapeLayoutInfo.AddShapeLayoutInfo(innerShapeLayoutInfo);
			DrawingBlipFill fill = shape.ShapeProperties.Fill as DrawingBlipFill;
			// Marks the group when the shape renders as an image whose blip holds a DXMetafile.
			if (ShapeRenderHelper.RenderAsImage(shape.ShapeProperties) && (fill.Blip.Image?.DXImage is DXMetafile))
				CurrentGroupShapeLayoutInfo.HasMetafile = true;
			innerDrawingsOrder.Add(GetDrawingIndex(shape), innerShapeLayoutInfo);
		}
		/// <summary>
		/// Accumulates rotation up the chain of parent groups. A parent with exactly one flip
		/// mirrors the child, so the child's angle is subtracted instead of added. Example: shape
		/// 5400000 inside an unrotated parent with only FlipH gives -5400000, which wraps to
		/// 16200000 before conversion to degrees.
		/// </summary>
		float CalculateResultAngle(ModelShape shape) {
			Int32 totalRotation = shape.ShapeProperties.Transform2D.Rotation;
			GroupShape currentParent = shape.ParentGroup;
			while (currentParent != null) {
				Transform2D transform = currentParent.GroupShapeProperties.Transform2D;
				if (transform.FlipH ^ transform.FlipV) {
					totalRotation = transform.Rotation - totalRotation;
				}
				else {
					totalRotation = transform.Rotation + totalRotation;
				}
				currentParent = currentParent.ParentGroup;
			}
			// Wraps the total into 0 up to 21600000; the C# remainder keeps the sign of the
			// dividend, hence the correction for negatives.
			totalRotation %= 21600000;
			if (totalRotation < 0)
				totalRotation += 21600000;
			return shape.DocumentModel.UnitConverter.ModelUnitsToDegreeF(totalRotation);
		}
		/// <summary>
		/// Starts from the shape-level text transform, then for every ancestor group applies the
		/// helper with angle 0 and a horizontal flip when exactly one of the group's flips is set.
		/// For upright text it also undoes the group's rotation around the centre of the bounds.
		/// </summary>
		DXMatrix CreateSpecificTextTransform(ModelShape shape, DXMatrix shapeTransform, Rectangle bounds, bool backwardRotation) {
			// A shape without a transform gets no text transform.
			if (shapeTransform == null)
				return null;
			DXMatrix result = SpreadsheetShapesPainter.CreateSpecificTextTransform(shapeTransform, bounds, shape.ShapeProperties.Transform2D, backwardRotation);
			GroupShape currentParent = shape.ParentGroup;
			while (currentParent != null) {
				Transform2D transform = currentParent.GroupShapeProperties.Transform2D;
				result = CreateSpecificTextTransformEx(result, bounds, 0, transform.FlipH ^ transform.FlipV, false, backwardRotation);
				if (backwardRotation) {
					float adjustedRotation = transform.GetRotationAngleInDegrees() % 360f;
					// A vertical flip adds 180 degrees to the rotation being undone; for example a
					// 90 degree group with FlipV is counter-rotated by 270 degrees.
					if (transform.FlipV) {
						adjustedRotation += 180f;
						adjustedRotation %= 360f;
					}
					if (adjustedRotation != 0f)
						result.RotateAt(-(adjustedRotation), RectangleUtils.CenterPoint(bounds), DXMatrixOrder.Prepend);
				}
				currentParent = currentParent.ParentGroup;
			}
			return result;
		}
		/// <summary>
		/// Static pass-through that keeps the flip and angle arguments of the helper call explicit
		/// in the ancestor loop.
		/// </summary>
		static DXMatrix CreateSpecificTextTransformEx(DXMatrix shapeTransform, Rectangle bounds, float angle, bool flipH, bool flipV, bool backwardRotation) {
			return ShapeRenderHelper.CreateSpecificTextTransform(shapeTransform, bounds, angle, flipH, flipV, backwardRotation);
		}
		/// <summary>
		/// Follows the same path as Visit(ModelShape) but without any text layout.
		/// </summary>
		public void Visit(ConnectionShape connectionShape) {
			Rectangle bounds = GetBounds(connectionShape.DrawingObject);
			if ((bounds.Width == 0) && (bounds.Height == 0))
				return;
			ShapeProperties shapeProperties = connectionShape.ShapeProperties;
			ShapeLayoutInfo innerShapeLayoutInfo = ShapeLayoutInfoFactory.GetShapeLayoutInfo(connectionShape);
			DocumentModel documentModel = connectionShape.DocumentModel;
			DocumentModelUnitToLayoutUnitConverter unitConverter = documentModel.ToDocumentLayoutUnitConverter;
			ModelShapeCustomGeometry geometry = connectionShape.GetCalculatedGeometry(unitConverter.ToModelUnits(bounds.Width), unitConverter.ToModelUnits(bounds.Height));
			FillShapeLayoutInfo(innerShapeLayoutInfo, shapeProperties, connectionShape.ShapeStyle, geometry, bounds, CurrentTransform, null);
			CurrentGroupShapeLayoutInfo.AddShapeLayoutInfo(innerShapeLayoutInfo);
			innerDrawingsOrder.Add(GetDrawingIndex(connectionShape), innerShapeLayoutInfo);
		}
		/// <summary>
		/// ShapeTransform is assigned before GetBrush because the brush is built with that
		/// transform. Image fills become one metafile path, connectors get connector paths, and
		/// other shapes get fill paths. The text path is appended after all geometry paths.
		/// </summary>
		void FillShapeLayoutInfo(ShapeLayoutInfo shapeLayoutInfo, ShapeProperties shapeProperties, ShapeStyle shapeStyle, ModelShapeCustomGeometry geometry, Rectangle bounds, DXMatrix parentTransform, PathInfoBase textPathInfo) {
			shapeLayoutInfo.ScaleFactor = scaleFactor;
			shapeLayoutInfo.InitialBounds = bounds;
			IDocumentModel documentModel = shapeProperties.DocumentModel;
			// The width of one EMU in layout units is handed to the path calculation.
			float emuLineWidth = documentModel.ToDocumentLayoutUnitConverter.ToLayoutUnits(documentModel.UnitConverter.EmuToModelUnitsF(1));
			List<IPlatformPath> paths = ShapeRenderHelper.CalculateGraphicsPaths(geometry, bounds, emuLineWidth);
			shapeLayoutInfo.ShapeTransform = ShapeRenderHelper.CreateShapeTransform(shapeProperties, bounds, parentTransform);
			shapeLayoutInfo.PenInfo = ShapeRenderHelper.GetPenInfo(shapeProperties.Outline, shapeStyle, paths, shapeProperties.ShapeType, groupShapePropertiesBlackAndWhitePrintMode);
			if (ShapeRenderHelper.RenderAsImage(shapeProperties)) {
				shapeLayoutInfo.Paths.Add(ShapeRenderHelper.CreateMetafilePathInfo(shapeProperties.Fill as DrawingBlipFill, null, geometry, paths, shapeLayoutInfo.PenInfo, createHitTests));
			}
			else {
				IPlatformFill fill = GetBrush(shapeProperties, shapeStyle, paths, shapeLayoutInfo.ShapeTransform, scaleFactor);
				if (shapeProperties.IsConnectionShape())
					shapeLayoutInfo.Paths.AddRange(ShapeRenderHelper.CalculateConnectionShapePathsInfo(geometry, paths, shapeLayoutInfo.ScaleFactor));
				else
					shapeLayoutInfo.Paths.AddRange(ShapeRenderHelper.CalculatePathsInfo(geometry, paths, fill, fill.IsPermanent, groupShapePropertiesBlackAndWhitePrintMode, 1.0f));
			}
			if (textPathInfo != null)
				shapeLayoutInfo.Paths.Add(textPathInfo);
			if (!feedbackMode)
				ShapeRenderHelper.ApplyEffects(shapeProperties, shapeStyle, shapeLayoutInfo);
		}
		/// <summary>
		/// Black-and-white print mode always yields a solid white brush. A fill of type Group
		/// borrows a clone of the nearest ancestor's brush, which is null when no ancestor pushed
		/// one. Every other fill, including a null fill, goes to the shared helper.
		/// </summary>
		IPlatformFill GetBrush(ShapeProperties shapeProperties, ShapeStyle shapeStyle, List<IPlatformPath> graphicsPaths, DXMatrix shapeTransform, float scaleFactor) {
			IDrawingFill shapeFill = shapeProperties.Fill;
			if (groupShapePropertiesBlackAndWhitePrintMode)
				return new BrushInfo(new DXSolidBrush(Color.White), false);
			else if (shapeFill != null && shapeFill.FillType == DrawingFillType.Group) {
				DXBrush fill = CurrentFill;
				DXBrush clone = fill != null ? fill.Clone() : null;
				return new BrushInfo(clone, true);
			}
			else
				return ShapeRenderHelper.GetBrush(shapeProperties, shapeStyle, graphicsPaths, shapeTransform, scaleFactor);
		}
		/// <summary>
		/// Recurses through CreateLayout with the current transform as parent. Unlike leaf
		/// drawings, groups have no zero-size check and are not added to the order map.
		/// </summary>
		public void Visit(GroupShape groupShape) {
			Rectangle bounds = GetBounds(groupShape.DrawingObject);
			GroupShapeLayoutInfo groupLayoutInfo = CreateLayout(groupShape, bounds, CurrentTransform);
			if (groupLayoutInfo.HasMetafile)
				CurrentGroupShapeLayoutInfo.HasMetafile = true;
			CurrentGroupShapeLayoutInfo.AddShapeLayoutInfo(groupLayoutInfo);
		}
		/// <summary>
		/// A new factory is created for each control; a null renderer sends the control down the
		/// unsupported-item path.
		/// </summary>
		public void Visit(FormControlBase formControl) {
			Rectangle bounds = this.GetBounds(formControl.DrawingObject);
			if ((bounds.Width == 0) || (bounds.Height == 0))
				return;
			FormControlRendererFactory formControlRendererFactory = new FormControlRendererFactory();
			FormControlRenderer renderer = formControlRendererFactory.Create(formControl);
			if (renderer != null) {
				ShapeLayoutInfo layout = feedbackMode ? CreateFeedbackLayoutInfo(bounds) : CreateFormControlLayoutInfo(renderer, bounds);
				layout.InitialBounds = bounds;
				CurrentGroupShapeLayoutInfo.AddShapeLayoutInfo(layout);
				innerDrawingsOrder.Add(GetDrawingIndex(formControl), layout);
			}
			else
				VisitUnsupportedDrawing(formControl);
		}
		ShapeLayoutInfo CreateFormControlLayoutInfo(FormControlRenderer renderer, Rectangle bounds) {
			ShapeLayoutInfo layoutInfo = ShapeLayoutInfo.GetShapeLayoutInfo(false, false);
			layoutInfo.ScaleFactor = scaleFactor;
			layoutInfo.ShapeTransform = CurrentTransform != null ? CurrentTransform.Clone() : null;
			layoutInfo.Paths.Add(new FormControlPathInfo(renderer, bounds, CreateBoundingGraphicsPath(bounds)));
			return layoutInfo;
		}
		public void Visit(SmartArtDiagram smartArt) {
			this.VisitUnsupportedDrawing(smartArt);
		}
		public void Visit(SlicerFloatingObject slicerFloatingObject) {
			this.VisitUnsupportedDrawing(slicerFloatingObject);
		}
		public void Visit(TimelineFloatingObject timelineFloatingObject) {
			this.VisitUnsupportedDrawing(timelineFloatingObject);
		}
		/// <summary>
		/// A ChartEx without a controller is treated as an unsupported item.
		/// </summary>
		public void Visit(ChartEx chartEx) {
			if(chartEx.Controller == null)
				this.VisitUnsupportedDrawing(chartEx);
			else
				RenderChartCore(chartEx);
		}
		public void Visit(SimpleTextBox simpleTextBox) {
			this.VisitUnsupportedDrawing(simpleTextBox);
		}
		/// <summary>
		/// Does nothing when renderUnsupportedItems is false, so such items are also missing from
		/// the order map.
		/// </summary>
		void VisitUnsupportedDrawing(IDrawingObject drawing) {
			if (!this.renderUnsupportedItems)
				return;
			Rectangle bounds = GetBounds(drawing.DrawingObject);
			if (bounds.Width == 0 || bounds.Height == 0)
				return;
			ShapeLayoutInfo layout = feedbackMode ? CreateFeedbackLayoutInfo(bounds) : CreateUnsupportedDrawingLayoutInfo(drawing, bounds);
			CurrentGroupShapeLayoutInfo.AddShapeLayoutInfo(layout);
			// Setting InitialBounds after AddShapeLayoutInfo still reaches the added layout,
			// because the same object is mutated.
			layout.InitialBounds = bounds;
			innerDrawingsOrder.Add(GetDrawingIndex(drawing), layout);
		}
		ShapeLayoutInfo CreateUnsupportedDrawingLayoutInfo(IDrawingObject drawing, Rectangle bounds) {
			ShapeLayoutInfo layoutInfo = ShapeLayoutInfo.GetShapeLayoutInfo(false, false);
			layoutInfo.ShapeTransform = CurrentTransform != null ? CurrentTransform.Clone() : null;
			layoutInfo.Paths.Add(UnsupportedDrawingPathInfo.Create(drawing, bounds, CreateBoundingGraphicsPath(bounds)));
			return layoutInfo;
		}
		/// <summary>
		/// Rectangle path covering the bounds, used as the outline or hit area of placeholder,
		/// chart and form control layouts.
		/// </summary>
		IPlatformPath CreateBoundingGraphicsPath(Rectangle bounds) {
			IPlatformPath path = PlatformShapeRenderDependencies.Instance.Path.CreatePath(CrossPlatformFillMode.Alternate);
			path.AddRectangle(bounds);
			return path;
		}
		ShapeLayoutInfo CreateFeedbackLayoutInfo(Rectangle bounds) {
			ShapeLayoutInfo layoutInfo = ShapeLayoutInfo.GetShapeLayoutInfo(false, false);
			layoutInfo.ScaleFactor = scaleFactor;
			layoutInfo.ShapeTransform = CurrentTransform != null ? CurrentTransform.Clone() : null;
			layoutInfo.PenInfo = new PenInfo(new DXPen(feedbackOutlineColor), null, false);
			// Outline-only path with no fill, drawn with the pen set above.
			layoutInfo.Paths.Add(new PathInfo(CreateBoundingGraphicsPath(bounds), null, true, 1.0f));
			return layoutInfo;
		}
		#region CreateLayout
		/// <summary>
		/// Pushes the group's state, visits the children, applies group effects, then pops
		/// everything in reverse order. Group bounds are pushed before the transform is built, so
		/// CreateGroupShapeTransform reads this group through CurrentParentGroup and
		/// CurrentParentBounds.
		/// </summary>
		public GroupShapeLayoutInfo CreateLayout(GroupShape groupShape, Rectangle parentBounds, DXMatrix parentTransform) {
			IEnumerable<IDrawingObject> drawingObjects = groupShape.DrawingObjectsByZOrderCollections;
			parentGroup.Push(groupShape);
			this.parentBounds.Push(parentBounds);
			DXMatrix groupShapeTransform = CreateGroupShapeTransform(CurrentParentGroup.GroupShapeProperties, CurrentParentBounds, parentTransform);
			transforms.Push(groupShapeTransform);
			GroupShapeLayoutInfo result = new GroupShapeLayoutInfo(groupShapeTransform != null ? (DXMatrix)groupShapeTransform.Clone() : null);
			result.ScaleFactor = scaleFactor;
			innerDrawingsLayoutInfos.Push(result);
			// A parent-group count of one identifies the outermost call, which owns the
			// inner-object array and the order map for the whole tree.
			if (parentGroup.Count == 1) {
				innerDrawings = groupShape.GetInnerObjects();
				innerDrawingsOrder = result.InnerDrawingsOrder;
				result.InitialBounds = parentBounds;
			}
			// The outermost call pushes a null-brush sentinel so CurrentFill always has an entry,
			// even when no group in the chain defines a fill.
			bool hasOwnFill = fills.Count == 0;
			if (hasOwnFill)
				fills.Push(new LazyGroupBrush(null));
			IDrawingFill groupFill = groupShape.GroupShapeProperties.Fill;
			// A group with a concrete fill pushes its own lazy brush. A group with no fill, or
			// whose fill is itself of type Group, pushes nothing, so its children inherit the
			// ancestor's brush.
			bool usePushBrush = groupFill != null && groupFill.FillType != DrawingFillType.Group;
			if (usePushBrush) {
				Rectangle bounds = CurrentParentBounds;
				// Bounds are copied into a local so the lazy initializer uses this group's bounds
				// even if it runs after other bounds were pushed.
				LazyGroupBrush.Initializer initializer = () => CreateGroupBrush(groupFill, groupShape, bounds, groupShapeTransform);
				fills.Push(new LazyGroupBrush(initializer));
			}
			// Group effects are applied after the children are visited, while the stacks still
			// describe this group.
			FillInnerDrawingsLayoutInfos(drawingObjects);
			ApplyGroupEffects();
			parentGroup.Pop();
			this.parentBounds.Pop();
			DXMatrix transform = transforms.Pop();
			if (transform != null)
				transform = null;
			// Brushes are popped and disposed in reverse push order: first this group's own brush,
			// then the sentinel if this call pushed it.
			if (usePushBrush)
				PopFillWithDisposing();
			if (hasOwnFill)
				PopFillWithDisposing();
			if (parentGroup.Count == 0) {
				innerDrawings = null;
				innerDrawingsOrder = null;
			}
			// Returns the same object that was pushed as result.
			GroupShapeLayoutInfo layoutInfo = innerDrawingsLayoutInfos.Pop();
			return layoutInfo;
		}
		/// <summary>
		/// Applies group effects only outside feedback mode and when the group layout reports
		/// UseForGroupEffects.
		/// </summary>
		void ApplyGroupEffects() {
			if (feedbackMode || !CurrentGroupShapeLayoutInfo.UseForGroupEffects)
				return;
			ShapeEffectRenderingWalker walker = new ShapeEffectRenderingWalker(CurrentParentGroup.GroupShapeProperties, CurrentGroupShapeLayoutInfo);
			walker.ApplyEffects();
		}
		void PopFillWithDisposing() {
			LazyGroupBrush brush = fills.Pop();
			brush.Dispose();
		}
		/// <summary>
		/// Only solid, gradient, pattern and picture fills produce a brush; any other type gives
		/// null, which children then receive as their group fill.
		/// </summary>
		DXBrush CreateGroupBrush(IDrawingFill fill, GroupShape groupShape, Rectangle bounds, DXMatrix transform) {
			switch (fill.FillType) {
				case DrawingFillType.Solid:
				case DrawingFillType.Gradient:
				case DrawingFillType.Pattern:
				case DrawingFillType.Picture:
					return CreateGroupBrushCore(fill, groupShape, bounds, transform);
			}
			return null;
		}
		/// <summary>
		/// Gradient and picture fills are built from the outlines of the group's children. If there
		/// are none, no brush is produced. Solid and pattern fills get an empty list.
		/// </summary>
		DXBrush CreateGroupBrushCore(IDrawingFill fill, GroupShape groupShape, Rectangle bounds, DXMatrix transform) {
			List<IPlatformPath> entries = new List<IPlatformPath>();
			try {
				if (UseGroupBounds(fill)) {
					GroupFillEntriesCalculator calculator = new GroupFillEntriesCalculator();
					List<IPlatformPath> paths = calculator.GetEntries(groupShape, bounds);
					if (paths.Count == 0)
						return null;
					entries.AddRange(paths);
				}
				GroupShapeFillRenderVisitor visitor = new GroupShapeFillRenderVisitor(default(ShapePreset), Color.Empty, null, entries, transform) { ScaleFactor = scaleFactor };
				fill.Visit(visitor);
				return visitor.Result;
			}
			finally {
				// The finally block disposes the collected paths on every exit, including the
				// early return and any exception from the visitor.
				if (entries.Count > 0) {
					foreach (IPlatformPath path in entries)
						path.Dispose();
					entries.Clear();
				}
			}
		}
		/// <summary>
		/// Each child dispatches back to the matching Visit overload, so nested groups re-enter
		/// CreateLayout from here.
		/// </summary>
		void FillInnerDrawingsLayoutInfos(IEnumerable<IDrawingObject> drawingObjects) {
			foreach (IDrawingObject drawingObject in drawingObjects)
				drawingObject.Visit(this);
		}
		DXMatrix CreateGroupShapeTransform(GroupShapeProperties shapeProperties, Rectangle bounds, DXMatrix parentTransform) {
			return GroupFillEntriesCalculatorBase<GroupShape>.CreateGroupShapeTransform(shapeProperties, bounds, parentTransform);
		}
		/// <summary>
		/// Only gradient and picture fills depend on the geometry of the group's children.
		/// </summary>
		bool UseGroupBounds(IDrawingFill fill) {
			return fill.FillType == DrawingFillType.Gradient || fill.FillType == DrawingFillType.Picture;
		}
		#endregion
	}
	#endregion
}
