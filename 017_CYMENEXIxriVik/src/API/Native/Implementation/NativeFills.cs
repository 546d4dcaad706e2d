/*
 * API fill objects that read and write the properties of an underlying model drawing fill. Solid,
 * pattern, gradient and picture fills derive from NativeFill, so Dispose releases the wrapped fill
 * and any later property access throws. Auto, none and group fills hold no model object and return
 * the shared DrawingFill instances. Colors are written to OriginalColor but read from FinalColor.
 * Fractions are converted to and from model percentages through DrawingValueConverter, and
 * rectangle offsets are clamped to ±1000 before conversion.
 */
using System;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeFillT
	/// <summary>
	/// Ties an API fill to one model fill; ModelFill reads through ModelObject, so it throws once
	/// the fill has been disposed.
	/// </summary>
	abstract class NativeFill<TModelFill> : ModelObjectWrapper<TModelFill>, INativeFill
		where TModelFill : class, IDrawingFill {
		public abstract FillType Type { get; }
		protected NativeFill(TModelFill modelFill)
			: base(modelFill) {
		}
		public IDrawingFill ModelFill { get { return ModelObject; } }
		#region IDisposable
		/// <summary>
		/// Disposing twice is harmless because ReleaseModelObject returns early once released.
		/// </summary>
		public void Dispose() {
			ReleaseModelObject();
		}
		#endregion
	}
	#endregion
	#region NativeAutoFill
	/// <summary>
	/// Stateless: Dispose has nothing to release, and ModelFill always returns the shared automatic
	/// fill, so any number of these instances are interchangeable.
	/// </summary>
	class NativeAutoFill : INativeFill {
		internal NativeAutoFill() {
		}
		public FillType Type { get { return FillType.Auto; } }
		public IDrawingFill ModelFill { get { return DrawingFill.Automatic; } }
		#region IDisposable Members
		public void Dispose() {
		}
		#endregion
	}
	#endregion
	#region NativeNoneFill
	class NativeNoneFill : INativeFill {
		internal NativeNoneFill() {
		}
		public FillType Type { get { return FillType.None; } }
		public IDrawingFill ModelFill { get { return DrawingFill.None; } }
		#region IDisposable Members
		public void Dispose() {
		}
		#endregion
	}
	#endregion
	#region NativeGroupFill
	class NativeGroupFill : INativeFill {
		internal NativeGroupFill() {
		}
		public FillType Type { get { return FillType.Group; } }
		public IDrawingFill ModelFill { get { return DrawingFill.Group; } }
		#region IDisposable Members
		public void Dispose() {
		}
		#endregion
	}
	#endregion
	#region NativeSolidFill
	class NativeSolidFill : NativeFill<DrawingSolidFill>, SolidFill {
		internal NativeSolidFill(DrawingSolidFill modelFill)
			: base(modelFill) {
		}
		public override FillType Type { get { return FillType.Solid; } }
		#region SolidFill Members
		/// <summary>
		/// The getter reads the resolved FinalColor, while the setter writes RGB into
		/// OriginalColor, so reads and writes go through different members of the model color.
		/// </summary>
		public System.Drawing.Color Color {
			get {
				return ModelObject.Color.FinalColor;
			}
			set {
				ModelObject.Color.OriginalColor.SetColorFromRGB(value);
			}
		}
		#endregion
	}
	#endregion
	#region NativePatternFill
	class NativePatternFill : NativeFill<DrawingPatternFill>, PatternFill {
		public NativePatternFill(DrawingPatternFill modelFill)
			: base(modelFill) {
		}
		public override FillType Type { get { return FillType.Pattern; } }
		#region PatternFill Members
		public PatternFillType Pattern {
			get {
				return ModelObject.PatternType;
			}
			set {
				ModelObject.PatternType = value;
			}
		}
		public System.Drawing.Color ForegroundColor {
			get {
				return ModelObject.ForegroundColor.FinalColor;
			}
			set {
				ModelObject.ForegroundColor.OriginalColor.SetColorFromRGB(value);
			}
		}
		public System.Drawing.Color BackgroundColor {
			get {
				return ModelObject.BackgroundColor.FinalColor;
			}
			set {
				ModelObject.BackgroundColor.OriginalColor.SetColorFromRGB(value);
			}
		}
		#endregion
	}
	#endregion
	#region NativeGradientFill
	class NativeGradientFill : NativeFill<DrawingGradientFill>, GradientFill {
		/// <summary>
		/// Created once over the model's stop list, so every GradientStops read returns the same
		/// wrapper; it is released together with this fill in OnModelObjectReleased.
		/// </summary>
		readonly NativeGradientStopCollection gradientStops;
		public NativeGradientFill(DrawingGradientFill modelFill)
			: base(modelFill) {
			// Safe to read ModelObject here because the base constructor has already stored the
			// model fill.
			this.gradientStops = new NativeGradientStopCollection(ModelObject.GradientStops);
		}
		public override FillType Type { get { return FillType.Gradient; } }
		#region GradientFill Members
		public GradientType GradientType {
			get {
				return ModelObject.GradientType;
			}
			set {
				ModelObject.GradientType = value;
			}
		}
		/// <summary>
		/// The model stores the angle in fixed positive form; both directions go through
		/// DrawingValueConverter's fixed-angle conversion.
		/// </summary>
		public float Angle {
			get {
				return (float)DrawingValueConverter.FromPositiveFixedAngle(ModelObject.Angle);
			}
			set {
				ModelObject.Angle = DrawingValueConverter.ToPositiveFixedAngle(value);
			}
		}
		public bool RotateWithShape {
			get {
				return ModelObject.RotateWithShape;
			}
			set {
				ModelObject.RotateWithShape = value;
			}
		}
		public GradientStopCollection GradientStops { get { return gradientStops; } }
		public RectangleOffset FillRect {
			get {
				return CreateAPIRectangleOffset(ModelObject.FillRect);
			}
			set {
				ModelObject.FillRect = CreateModelRectangleOffset(value);
			}
		}
		public RectangleOffset TileRect {
			get {
				return CreateAPIRectangleOffset(ModelObject.TileRect);
			}
			set {
				ModelObject.TileRect = CreateModelRectangleOffset(value);
			}
		}
		/// <summary>
		/// The model constructor takes bottom, left, right, top, while the API constructor below
		/// takes left, top, right, bottom; mixing up either order would swap edges.
		/// </summary>
		private CYMENEX.Office.Model.RectangleOffset CreateModelRectangleOffset(RectangleOffset value) {
			return new CYMENEX.Office.Model.RectangleOffset(ToPercentage(value.BottomOffset), ToPercentage(value.LeftOffset), ToPercentage(value.RightOffset), ToPercentage(value.TopOffset));
		}
		private RectangleOffset CreateAPIRectangleOffset(CYMENEX.Office.Model.RectangleOffset modelSourceRect) {
			return new RectangleOffset(FromPercentage(modelSourceRect.LeftOffset), FromPercentage(modelSourceRect.TopOffset), FromPercentage(modelSourceRect.RightOffset), FromPercentage(modelSourceRect.BottomOffset));
		}
		/// <summary>
		/// Clamps before converting, so an input of 1500 is converted as 1000 and -2000 as -1000.
		/// </summary>
		private int ToPercentage(float value) {
			float adjustedValue = Math.Min(1000.0f, Math.Max(-1000.0f, value));
			return DrawingValueConverter.ToPercentage(adjustedValue);
		}
		private float FromPercentage(int value) {
			return (float)DrawingValueConverter.FromPercentage(value);
		}
		#endregion
		/// <summary>
		/// Releasing the stop wrapper first makes its members throw too, once this fill has been
		/// disposed.
		/// </summary>
		protected override void OnModelObjectReleased() {
			gradientStops.ReleaseModelObject();
			base.OnModelObjectReleased();
		}
	}
	#endregion
	#region NativePictureFill
	class NativePictureFill : NativeFill<DrawingBlipFill>, PictureFill {
		/// <summary>
		/// The document is kept only to convert OffsetX and OffsetY between API units and model
		/// units.
		/// </summary>
		internal NativePictureFill(NativeSubDocument document, DrawingBlipFill modelObject)
			: base(modelObject) {
			this.Document = document;
		}
		NativeSubDocument Document { get; set; }
		public override FillType Type { get { return FillType.Picture; } }
		#region PictureFill Members
		public CYMENEX.Office.Utils.OfficeImage Picture { get { return ModelObject.Blip.Image; } }
		public bool Stretch {
			get {
				return ModelObject.Stretch;
			}
			set {
				ModelObject.Stretch = value;
			}
		}
		public bool RotateWithShape {
			get {
				return ModelObject.RotateWithShape;
			}
			set {
				ModelObject.RotateWithShape = value;
			}
		}
		public TileAlignType TileAlign {
			get {
				return ModelObject.TileAlign;
			}
			set {
				ModelObject.TileAlign = value;
			}
		}
		public TileFlipType TileFlip {
			get {
				return ModelObject.TileFlip;
			}
			set {
				ModelObject.TileFlip = value;
			}
		}
		/// <summary>
		/// Uses the same argument orders and ±1000 clamp as the gradient fill's rectangles, applied
		/// to the blip fill's FillRectangle.
		/// </summary>
		public RectangleOffset FillRect {
			get {
				CYMENEX.Office.Model.RectangleOffset modelFillRect = ModelObject.FillRectangle;
				return new RectangleOffset(FromPercentage(modelFillRect.LeftOffset), FromPercentage(modelFillRect.TopOffset), FromPercentage(modelFillRect.RightOffset), FromPercentage(modelFillRect.BottomOffset));
			}
			set {
				CYMENEX.Office.Model.RectangleOffset modelRect = new CYMENEX.Office.Model.RectangleOffset(ToPercentage(value.BottomOffset), ToPercentage(value.LeftOffset), ToPercentage(value.RightOffset), ToPercentage(value.TopOffset));
				ModelObject.FillRectangle = modelRect;
			}
		}
		/// <summary>
		/// Unlike the rectangle offsets, scale values go to DrawingValueConverter without clamping.
		/// </summary>
		public float ScaleX {
			get {
				return (float)DrawingValueConverter.FromPercentage(ModelObject.ScaleX);
			}
			set {
				ModelObject.ScaleX = DrawingValueConverter.ToPercentage(value);
			}
		}
		public float ScaleY {
			get {
				return (float)DrawingValueConverter.FromPercentage(ModelObject.ScaleY);
			}
			set {
				ModelObject.ScaleY = DrawingValueConverter.ToPercentage(value);
			}
		}
		/// <summary>
		/// The model keeps offsets as long model units. The setter converts API units to model
		/// units and rounds to the nearest long, and the getter converts back as float, so small
		/// fractions can be lost on a round trip.
		/// </summary>
		public float OffsetX {
			get {
				return  Document.ModelUnitsToUnitsF((float)ModelObject.OffsetX);
			}
			set {
				ModelObject.OffsetX = (long)Math.Round( Document.UnitsToModelUnitsF(value));
			}
		}
		public float OffsetY {
			get {
				return Document.ModelUnitsToUnitsF((float)ModelObject.OffsetY);
			}
			set {
				ModelObject.OffsetY = (long)Math.Round(Document.UnitsToModelUnitsF(value));
			}
		}
		/// <summary>
		/// Transparency is stored as an AlphaModulateFixedEffect on the blip whose Amount is
		/// subtracted from 100000. With no such effect the fill reads as 0. An Amount of 100000
		/// gives an adjusted value of 0 before conversion.
		/// </summary>
		public float Transparency {
			get {
				int index = GetEffectIndex(typeof(AlphaModulateFixedEffect));
				if (index < 0)
					return 0.0f;
				AlphaModulateFixedEffect effect = (AlphaModulateFixedEffect)ModelObject.Blip.Effects[index];
				int adjustedModelValue = 100000 - effect.Amount;
				return (float)DrawingValueConverter.FromPercentage(adjustedModelValue);
			}
			set {
				// The removal and addition run as one update batch, and EndUpdate in finally keeps
				// Begin/End balanced even if a step throws.
				ModelObject.DocumentModel.BeginUpdate();
				try {
					// Only the first matching effect is removed before one new effect is added, so
					// repeated sets replace the effect rather than adding more.
					int index = GetEffectIndex(typeof(AlphaModulateFixedEffect));
					if (index >= 0)
						ModelObject.Blip.Effects.RemoveAt(index);
					// Clamps to [0, 1]: 1.5 is stored as 1.0 and -0.2 as 0.0.
					float adjustedValue = Math.Min(1.0f, Math.Max(0.0f, value));
					int modelValue = 100000 - DrawingValueConverter.ToPercentage(adjustedValue);
					AlphaModulateFixedEffect effect = new AlphaModulateFixedEffect(modelValue);
					ModelObject.Blip.Effects.Add(effect);
				}
				finally {
					ModelObject.DocumentModel.EndUpdate();
				}
			}
		}
		private int ToPercentage(float value) {
			float adjustedValue = Math.Min(1000.0f, Math.Max(-1000.0f, value));
			return DrawingValueConverter.ToPercentage(adjustedValue);
		}
		private float FromPercentage(int value) {
			return (float)DrawingValueConverter.FromPercentage(value);
		}
		#endregion
		/// <summary>
		/// Compares exact runtime types, so a subclass of the requested type does not match;
		/// returns the first matching index, or -1.
		/// </summary>
		int GetEffectIndex(Type type) {
			for (int i = 0; i < ModelObject.Blip.Effects.Count; i++) {
				if (ModelObject.Blip.Effects[i].GetType() == type)
					return i;
			}
			return -1;
		}
	}
	#endregion
} // namespace CYMENEX.IxriVik.API.Native.Implementation
