/*
 * Represents a picture drawing object. It owns its non-visual properties, blip fill and shape
 * properties, which Initialize creates, and it keeps its size in step with the image held by the
 * blip. Property-change events from the blip fill and shape properties are mapped to a
 * DrawingObjectChangeType by the change-type calculators and forwarded through OnPropertyChanged.
 * When the blip's image changes, the picture tracks the new image and, if the image is not loaded
 * yet, waits for NativeImageChanged. It then sets its transform extent from the image size unless
 * SizeChanged says Size has moved away from the last desired size. Dispose removes these
 * subscriptions.
 */
using System;
using System.Drawing;

using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Utils.Internal;

namespace CYMENEX.IxriVik.Model {
	public class ModelPicture : VisualDrawingObject {
		NonVisualDrawingObjectProperties nonVisualDrawingProperties;
		NonVisualPictureProperties nonVisualPictureProperties;
		DrawingBlipFill blipFill;
		ShapeProperties shapeProperties;
		/// <summary>
		/// Mirrors BlipFill.Blip.Image. It is assigned only in OnImagePropertyChagned, which also
		/// manages the NativeImageChanged subscription on it.
		/// </summary>
		OfficeImage image;
		protected ModelPicture() {
		}
		public ModelPicture(PieceTable pieceTable)
			: base(pieceTable) {
		}
		/// <summary>
		/// SubscribeToPropertyChanged must run after blipFill and shapeProperties exist, because it
		/// attaches handlers to both.
		/// </summary>
		protected override void Initialize(PieceTable pieceTable) {
			base.Initialize(pieceTable);
			nonVisualDrawingProperties = CreateNonVisualDrawingObjectProperties();
			nonVisualPictureProperties = new NonVisualPictureProperties(PieceTable);
			blipFill = new DrawingBlipFill(DocumentModel);
			shapeProperties = new ShapeProperties(DocumentModel);
			SubscribeToPropertyChanged();
		}
		/// <summary>
		/// Called from Initialize; derived types can override it to supply their own non-visual
		/// properties object.
		/// </summary>
		protected virtual NonVisualDrawingObjectProperties CreateNonVisualDrawingObjectProperties() {
			return new NonVisualDrawingObjectProperties(PieceTable);
		}
		protected internal override Transform2D Transform2D { get { return ShapeProperties.Transform2D; } }
		/// <summary>
		/// True only when the picture has nothing to draw beyond the bitmap. The outline must be
		/// hidden: its fill is NoFill, or it has no width and a transparent colour. The fill must
		/// be transparent, there must be no blip or shape effects, no flip and no crop
		/// (SourceRectangle equals RectangleOffset.Empty), and the preset must be Rect. The
		/// non-short-circuit &amp; operator means every check is evaluated.
		/// </summary>
		internal bool DrawPictureOnly {
			get {
				bool outlineCheck = ShapeProperties.Outline.Fill.FillType == Office.Drawing.DrawingFillType.NoFill || !ShapeProperties.Outline.HasWidth && HasTransparentOutlineColor();
				bool fillCheck = HasTransparentFill();
				bool effectsCheck = BlipFill.Blip.Effects.Count == 0 && !HasEffects;
				bool flipCheck = !Transform2D.FlipH && !Transform2D.FlipV;
				bool cropCheck = BlipFill.SourceRectangle.Equals(RectangleOffset.Empty);
				bool shapeTypeCheck = ShapeProperties.ShapeType == Office.Drawing.ShapePreset.Rect;
				return outlineCheck & fillCheck & effectsCheck & flipCheck & cropCheck & shapeTypeCheck;
			}
		}
		/// <summary>
		/// The setter only writes the blip's image; the image field is updated afterwards from the
		/// blip fill's property-change handler.
		/// </summary>
		public OfficeImage Image { get { return image; } set { SetImage(value); } }
		internal SizeF DesiredSize { get; set; }
		public Size OriginalSize { get; private set; }
		public override DrawingObjectType Type { get { return DrawingObjectType.Picture; } }
		public override NonVisualDrawingObjectProperties NonVisualDrawingProperties { get { return nonVisualDrawingProperties; } }
		public NonVisualPictureProperties PictureProperties { get { return nonVisualPictureProperties; } }
		public DrawingBlipFill BlipFill { get { return blipFill; } }
		public ShapeProperties ShapeProperties { get { return shapeProperties; } }
		internal Color FillColor { get { return DrawingFill.GetColor(DocumentModel, ShapeProperties.Fill).FinalColor; } }
		/// <summary>
		/// Effects count only when ApplyEffectList is set and the container's list is non-empty.
		/// </summary>
		public override bool HasEffects { get { ContainerEffect containerEffect = ShapeProperties.EffectStyle.ContainerEffect; return containerEffect.ApplyEffectList && containerEffect.Effects.Count > 0; } }
		public override ICommonDrawingLocks Locks { get { return PictureProperties.Locks; } }
		/// <summary>
		/// True when the current Size differs from the size last set from the image; SetPictureSize
		/// then leaves the transform extent alone.
		/// </summary>
		internal bool SizeChanged { get { return DesiredSize != Size; } }
		public override bool IsWatermark {
			get {
				// A missing properties object or name yields false through the null-conditional
				// chain; the prefix match is ordinal and therefore case-sensitive.
				bool? result = NonVisualDrawingProperties?.Name?.StartsWith("WordPictureWatermark", StringComparison.Ordinal);
				return result.GetValueOrDefault();
			}
		}
		/// <summary>
		/// An automatic outline fill counts as transparent and a gradient or picture fill never
		/// does; any other type is judged by its resolved FinalColor.
		/// </summary>
		bool HasTransparentOutlineColor() {
			IDrawingFill fill = ShapeProperties.Outline.Fill;
			if (fill.FillType == DrawingFillType.AutomaticFill)
				return true;
			if (fill.FillType == DrawingFillType.GradientFill || fill.FillType == DrawingFillType.PictureFill)
				return false;
			Color color = DrawingFill.GetColor(DocumentModel, fill).FinalColor;
			return DXColor.IsTransparentColor(color);
		}
		/// <summary>
		/// NoFill and AutomaticFill count as transparent, a solid fill only if its final colour is
		/// transparent, and every other fill type as opaque.
		/// </summary>
		bool HasTransparentFill() {
			DrawingFillType fillType = ShapeProperties.Fill.FillType;
			bool result = fillType == DrawingFillType.NoFill || fillType == DrawingFillType.AutomaticFill;
			if (!result && fillType == DrawingFillType.SolidFill) {
				Color color = DrawingFill.GetColor(DocumentModel, ShapeProperties.Fill).FinalColor;
				result = DXColor.IsTransparentColor(color);
			}
			return result;
		}
		protected void SubscribeToPropertyChanged() {
			BlipFill.PropertyChanged += new EventHandler<OfficePropertyChangedEventArgs>(OnBlipFillPropertyChanged);
			ShapeProperties.PropertyChanged += new EventHandler<OfficePropertyChangedEventArgs>(OnShapePropertiesChanged);
		}
		/// <summary>
		/// Removing a newly created delegate works because delegate equality compares the target
		/// and the method.
		/// </summary>
		protected void UnsubscribeFromPropertyChanged() {
			BlipFill.PropertyChanged -= new EventHandler<OfficePropertyChangedEventArgs>(OnBlipFillPropertyChanged);
			ShapeProperties.PropertyChanged -= new EventHandler<OfficePropertyChangedEventArgs>(OnShapePropertiesChanged);
		}
		/// <summary>
		/// The clone is built in the target piece table; the shape id is copied only when the copy
		/// manager asks for it.
		/// </summary>
		public override IDrawingObject Clone(DocumentModelCopyManager copyManager) {
			ModelPicture picture = new ModelPicture(copyManager.TargetPieceTable);
			picture.CopyFrom(this, copyManager.ShouldCopyShapeId);
			return picture;
		}
		internal void CopyFrom(ModelPicture picture, bool copyId = false) {
			// The four property groups are copied in one transaction, and ShapeId is assigned
			// outside it.
			DoTransactedChanges(delegate {
				NonVisualDrawingProperties.CopyFrom(picture.NonVisualDrawingProperties);
				PictureProperties.CopyFrom(picture.PictureProperties);
				BlipFill.CopyFrom(picture.BlipFill);
				ShapeProperties.CopyFrom(picture.ShapeProperties);
			});
			if (copyId)
				ShapeId = picture.ShapeId;
		}
		public override void Accept(IDrawingObjectVisitor visitor) {
			visitor.Visit(this);
		}
		public void SetImage(OfficeImage image) {
			BlipFill.Blip.Image = image;
		}
		void OnBlipFillPropertyChanged(object sender, OfficePropertyChangedEventArgs e) {
			DrawingObjectChangeType changeType = ProcessBlipFillPropertyChange(sender, e.PropertyKey);
			OnPropertyChanged(changeType, e);
		}
		/// <summary>
		/// An event from the blip itself first updates image tracking and then gets its change
		/// type. A sender that is neither the blip nor the fill gives None.
		/// </summary>
		DrawingObjectChangeType ProcessBlipFillPropertyChange(object owner, PropertyKey propertyKey) {
			if (owner == BlipFill.Blip) {
				OnBlipPropertiesChanged(propertyKey);
				return BlipPropertyChangeTypeCalculator.Calculate(propertyKey);
			} else if (owner == BlipFill)
				return BlipFillPropertyChangeTypeCalculator.Calculate(propertyKey);
			else
				return DrawingObjectChangeType.None;
		}
		void OnBlipPropertiesChanged(PropertyKey propertyKey) {
			if (propertyKey == DrawingBlip.ImagePropertyKey)
				OnImagePropertyChagned(BlipFill.Blip.Image);
		}
		/// <summary>
		/// The old image's handler is removed before the field is replaced. The IsLoaded check, the
		/// subscription and the size update all run while holding the new image's monitor.
		/// OnImageChanged runs even for an unloaded image, and runs again from OnNativeImageChanged
		/// once it loads. A null image sets both the desired and the original size to Size.Empty.
		/// </summary>
		void OnImagePropertyChagned(OfficeImage newImage) {
			if (Image != null)
				UnsubscribeFromNativeImageChanged();
			image = newImage;
			if (Image != null) {
				lock (Image) {
					if (!Image.IsLoaded)
						SubscribeToNativeImageChanged();
					OnImageChanged();
				}
			}
			else
				SetPictureSize(Size.Empty);
		}
		void SubscribeToNativeImageChanged() {
			Image.NativeImageChanged += new NativeImageChangedEventHandler(OnNativeImageChanged);
		}
		void UnsubscribeFromNativeImageChanged() {
			Image.NativeImageChanged -= new NativeImageChangedEventHandler(OnNativeImageChanged);
		}
		void OnShapePropertiesChanged(object sender, OfficePropertyChangedEventArgs e) {
			DrawingObjectChangeType changeType = CalculateShapePropertiesChangedType(sender, e.PropertyKey);
			OnPropertyChanged(changeType, e);
		}
		/// <summary>
		/// The sender picks the table: the shape properties object, its Outline or its Transform2D;
		/// any other sender gives None.
		/// </summary>
		DrawingObjectChangeType CalculateShapePropertiesChangedType(object owner, PropertyKey propertyKey) {
			if (owner == ShapeProperties)
				return ShapePropertyChangeTypeCalculator.Calculate(propertyKey);
			else if (owner == ShapeProperties.Outline)
				return OutlinePropertyChangeTypeCalculator.Calculate(propertyKey);
			else if (owner == ShapeProperties.Transform2D)
				return Transform2DPropertyChangeTypeCalculator.Calculate(propertyKey);
			else
				return DrawingObjectChangeType.None;
		}
		/// <summary>
		/// Ignored once the document model is disposed. The handler detaches itself before
		/// recomputing the size, so it fires at most once per subscription.
		/// </summary>
		void OnNativeImageChanged(object sender, NativeImageChangedEventArgs e) {
			if (DocumentModel.IsDisposed)
				return;
			if (Image != null)
				UnsubscribeFromNativeImageChanged();
			OnImageChanged();
		}
		/// <summary>
		/// The actual size becomes the desired extent, and the image size in model units becomes
		/// OriginalSize.
		/// </summary>
		void OnImageChanged() {
			DocumentModelUnitConverter converter = DocumentModel.UnitConverter;
			Size actual = InternalOfficeImageHelper.CalculateActualSize(Image, converter);
			Size size = InternalOfficeImageHelper.CalculateImageSizeInModelUnits(Image, converter);
			SetPictureSize(actual, size);
		}
		/// <summary>
		/// The check uses DesiredSize from before this call. Example: DesiredSize 100x100 and Size
		/// resized to 200x150, then a new 300x300 image. Size stays 200x150 and DesiredSize becomes
		/// 300x300.
		/// </summary>
		void SetPictureSize(Size desiredSize, Size originalSize) {
			if (!SizeChanged)
				SetSizeCore(desiredSize);
			DesiredSize = desiredSize;
			OriginalSize = originalSize;
		}
		void SetPictureSize(Size originalSize) {
			SetPictureSize(originalSize, originalSize);
		}
		/// <summary>
		/// Writes into ShapeProperties.Transform2D, the same object the Transform2D override
		/// returns.
		/// </summary>
		internal void SetSizeCore(SizeF size) {
			ShapeProperties.Transform2D.SetCxCore(size.Width);
			ShapeProperties.Transform2D.SetCyCore(size.Height);
		}
		protected override ModelShapeCustomGeometry GetShapeGeometry() {
			return ShapeProperties.GetShapeGeometry();
		}
		protected override ModelShapeGuideList GetPresetAdjustList() {
			return ShapeProperties.PresetAdjustList;
		}
		public void SetId(int id) {
			NonVisualDrawingProperties.Id = id;
		}
		public void SetName(string name) {
			NonVisualDrawingProperties.Name = name;
		}
		protected override IDrawingObjectImageCache CreateImageCache() {
			return new PictureCachedImageHelper(this);
		}
		/// <summary>
		/// Base disposal runs first; handlers are detached only when disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			if (disposing) {
				UnsubscribeFromPropertyChanged();
				if (Image != null)
					UnsubscribeFromNativeImageChanged();
			}
		}
	}
}
