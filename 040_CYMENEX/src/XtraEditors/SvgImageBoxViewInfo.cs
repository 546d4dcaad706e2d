/*
 * Keeps the layout and state of an SVG image box control. A per-item info map is kept in step with
 * the owner's item tree through collection-changed events. The transform that places the SVG image
 * in the padded client area is built from the size mode, the DPI scale and the image alignment.
 * The same state serves hit-testing, tooltips and context buttons. Calc runs once per SetDirty.
 * Property changes queued with AddToUpdateBatch are applied by PerformBatchUpdate, which EndUpdate
 * calls once the last nested BeginUpdate is balanced. UpdateSvgImage clones the owner's image and
 * defers preprocessing until the image is first read.
 */
namespace CYMENEX.XtraEditors {
	using CYMENEX.LookAndFeel;
	using CYMENEX.Skins;
	using CYMENEX.Utils;
	using CYMENEX.Utils.Controls.SvgImageBox;
	using CYMENEX.Utils.Design;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.Utils.Svg;
	using CYMENEX.Utils.Text;
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Linq;
	using System.Windows.Forms;
	/// <summary>
	/// Also acts as the ISupportContextItems host, so the context button view info reads its
	/// bounds, look and feel and events through this object.
	/// </summary>
	public class SvgImageBoxViewInfo : ObjectInfoArgs, IDisposable, ISupportContextItems {
		/// <summary>
		/// Nesting depth of BeginUpdate calls; EndUpdate never lets it drop below zero.
		/// </summary>
		int lockUpdateCounter;
		/// <summary>
		/// Raised only while PerformBatchUpdate applies the batch, so any Invalidate reached during
		/// item updates returns early instead of repainting once per item.
		/// </summary>
		int lockPaintCounter;
		AppearanceObject placeholderTextPaintAppearance;
		ContextItemCollectionViewInfo contextButtonsViewInfo;
		/// <summary>
		/// Pending property names per item info, each name stored once; the whole map is cleared
		/// after each batch pass.
		/// </summary>
		internal Dictionary<SvgImageItemInfo, List<string>> UpdateBatch { get; }
		SvgImage svgImageCore;
		SvgBitmap svgBitmapCore;
		/// <summary>
		/// Cached hit-test order; null means it is rebuilt on the next read, and every item
		/// collection change resets it.
		/// </summary>
		SvgImageItemInfo[] orderedItemInfos;
		/// <summary>
		/// Set when a fresh clone is assigned and cleared on the first read through SvgImage, so
		/// preprocessing runs at most once per assignment.
		/// </summary>
		bool svgImagePreprocessingNeeded;
		/// <summary>
		/// Only the root collection is subscribed here; nested collections are subscribed as items
		/// are registered through Add events.
		/// </summary>
		public SvgImageBoxViewInfo(SvgImageBox owner) {
			Owner = owner;
			ItemInfos = new Dictionary<SvgImageItem, SvgImageItemInfo>();
			owner.RootItems.CollectionChanged += OnItemsCollectionChanged;
			SvgImageTransform = new Matrix();
			UpdateBatch = new Dictionary<SvgImageItemInfo, List<string>>();
			StyleCache = new SvgStyleCache();
		}
		/// <summary>
		/// Unsubscribes the root collection and the child collection of every registered item, then
		/// disposes each item info. Owner is null afterwards, which is why PerformBatchUpdate,
		/// Calc, UpdateSvgImage and Invalidate check IsDisposed first.
		/// </summary>
		public void Dispose() {
			StyleCache.Clear();
			svgBitmapCore = null;
			svgImageCore = null;
			SvgImageTransform.Dispose();
			ResetOrderedItemInfos();
			Owner.RootItems.CollectionChanged -= OnItemsCollectionChanged;
			foreach(SvgImageItem svgCluster in ItemInfos.Keys) {
				svgCluster.Items.CollectionChanged -= OnItemsCollectionChanged;
				ItemInfos[svgCluster].Dispose();
			}
			ItemInfos.Clear();
			UpdateBatch.Clear();
			PlaceholderTextPaintAppearance.Dispose();
			Owner = null;
			SvgPalette = null;
			IsDisposed = true;
		}
		public bool IsDisposed { get; private set; }
		public bool UpdateLocked { get { return lockUpdateCounter > 0; } }
		public bool PaintLocked { get { return lockPaintCounter > 0; } }
		public SvgImageBox Owner { get; private set; }
		public UserLookAndFeel LookAndFeel { get { return Owner?.LookAndFeel; } }
		public SvgImageColorizationMode SvgImageColorizationMode { get { return Owner?.SvgImageColorizationMode ?? SvgImageColorizationMode.Default; } }
		public bool CustomizationMode { get { return Owner?.CustomizationMode ?? false; } }
		public ISvgPaletteProvider SvgPalette { get; set; }
		public bool IsReady { get; private set; }
		public bool InDesignMode { get { return Owner?.InDesignMode ?? false; } }
		public SvgStyleCache StyleCache { get; private set; }
		public DefaultBoolean AllowHtmlTextInToolTips { get { return Owner?.AllowHtmlTextInToolTips ?? DefaultBoolean.Default; } }
		/// <summary>
		/// Reading this builds the bitmap when an image exists, so it is true only while there is
		/// no SVG image to show.
		/// </summary>
		public bool ShowPlaceholderText { get { return SvgBitmap == null; } }
		public bool PlaceholderHyperlinkHovered { get; set; }
		public string PlaceholderText { get { return SvgImageBoxLocalizer.GetString(InDesignMode ? StringId.PlaceholderTextInDesignMode : StringId.PlaceholderTextInRunTimeMode); } }
		public bool PlaceholderTextHasHyperlink { get { return PlaceholderTextInfo != null && PlaceholderTextInfo.HasHyperlink; } }
		public StringInfo PlaceholderTextInfo { get; set; }
		/// <summary>
		/// Created lazily on first access and filled by UpdatePlaceholderTextAppearance during
		/// Calc.
		/// </summary>
		public AppearanceObject PlaceholderTextPaintAppearance {
			get {
				if(placeholderTextPaintAppearance == null) {
					placeholderTextPaintAppearance = new FrozenAppearance();
				}
				return placeholderTextPaintAppearance;
			}
		}
		public ItemHitTestType HitTestType { get { return Owner.ItemHitTestType; } }
		public ContextItemCollectionViewInfo ContextButtonsViewInfo {
			get {
				if(contextButtonsViewInfo == null) {
					contextButtonsViewInfo = CreateContextButtonsViewInfo();
				}
				return contextButtonsViewInfo;
			}
		}
		protected virtual ContextItemCollectionViewInfo CreateContextButtonsViewInfo() {
			return new ContextItemCollectionViewInfo(Owner.ContextButtons, Owner.ContextButtonOptions, this);
		}
		public bool HasContextButtons { get { return Owner.ContextButtons.Count > 0; } }
		public SizeF ScaleFactor { get { return Owner.ScaleDPI.ScaleFactor; } }
		public Rectangle ClientRectangle { get; set; }
		public IDictionary<SvgImageItem, SvgImageItemInfo> ItemInfos { get; }
		/// <summary>
		/// The first read after AssignSvgImageFromOwner runs the preprocessing on the clone; later
		/// reads return it unchanged.
		/// </summary>
		public SvgImage SvgImage {
			get {
				PreprocessSvgImageIfNeccessary(svgImageCore);
				return svgImageCore;
			}
		}
		public Matrix SvgImageTransform { get; private set; }
		/// <summary>
		/// Built lazily from the preprocessed image and dropped by UpdateSvgImage, so the next read
		/// rebuilds it from the new image.
		/// </summary>
		public SvgBitmap SvgBitmap {
			get {
				if(svgBitmapCore == null && SvgImage != null) {
					svgBitmapCore = new SvgBitmap(SvgImage);
				}
				return svgBitmapCore;
			}
		}
		public SvgImageSizeMode SizeMode { get { return Owner.SizeMode; } }
		public void BeginUpdate() {
			lockUpdateCounter++;
		}
		/// <summary>
		/// A call with no matching BeginUpdate is ignored. Example: Begin, Begin, End leaves the
		/// counter at 1 and does nothing; the next End drops it to 0 and applies the batch.
		/// </summary>
		public void EndUpdate(bool suppressRepaint = false) {
			if(!UpdateLocked) return;
			lockUpdateCounter--;
			if(!UpdateLocked) {
				PerformBatchUpdate(suppressRepaint);
			}
		}
		void LockPaint() {
			lockPaintCounter++;
		}
		/// <summary>
		/// Guards against going negative when unlock is called without a lock.
		/// </summary>
		void UnlockPaint() {
			if(lockPaintCounter == 0) return;
			lockPaintCounter--;
		}
		/// <summary>
		/// Only queues names and never applies them. Adding "Appearance" twice and then "Bounds"
		/// leaves the list [Appearance, Bounds] for that item.
		/// </summary>
		public void AddToUpdateBatch(SvgImageItemInfo itemInfo, params string[] propertyNames) {
			List<string> args;
			if(!UpdateBatch.TryGetValue(itemInfo, out args)) {
				args = new List<string>();
				UpdateBatch.Add(itemInfo, args);
			}
			foreach(string propertyName in propertyNames) {
				if(!args.Contains(propertyName)) {
					args.Add(propertyName);
				}
			}
		}
		/// <summary>
		/// Each name list is copied to an array before UpdateElement runs, and disposed item infos
		/// are skipped. The paint lock makes inner Invalidate calls no-ops; one repaint follows at
		/// the end unless suppressRepaint is set.
		/// </summary>
		public void PerformBatchUpdate(bool suppressRepaint) {
			if(IsDisposed)
				return;
			LockPaint();
			foreach(var pair in UpdateBatch) {
				SvgImageItemInfo itemInfo = pair.Key;
				string[] propertyNames = pair.Value.ToArray();
				if(!itemInfo.IsDisposed)
					itemInfo.UpdateElement(propertyNames);
			}
			UpdateBatch.Clear();
			UnlockPaint();
			if(!suppressRepaint)
				Invalidate();
		}
		/// <summary>
		/// Hits come back in OrderedItemInfos order, so items later in depth-first tree order come
		/// first; the list is empty when nothing contains the point.
		/// </summary>
		public List<SvgImageItemInfo> GetItemInfosAt(Point point, bool checkOnlyVisibleItems = false) {
			List<SvgImageItemInfo> results = new List<SvgImageItemInfo>();
			foreach(SvgImageItemInfo info in OrderedItemInfos) {
				if(checkOnlyVisibleItems && !info.Item.ActualVisible) continue;
				if(info.ContainsPoint(point)) {
					results.Add(info);
				}
			}
			return results;
		}
		/// <summary>
		/// Returns null for an item that was never registered or has already been removed.
		/// </summary>
		public SvgImageItemInfo GetItemInfo(SvgImageItem item) {
			SvgImageItemInfo result;
			return ItemInfos.TryGetValue(item, out result) ? result : null;
		}
		/// <summary>
		/// Precedence: context button tooltip first, then the hovered item's tooltip, then the
		/// control's own. Nothing is shown in design mode or without an owner.
		/// </summary>
		public ToolTipControlInfo GetToolTipInfo(Point point) {
			if(Owner == null || InDesignMode) return null;
			ToolTipControlInfo info = null;
			if(Owner.ContextButtonOptions.ShowToolTips && Owner.ContextButtons.Count > 0) {
				info = ContextButtonsViewInfo.GetToolTipInfo(point);
			}
			if(info == null && Owner.CanShowToolTips) {
				if(Owner.HoveredItem != null && Owner.HoveredItem.HasToolTip) {
					info = GetItemInfo(Owner.HoveredItem)?.GetToolTipInfo();
				} else if(Owner.HasToolTip) {
					info = Owner.GetToolTipInfo();
				}
			}
			return info;
		}
		/// <summary>
		/// Rounds by adding 0.5 and truncating: X=10.4 gives 10 and X=10.6 gives 11. Negative
		/// values truncate toward zero, so -0.7 gives 0. Only the location is mapped to screen
		/// coordinates.
		/// </summary>
		public Rectangle GetScreenBounds(RectangleF bounds) {
			Point location = new Point((int)(bounds.X + 0.5), (int)(bounds.Y + 0.5));
			Size size = new Size((int)(bounds.Width + 0.5), (int)(bounds.Height + 0.5));
			return new Rectangle(Owner.PointToScreen(location), size);
		}
		/// <summary>
		/// An item is included when it touches the selection at all, whether it lies fully inside
		/// or merely overlaps.
		/// </summary>
		public SvgImageItemInfo[] GetItemInfosInside(Rectangle rectangle, bool checkOnlyVisibleItems = false) {
			List<SvgImageItemInfo> results = new List<SvgImageItemInfo>();
			RectangleF selectionRectangle = rectangle;
			foreach(SvgImageItemInfo info in OrderedItemInfos) {
				if(checkOnlyVisibleItems && !info.Item.ActualVisible) continue;
				var itemBounds = info.GetBounds();
				if(selectionRectangle.Contains(itemBounds) || selectionRectangle.IntersectsWith(itemBounds)) {
					results.Add(info);
				}
			}
			return results.ToArray();
		}
		/// <summary>
		/// Does nothing until SetDirty clears IsReady. The order matters: the client rectangle
		/// feeds the transform, and the transform must exist before item graphics resources are
		/// reset. CalcSvgImageTransform also builds the bitmap, which decides whether the
		/// placeholder is laid out.
		/// </summary>
		public void Calc(GraphicsCache cache, Rectangle bounds) {
			if(IsReady || IsDisposed) return;
			Bounds = bounds;
			ClientRectangle = CalcClientRectangle(bounds);
			CalcSvgImageTransform(ClientRectangle);
			ResetClientGraphicsResources();
			UpdateSvgPalette();
			if(ShowPlaceholderText) {
				UpdatePlaceholderTextAppearance();
				CalcPlaceholderTextInfo(cache);
			}
			if(Owner.ContextButtons.Count > 0) {
				ContextButtonsViewInfo.Refresh();
			}
			IsReady = true;
		}
		void ResetClientGraphicsResources() {
			foreach(SvgImageItemInfo info in ItemInfos.Values) {
				info.ResetClientGraphicsResources();
			}
		}
		/// <summary>
		/// Example: bounds (0,0,100,80) with padding 5 on every side gives (5,5,90,70).
		/// </summary>
		Rectangle CalcClientRectangle(Rectangle bounds) {
			Padding padding = Owner.Padding;
			bounds.Offset(padding.Left, padding.Top);
			bounds.Size -= new Size(padding.Horizontal, padding.Vertical);
			return bounds;
		}
		void UpdatePlaceholderTextAppearance() {
			PlaceholderTextPaintAppearance.ForeColor = GetPlaceholderTextForeColor();
			PlaceholderTextPaintAppearance.TextOptions.WordWrap = WordWrap.Wrap;
			PlaceholderTextPaintAppearance.TextOptions.HAlignment = HorzAlignment.Center;
			PlaceholderTextPaintAppearance.TextOptions.VAlignment = VertAlignment.Center;
		}
		/// <summary>
		/// Palettes are compared by reference. The first assignment from null does not touch the
		/// items; later changes refresh each item's appearance.
		/// </summary>
		void UpdateSvgPalette() {
			var newSvgPalette = GetSvgPalette();
			if(SvgPalette == newSvgPalette) {
				return;
			}
			bool dataChanged = SvgPalette != null;
			SvgPalette = newSvgPalette;
			if(dataChanged) {
				OnSvgPaletteChanged();
			}
		}
		/// <summary>
		/// Items are updated directly inside a Begin/End pair. The closing EndUpdate still applies
		/// any batch queued meanwhile, but without a repaint.
		/// </summary>
		void OnSvgPaletteChanged() {
			BeginUpdate();
			foreach(var info in ItemInfos.Values) {
				info.UpdatePaintAppearance();
				info.UpdateElement(nameof(SvgImageItemInfo.Appearance));
			}
			EndUpdate(suppressRepaint: true);
		}
		/// <summary>
		/// Picks the skin palette for the given state, then forces it to the control's colorization
		/// mode.
		/// </summary>
		internal ISvgPaletteProvider GetSvgPalette(ObjectState state = ObjectState.Normal) {
			return SvgPaletteHelper.EnsureColorizationMode(SvgPaletteHelper.GetSvgPalette(LookAndFeel, state), SvgImageColorizationMode);
		}
		/// <summary>
		/// The hyperlink is underlined only while hovered, and the text is laid out inside
		/// ClientRectangle, so this needs the client rectangle computed first.
		/// </summary>
		internal void CalcPlaceholderTextInfo(GraphicsCache cache) {
			var hyperlinkSettings = new HyperlinkSettings() {
				Underline = PlaceholderHyperlinkHovered,
				Color = GetHyperlinkColor()
			};
			PlaceholderTextInfo = StringPainter.Default.Calculate(cache, PlaceholderTextPaintAppearance, hyperlinkSettings, PlaceholderText, ClientRectangle);
		}
		Color GetPlaceholderTextForeColor() {
			return CommonSkins.GetSkin(LookAndFeel).GetSystemColor(SystemColors.ControlText);
		}
		Color GetHyperlinkColor() {
			// Falls back to Color.Blue when the skin defines no hyperlink color.
			return EditorsSkins.GetSkin(Owner.LookAndFeel).Colors.GetColor(EditorsSkins.SkinHyperlinkTextColor, Color.Blue);
		}
		public SvgImageItemInfo[] OrderedItemInfos {
			get {
				if(orderedItemInfos == null) {
					orderedItemInfos = GetOrderedItemInfos();
				}
				return orderedItemInfos;
			}
		}
		void ResetOrderedItemInfos() {
			orderedItemInfos = null;
		}
		/// <summary>
		/// Z-indexes are refreshed before sorting. Items reached from the roots each get a distinct
		/// index, so the rule that puts non-group items before groups only decides ties.
		/// </summary>
		SvgImageItemInfo[] GetOrderedItemInfos() {
			int zIndex = 0;
			UpdateZIndexes(ref zIndex);
			return ItemInfos.Values
				.OrderByDescending(x => x.ZIndex)
				.ThenBy(x => x.Item.IsGroup)
				.ToArray();
		}
		/// <summary>
		/// Depth-first pre-order: a parent is numbered before its children. Roots A (children A1,
		/// A2) and B get A=0, A1=1, A2=2, B=3, and the ordered array becomes B, A2, A1, A. Every
		/// item in the tree must be in ItemInfos or the indexer throws.
		/// </summary>
		void UpdateZIndexes(ref int zIndex, SvgImageItem item = null) {
			if(item != null) {
				ItemInfos[item].ZIndex = zIndex;
				zIndex++;
			}
			IEnumerable<SvgImageItem> items = item != null ? item.Items : Owner.RootItems;
			foreach(var child in items) {
				UpdateZIndexes(ref zIndex, child);
			}
		}
		/// <summary>
		/// Translate and Scale use the default prepend order, so a point is scaled first and then
		/// shifted by the size-mode offset. The alignment shift is appended last. Both translations
		/// are rounded to whole pixels.
		/// </summary>
		protected void CalcSvgImageTransform(Rectangle bounds) {
			if(SvgBitmap == null)
				return;
			SvgImageTransform.Reset();
			SizeF imageSize = new SizeF(SvgBitmap.SvgImage.Width, SvgBitmap.SvgImage.Height);
			RectangleF dstRect = CalcOffsetAndScaleBySizeMode(bounds, imageSize);
			if(!dstRect.Location.IsEmpty)
				SvgImageTransform.Translate((int)(dstRect.X + 0.5), (int)(dstRect.Y + 0.5));
			// Skips the scale when both factors are exactly 1.
			if(dstRect.Width != 1 || dstRect.Height != 1)
				SvgImageTransform.Scale(dstRect.Width, dstRect.Height);
			PointF imageAlignOffset = CalcImageAlignmentOffset(bounds, imageSize, SvgImageTransform);
			if(!imageAlignOffset.IsEmpty)
				SvgImageTransform.Translate((int)(imageAlignOffset.X + 0.5), (int)(imageAlignOffset.Y + 0.5), MatrixOrder.Append);
		}
		/// <summary>
		/// The returned RectangleF carries the offset in Location and the scale factors, not a
		/// pixel size, in Size. Squeeze keeps DPI scale unless the image overflows: bounds 100x50
		/// with a 200x100 image at scale 1 gives offset (-50,-25), so n=0.5, scale 0.5 and offset
		/// (0,0). Stretch fills each axis independently, Zoom fits uniformly and may enlarge, and
		/// other modes keep DPI scale at offset zero.
		/// </summary>
		RectangleF CalcOffsetAndScaleBySizeMode(Rectangle bounds, SizeF imageSize) {
			SizeF scaledImageSize = new SizeF(imageSize.Width * ScaleFactor.Width, imageSize.Height * ScaleFactor.Height);
			PointF offset = PointF.Empty;
			SizeF scale = ScaleFactor;
			if(SizeMode == SvgImageSizeMode.Squeeze) {
				offset = new PointF(
					(bounds.Width - scaledImageSize.Width) / 2,
					(bounds.Height - scaledImageSize.Height) / 2
				);
				if(offset.X < 0 || offset.Y < 0) {
					float n = Math.Min(bounds.Width / scaledImageSize.Width, bounds.Height / scaledImageSize.Height);
					scale = new SizeF(n * ScaleFactor.Width, n * ScaleFactor.Height);
					offset = new PointF(
						(bounds.Width - scaledImageSize.Width * n) / 2,
						(bounds.Height - scaledImageSize.Height * n) / 2
					);
				}
			}
			if(SizeMode == SvgImageSizeMode.Stretch) {
				SizeF ratio = new SizeF(bounds.Width / scaledImageSize.Width, bounds.Height / scaledImageSize.Height);
				offset = new PointF(
					(bounds.Width - scaledImageSize.Width * ratio.Width) / 2,
					(bounds.Height - scaledImageSize.Height * ratio.Height) / 2
				);
				scale = new SizeF(ratio.Width * ScaleFactor.Width, ratio.Height * ScaleFactor.Height);
			}
			if(SizeMode == SvgImageSizeMode.Zoom) {
				float n = Math.Min(bounds.Width / scaledImageSize.Width, bounds.Height / scaledImageSize.Height);
				offset = new PointF(
					(bounds.Width - scaledImageSize.Width * n) / 2,
					(bounds.Height - scaledImageSize.Height * n) / 2
				);
				scale = new SizeF(n * ScaleFactor.Width, n * ScaleFactor.Height);
			}
			return new RectangleF(
				bounds.X + offset.X,
				bounds.Y + offset.Y,
				scale.Width,
				scale.Height
			);
		}
		/// <summary>
		/// Maps the corners (0,0), (w,0) and (w,h) through the transform to find the image's placed
		/// bounds. Because the transform only translates and scales, these bounds are axis-aligned.
		/// The image is arranged by ImageAlignment and the shift between the two positions is
		/// returned.
		/// </summary>
		PointF CalcImageAlignmentOffset(Rectangle bounds, SizeF imageSize, Matrix imageTransform) {
			PointF[] imageBoundPoints = new PointF[3];
			imageBoundPoints[1] = new PointF(imageSize.Width, 0);
			imageBoundPoints[2] = new PointF(imageSize.Width, imageSize.Height);
			imageTransform.TransformPoints(imageBoundPoints);
			var imageBounds = new RectangleF(
				imageBoundPoints[0],
				new SizeF(imageBoundPoints[1].X - imageBoundPoints[0].X, imageBoundPoints[2].Y - imageBoundPoints[0].Y)
			);
			var arrangedImageBounds = PlacementHelper.Arrange(imageBounds.Size, bounds, Owner.ImageAlignment);
			var arrangeOffset = arrangedImageBounds.Location;
			return new PointF(arrangeOffset.X - imageBounds.X, arrangeOffset.Y - imageBounds.Y);
		}
		public void SetDirty() {
			IsReady = false;
		}
		/// <summary>
		/// Preprocessing works on a clone rather than the owner's image object. Layout is not
		/// marked dirty here; the transform is recomputed only by Calc after SetDirty.
		/// </summary>
		public void UpdateSvgImage() {
			if(IsDisposed) return;
			svgImageCore = null;
			if(Owner.SvgImage != null) {
				AssignSvgImageFromOwner();
			}
			foreach(var info in ItemInfos.Values) {
				info.Reset();
			}
			svgBitmapCore = null;
		}
		void AssignSvgImageFromOwner() {
			svgImageCore = Owner.SvgImage.Clone();
			svgImagePreprocessingNeeded = true;
		}
		/// <summary>
		/// The flag is cleared before the helper runs, so reading SvgImage inside it cannot start
		/// preprocessing again.
		/// </summary>
		void PreprocessSvgImageIfNeccessary(SvgImage svgImage) {
			if(!svgImagePreprocessingNeeded) return;
			svgImagePreprocessingNeeded = false;
			SvgImagePreprocessingHelper.DoImagePreprocessing(svgImage, Owner);
		}
		/// <summary>
		/// Skipped while update or paint is locked; otherwise Owner.Refresh repaints at once rather
		/// than only queuing an invalidation.
		/// </summary>
		public void Invalidate() {
			if(IsDisposed || UpdateLocked || PaintLocked) return;
			Owner.Refresh();
		}
		/// <summary>
		/// Shared by the root and every nested collection. Add registers the whole subtree, Remove
		/// unregisters it, and any action resets the cached order.
		/// </summary>
		void OnItemsCollectionChanged(object sender, CollectionChangedEventArgs<SvgImageItem> e) {
			if(e.Action == CollectionChangedAction.Add) {
				RegisterItems(e.Element);
			}
			if(e.Action == CollectionChangedAction.Remove) {
				UnregisterItems(e.Element);
			}
			ResetOrderedItemInfos();
		}
		/// <summary>
		/// Recurses into every descendant; Dictionary.Add throws if an item is registered twice.
		/// </summary>
		void RegisterItems(SvgImageItem item) {
			RegisterItem(item);
			foreach(var childItem in item.Items) {
				RegisterItems(childItem);
			}
		}
		void RegisterItem(SvgImageItem item) {
			SubscribeOnCollectionChanged(item);
			AddItemInfo(item);
		}
		void AddItemInfo(SvgImageItem item) {
			ItemInfos.Add(item, CreateItemInfo(item));
		}
		/// <summary>
		/// Recurses like RegisterItems, and RemoveItemInfo tolerates items that have no info.
		/// </summary>
		void UnregisterItems(SvgImageItem item) {
			UnregisterItem(item);
			foreach(var childItem in item.Items) {
				UnregisterItems(childItem);
			}
		}
		void UnregisterItem(SvgImageItem item) {
			UnsubscribeOfCollectionChanged(item);
			RemoveItemInfo(item);
		}
		/// <summary>
		/// The info is removed from the map before it is disposed.
		/// </summary>
		void RemoveItemInfo(SvgImageItem item) {
			if(ItemInfos.ContainsKey(item)) {
				var info = ItemInfos[item];
				ItemInfos.Remove(item);
				info.Dispose();
			}
		}
		void SubscribeOnCollectionChanged(SvgImageItem item) {
			item.Items.CollectionChanged += OnItemsCollectionChanged;
		}
		void UnsubscribeOfCollectionChanged(SvgImageItem item) {
			item.Items.CollectionChanged -= OnItemsCollectionChanged;
		}
		SvgImageItemInfo CreateItemInfo(SvgImageItem item) {
			return new SvgImageItemInfo(item, this);
		}
		/// <summary>
		/// Every context-item member maps to the owner; display, activation and draw bounds are all
		/// the padded client rectangle.
		/// </summary>
		ContextItemCollection ISupportContextItems.ContextItems { get { return Owner.ContextButtons; } }
		ContextItemCollectionOptions ISupportContextItems.Options { get { return Owner.ContextButtonOptions; } }
		Rectangle ISupportContextItems.DisplayBounds { get { return ClientRectangle; } }
		Rectangle ISupportContextItems.ActivationBounds { get { return ClientRectangle; } }
		Rectangle ISupportContextItems.DrawBounds { get { return ClientRectangle; } }
		Control ISupportContextItems.Control { get { return Owner; } }
		UserLookAndFeel ISupportContextItems.LookAndFeel { get { return LookAndFeel; } }
		bool ISupportContextItems.CloneItems { get { return false; } }
		bool ISupportContextItems.DesignMode { get { return InDesignMode; } }
		bool ISupportContextItems.ShowOutsideDisplayBounds { get { return false; } }
		void ISupportContextItems.Redraw() {
			Owner?.Invalidate();
		}
		void ISupportContextItems.Redraw(Rectangle rect) {
			Owner?.Invalidate(rect);
		}
		void ISupportContextItems.Update() {
			Owner?.Update();
		}
		/// <summary>
		/// Every button gets the same glyph and caption layout regardless of btn.
		/// </summary>
		ItemLocation ISupportContextItems.GetGlyphLocation(ContextButton btn) {
			return ItemLocation.Default;
		}
		ItemHorizontalAlignment ISupportContextItems.GetGlyphHorizontalAlignment(ContextButton btn) {
			return ItemHorizontalAlignment.Left;
		}
		ItemVerticalAlignment ISupportContextItems.GetGlyphVerticalAlignment(ContextButton btn) {
			return ItemVerticalAlignment.Center;
		}
		ItemHorizontalAlignment ISupportContextItems.GetCaptionHorizontalAlignment(ContextButton btn) {
			return ItemHorizontalAlignment.Left;
		}
		ItemVerticalAlignment ISupportContextItems.GetCaptionVerticalAlignment(ContextButton btn) {
			return ItemVerticalAlignment.Center;
		}
		int ISupportContextItems.GetGlyphToCaptionIndent(ContextButton btn) {
			return 3;
		}
		/// <summary>
		/// Left as a no-op, so no customize event is raised for context items.
		/// </summary>
		void ISupportContextItems.RaiseCustomizeContextItem(ContextItem item) { }
		/// <summary>
		/// Click and tooltip events are forwarded to the owner control.
		/// </summary>
		void ISupportContextItems.RaiseContextItemClick(ContextItemClickEventArgs e) {
			Owner.RaiseContextButtonClick(e);
		}
		void ISupportContextItems.RaiseCustomContextButtonToolTip(ContextButtonToolTipEventArgs e) {
			Owner.RaiseCustomContextButtonToolTip(e);
		}
	}
}
