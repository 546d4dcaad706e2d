/*
 * Wraps the character fill and outline fill of a shape text range. Validity combines a local flag,
 * the owning shape text and a per-class check; every public member calls CheckValid, which throws
 * once any of these fails. A ForOutline flag selects whether each run's properties.Fill or
 * properties.Outline.Fill is used, so one set of classes serves both fills. Reads look only at the
 * first run. Writes replace or edit the fill on every run through ForEveryRunForChange. Typed
 * solid, gradient, pattern and picture wrappers are cached while the first run's fill keeps that
 * type, and are invalidated and dropped when it changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.Office.Utils;
using CYMENEX.Spreadsheet;
using CYMENEX.Spreadsheet.Drawings;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region NativeShapeTextObjectBase
	/// <summary>
	/// Base for wrappers that must refuse use once the model object they stand for is gone or has
	/// changed type.
	/// </summary>
	abstract class NativeShapeTextObjectBase {
		/// <summary>
		/// Starts true and is cleared by the owner when it discards the wrapper.
		/// </summary>
		bool isValid;

		/// <summary>
		/// Re-run on every IsValid read, so a wrapper can go stale when the model changes even
		/// though nobody cleared its flag.
		/// </summary>
		protected abstract bool CalcIsValid();

		protected NativeShapeTextObjectBase(NativeShapeTextRange nativeShapeTextRange) {
			this.NativeShapeTextRange = nativeShapeTextRange;
			isValid = true;
		}

		#region Properties
		protected internal NativeShapeTextRange NativeShapeTextRange { get; }
		public bool IsValid {
			// All three conditions must hold: the local flag, the owning shape text's validity and
			// the subclass check.
			get { return isValid && NativeShapeTextRange.NativeShapeText.IsValid && CalcIsValid(); }
			// Assigning the current value does nothing; only a real change reaches SetIsValid,
			// which subclasses may override.
			set { if (isValid == value) return; SetIsValid(value); }
		}
		#endregion

		protected virtual void SetIsValid(bool value) {
			this.isValid = value;
		}

		internal void CheckValid() {
			// Called first by every public member; an invalid wrapper throws
			// InvalidOperationException with the localized deleted-object message.
			if (!IsValid)
				throw new InvalidOperationException(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_ErrorUseDeletedObject));
		}
	}
	#endregion
	#region NativeShapeTextFillOutlineBase
	/// <summary>
	/// Every read and write goes through GetFill and SetFill, which route to Outline.Fill when
	/// ForOutline is true and to Fill otherwise.
	/// </summary>
	abstract class NativeShapeTextFillOutlineBase : NativeShapeTextObjectBase {
		protected NativeShapeTextFillOutlineBase(NativeShapeTextRange nativeShapeTextRange, bool forOutline)
			: base(nativeShapeTextRange) {
			this.ForOutline = forOutline;
		}

		#region Properties
		protected internal IDrawingFill FirstFill {
			// The solid and gradient wrappers read this only after CheckValid, whose CalcIsValid
			// has confirmed that the first properties exist and hold the matching fill type.
			get { return GetFill(NativeShapeTextRange.GetFirstProperties()); }
		}
		protected bool ForOutline { get; }
		protected DocumentModel DocumentModel { get { return NativeShapeTextRange.DocumentModel; } }
		#endregion

		#region Methods
		protected internal IDrawingFill GetFill(DrawingTextCharacterProperties properties) {
			return ForOutline ? properties.Outline.Fill : properties.Fill;
		}
		protected void SetFill(DrawingTextCharacterProperties properties, IDrawingFill newFill) {
			if (ForOutline)
				properties.Outline.Fill = newFill;
			else
				properties.Fill = newFill;
		}

		/// <summary>
		/// Selects the mixed flag that matches the fill this wrapper addresses.
		/// </summary>
		protected bool IsMixed() {
			return ForOutline ? NativeShapeTextRange.IsMixedOutline : NativeShapeTextRange.IsMixedFill;
		}
		#endregion
	}
	#endregion
	#region NativeShapeTextFillOutline
	/// <summary>
	/// Shared part of the text fill and the outline fill: it reports the first run's fill type,
	/// hands out typed wrappers and replaces the fill on every run.
	/// </summary>
	abstract class NativeShapeTextFillOutline : NativeShapeTextFillOutlineBase, ShapeOutlineFill {
		#region Fields
		/// <summary>
		/// Cached so that repeated reads return the same wrapper object while the fill keeps its
		/// type.
		/// </summary>
		NativeShapeTextSolidFill shapeSolidFill;
		NativeShapeTextGradientFill shapeGradientFill;
		#endregion

		protected NativeShapeTextFillOutline(NativeShapeTextRange nativeShapeTextRange, bool forOutline)
			: base(nativeShapeTextRange, forOutline) {
		}

		#region ShapeFill Members

		public ShapeFillType FillType {
			get {
				CheckValid();
				DrawingTextCharacterProperties firstProperties = NativeShapeTextRange.GetFirstProperties();
				// No first run reports NoFill; otherwise the model fill type is cast directly, so
				// the two enums must agree by value.
				return firstProperties == null ? ShapeFillType.NoFill : (ShapeFillType)GetFill(firstProperties).FillType;
			}
		}
		public ShapeSolidFill SolidFill {
			get {
				CheckValid();
				DrawingTextCharacterProperties firstProperties = NativeShapeTextRange.GetFirstProperties();
				// The wrapper is handed out only while the first run's fill is solid and the range
				// is not mixed; it is created on first use and then reused.
				if (firstProperties != null && GetFill(firstProperties).FillType == DrawingFillType.Solid && !IsMixed())
					return shapeSolidFill ?? (shapeSolidFill = new NativeShapeTextSolidFill(this.NativeShapeTextRange, ForOutline));
				else {
					// Once the fill is no longer solid, the cached wrapper is marked invalid
					// before it is dropped, so references callers still hold throw instead of
					// touching a fill of another type.
					if (shapeSolidFill != null) {
						shapeSolidFill.IsValid = false;
						shapeSolidFill = null;
					}
					return null;
				}
			}
		}
		public ShapeGradientFill GradientFill {
			get {
				CheckValid();
				DrawingTextCharacterProperties firstProperties = NativeShapeTextRange.GetFirstProperties();
				if (firstProperties != null && GetFill(firstProperties).FillType == DrawingFillType.Gradient && !IsMixed())
					return shapeGradientFill ?? (shapeGradientFill = new NativeShapeTextGradientFill(this.NativeShapeTextRange, ForOutline));
				else {
					if (shapeGradientFill != null) {
						shapeGradientFill.IsValid = false;
						shapeGradientFill = null;
					}
					return null;
				}
			}
		}
		public void SetAutoFill() {
			CheckValid();
			// These setters install a new fill object on every run rather than editing the
			// existing one, which leaves any cached typed wrapper to fail its CalcIsValid if the
			// type changed.
			NativeShapeTextRange.ForEveryRunForChange(c => SetFill(c, DrawingFill.Automatic));
		}
		public void SetNoFill() {
			CheckValid();
			NativeShapeTextRange.ForEveryRunForChange(c => SetFill(c, DrawingFill.None));
		}
		public void SetSolidFill(Color color) {
			CheckValid();
			// Create runs inside the lambda, so each run receives its own DrawingSolidFill instead
			// of a shared one; the gradient setters likewise rebuild the stop list for each run.
			NativeShapeTextRange.ForEveryRunForChange(c => SetFill(c, DrawingSolidFill.Create(DocumentModel, color)));
		}
		public void SetGradientFill(ShapeGradientType gradientType, IList<CYMENEX.Spreadsheet.Drawings.GradientStopInfo> gradientStops) {
			CheckValid();
			NativeShapeTextRange.ForEveryRunForChange(c => SetFill(c, DrawingGradientFill.Create(DocumentModel, gradientType, GetDrawingGradientStops(gradientStops))));
		}
		public void SetGradientFill(ShapeGradientType gradientType, Color firstColor, Color lastColor) {
			CheckValid();
			NativeShapeTextRange.ForEveryRunForChange(c => SetFill(c, DrawingGradientFill.Create(DocumentModel, gradientType, GetDrawingGradientStops(firstColor, lastColor))));
		}
		IList<CYMENEX.Office.Drawing.GradientStopInfo> GetDrawingGradientStops(IList<CYMENEX.Spreadsheet.Drawings.GradientStopInfo> gradientStops) {
			IList<CYMENEX.Office.Drawing.GradientStopInfo> result = new List<CYMENEX.Office.Drawing.GradientStopInfo>();
			// Input order and count are kept, and each position goes through ToPercentage; an
			// empty input yields a gradient with no stops.
			int count = gradientStops.Count;
			for (int i = 0; i < count; i++) {
				CYMENEX.Spreadsheet.Drawings.GradientStopInfo currentGradientStop = gradientStops[i];
				result.Add(CreateDrawingGradientStopInfo(currentGradientStop.Color, currentGradientStop.Position));
			}
			return result;
		}
		IList<CYMENEX.Office.Drawing.GradientStopInfo> GetDrawingGradientStops(Color firstColor, Color lastColor) {
			IList<CYMENEX.Office.Drawing.GradientStopInfo> result = new List<CYMENEX.Office.Drawing.GradientStopInfo>();
			// Two-color form: the first color sits at position 0 and the last at 1, the two ends
			// of the gradient.
			result.Add(CreateDrawingGradientStopInfo(firstColor, 0d));
			result.Add(CreateDrawingGradientStopInfo(lastColor, 1d));
			return result;
		}
		static CYMENEX.Office.Drawing.GradientStopInfo CreateDrawingGradientStopInfo(Color color, double position) {
			return new CYMENEX.Office.Drawing.GradientStopInfo() { Color = color, Position = DrawingValueConverter.ToPercentage(position) };
		}
		#endregion
	}
	#endregion
	#region NativeShapeTextFill
	/// <summary>
	/// Text-fill variant, always built with ForOutline false, which adds pattern and picture fills
	/// by reading firstProperties.Fill and IsMixedFill directly.
	/// </summary>
	class NativeShapeTextFill : NativeShapeTextFillOutline, ShapeFill {
		#region Fields
		NativeShapeTextPatternFill shapePatternFill;
		NativeShapeTextPictureFill shapePictureFill;
		#endregion

		public NativeShapeTextFill(NativeShapeTextRange nativeShapeTextRange)
			: base(nativeShapeTextRange, false) {
		}

		#region ShapeFill Members
		public ShapePatternFill PatternFill {
			get {
				CheckValid();
				DrawingTextCharacterProperties firstProperties = NativeShapeTextRange.GetFirstProperties();
				if (firstProperties != null && firstProperties.Fill.FillType == DrawingFillType.Pattern && !NativeShapeTextRange.IsMixedFill)
					return shapePatternFill ?? (shapePatternFill = new NativeShapeTextPatternFill(this.NativeShapeTextRange, false));
				else {
					if (shapePatternFill != null) {
						shapePatternFill.IsValid = false;
						shapePatternFill = null;
					}
					return null;
				}
			}
		}
		public ShapePictureFill PictureFill {
			get {
				CheckValid();
				DrawingTextCharacterProperties firstProperties = NativeShapeTextRange.GetFirstProperties();
				if (firstProperties != null && firstProperties.Fill.FillType == DrawingFillType.Picture && !NativeShapeTextRange.IsMixedFill)
					return shapePictureFill ?? (shapePictureFill = new NativeShapeTextPictureFill(this.NativeShapeTextRange, false));
				else {
					if (shapePictureFill != null) {
						shapePictureFill.IsValid = false;
						shapePictureFill = null;
					}
					return null;
				}
			}
		}
		public void SetPatternFill(Color foregroundColor, Color backgroundColor, ShapeFillPatternType patternType) {
			CheckValid();
			NativeShapeTextRange.ForEveryRunForChange(c => c.Fill = DrawingPatternFill.Create(DocumentModel, foregroundColor, backgroundColor, patternType));
		}
		public void SetPictureFill(Image image) {
			// Wraps the GDI+ image and passes it on to another SetPictureFill overload.
			SetPictureFill(CYMENEX.Drawing.GdiPlus.Internal.GdiPlusImage.Wrap(image));
		}
		public void SetPictureFill(CYMENEX.Drawing.DXImage image) {
			SetPictureFill(SpreadsheetImageSource.FromDXImage(image));
		}
		public void SetPictureFill(string filename) {
			CheckValid();
			NativeShapeTextRange.ForEveryRunForChange(c => c.Fill = DrawingBlipFill.Create(DocumentModel, filename));
		}
		public void SetPictureFill(SpreadsheetImageSource imageSource) {
			CheckValid();
			// The image is created once from the source, and that same OfficeImage goes to
			// DrawingBlipFill.Create for every run.
			OfficeImage image = imageSource.CreateImage(DocumentModel);
			NativeShapeTextRange.ForEveryRunForChange(c => c.Fill = DrawingBlipFill.Create(DocumentModel, image));
		}
		#endregion

		/// <summary>
		/// No extra condition: this wrapper stays usable while its flag and the shape text are
		/// valid, whatever fill type the runs hold.
		/// </summary>
		protected override bool CalcIsValid() {
			return true;
		}
	}
	#endregion
	#region NativeShapeTextSolidFill
	class NativeShapeTextSolidFill : NativeShapeTextFillOutlineBase, ShapeSolidFill {
		public NativeShapeTextSolidFill(NativeShapeTextRange nativeShapeTextRange, bool forOutline)
			: base(nativeShapeTextRange, forOutline) {
		}

		/// <summary>
		/// Re-checked on every access, so once the first run's fill stops being solid, or the range
		/// becomes mixed, this wrapper throws.
		/// </summary>
		protected override bool CalcIsValid() {
			DrawingTextCharacterProperties firstProperties = NativeShapeTextRange.GetFirstProperties();
			return firstProperties != null && GetFill(firstProperties).FillType == DrawingFillType.Solid && !IsMixed();
		}
		#region ShapeSolidFill Members
		public Color Color {
			get {
				CheckValid();
				// Reads FinalColor from the first run, whereas the setter writes OriginalColor
				// through SetColorFromRGB.
				return ((DrawingSolidFill)FirstFill).Color.FinalColor;
			}
			set {
				CheckValid();
				// The cast expects every run to hold a solid fill, but CheckValid has only
				// confirmed the first run and that the range is not mixed.
				NativeShapeTextRange.ForEveryRunForChange(c => ((DrawingSolidFill)GetFill(c)).Color.OriginalColor.SetColorFromRGB(value));
			}
		}
		#endregion
	}
	#endregion
	#region NativeShapeTextGradientFill
	class NativeShapeTextGradientFill : NativeShapeTextFillOutlineBase, ShapeGradientFill, GradientStopCollection {
		NativeShapeTextGradientFillRectangleOffset nativeShapeTextGradientFillRectangleOffset;
		NativeShapeTextGradientTileRectangleOffset nativeShapeTextGradientTileRectangleOffset;
		public NativeShapeTextGradientFill(NativeShapeTextRange nativeShapeTextRange, bool forOutline)
			: base(nativeShapeTextRange, forOutline) {
		}

		protected override bool CalcIsValid() {
			DrawingTextCharacterProperties firstProperties = NativeShapeTextRange.GetFirstProperties();
			return firstProperties != null && GetFill(firstProperties).FillType == DrawingFillType.Gradient && !IsMixed();
		}
		/// <summary>
		/// Passes the new value on to whichever rectangle-offset wrappers FillRect and TileRect
		/// have already created.
		/// </summary>
		protected override void SetIsValid(bool value) {
			if (nativeShapeTextGradientFillRectangleOffset != null)
				nativeShapeTextGradientFillRectangleOffset.IsValid = value;
			if (nativeShapeTextGradientTileRectangleOffset != null)
				nativeShapeTextGradientTileRectangleOffset.IsValid = value;
		}

		#region ShapeGradientFill Members
		public bool RotateWithShape {
			get {
				CheckValid();
				return ((DrawingGradientFill)FirstFill).RotateWithShape;
			}
			set {
				CheckValid();
				NativeShapeTextRange.ForEveryRunForChange(c => ((DrawingGradientFill)GetFill(c)).RotateWithShape = value);
			}
		}
		public TileFlipType FlipType {
			get {
				CheckValid();
				return ((DrawingGradientFill)FirstFill).Flip;
			}
			set {
				CheckValid();
				NativeShapeTextRange.ForEveryRunForChange(c => ((DrawingGradientFill)GetFill(c)).Flip = value);
			}
		}
		public ShapeRectangleOffset FillRect {
			// Created on first use with this fill as its owner and then reused; its validity
			// follows this fill through SetIsValid.
			get { return nativeShapeTextGradientFillRectangleOffset ?? (nativeShapeTextGradientFillRectangleOffset = new NativeShapeTextGradientFillRectangleOffset(this)); }
		}

		public ShapeGradientType GradientType {
			get {
				CheckValid();
				return (ShapeGradientType)((DrawingGradientFill)FirstFill).GradientType;
			}
		}
		public double Angle {
			get {
				CheckValid();
				return DrawingValueConverter.FromPositiveFixedAngle(((DrawingGradientFill)FirstFill).Angle);
			}
			set {
				CheckValid();
				// The angle is converted to the model's fixed form once, before the same integer
				// is written to every run.
				int modelValue = DrawingValueConverter.ToPositiveFixedAngle(value);
				NativeShapeTextRange.ForEveryRunForChange(c => ((DrawingGradientFill)GetFill(c)).Angle = modelValue);
			}
		}
		public bool Scaled {
			get {
				CheckValid();
				return ((DrawingGradientFill)FirstFill).Scaled;
			}
			set {
				CheckValid();
				NativeShapeTextRange.ForEveryRunForChange(c => ((DrawingGradientFill)GetFill(c)).Scaled = value);
			}
		}
		public ShapeRectangleOffset TileRect {
			get { return nativeShapeTextGradientTileRectangleOffset ?? (nativeShapeTextGradientTileRectangleOffset = new NativeShapeTextGradientTileRectangleOffset(this)); }
		}
		public GradientStopCollection Stops {
			get {
				CheckValid();
				// The fill implements GradientStopCollection through explicit members, so Stops
				// returns this object itself.
				return this;
			}
		}

		int GradientStopCollection.Count {
			get {
				CheckValid();
				// The stop count comes from the first run only.
				return ((DrawingGradientFill)FirstFill).GradientStops.Count;
			}
		}

		GradientStop GradientStopCollection.this[int index] {
			get {
				CheckValid();
				// Each indexer read builds a new stop wrapper holding this fill and the index; the
				// index is not range-checked here.
				return new NativeShapeTextGradientStop(this, index);
			}
		}

		void GradientStopCollection.Add(double position, Color color) {
			CheckValid();
			NativeShapeTextRange.ForEveryRunForChange(c => {
				// A fresh DrawingGradientStop is built inside the lambda so that runs never share
				// a stop object.
				DrawingGradientStop drawingGradientStop = new DrawingGradientStop(DocumentModel);
				drawingGradientStop.Color.OriginalColor.SetColorFromRGB(color);
				drawingGradientStop.Position = DrawingValueConverter.ToPercentage(position);
				((DrawingGradientFill)GetFill(c)).AddGradientStop(drawingGradientStop);
			});
		}

		void GradientStopCollection.RemoveAt(int index) {
			CheckValid();
			// The same index is removed from every run's stop list, which assumes those lists line
			// up across runs.
			NativeShapeTextRange.ForEveryRunForChange(c => ((DrawingGradientFill)GetFill(c)).GradientStops.RemoveAt(index));
		}

		void GradientStopCollection.Clear() {
			CheckValid();
			NativeShapeTextRange.ForEveryRunForChange(c => ((DrawingGradientFill)GetFill(c)).GradientStops.Clear());
		}
		#endregion
	}
	#endregion
}
