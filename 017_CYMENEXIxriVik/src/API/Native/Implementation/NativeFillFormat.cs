/*
 * Public fill API over one model fill slot that subclasses read and write through GetModelFill and
 * SetModelFill. Each setter builds a new model fill with the document model and stores it. Readers
 * wrap the current model fill in a native fill from the factory, recreating that wrapper only when
 * the stored fill object changes. Automatic and group fills are resolved through subclass hooks
 * when a colour is read.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using Model = CYMENEX.IxriVik.Model;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeFillFormat
	public abstract class NativeFillFormat : IDisposable {
		protected NativeFillFormat(NativeSubDocument document) {
			this.Document = document;
			this.FillFactory = new NativeFillFactory(document);
		}
		public FillType FillType { get { return this.GetFill().Type; } }
		public SolidFill SolidFill { get { return this.GetFill() as SolidFill; } }
		public GradientFill GradientFill { get { return this.GetFill() as GradientFill; } }
		public PatternFill PatternFill { get { return this.GetFill() as PatternFill; } }
		public PictureFill PictureFill { get { return this.GetFill() as PictureFill; } }
		/// <summary>
		/// Reads the colour of the resolved fill, so an automatic fill reports its fallback's
		/// colour. The setter writes a new solid fill unless the fill is already solid with the
		/// same ARGB value; setting red on a red solid fill leaves the model untouched.
		/// </summary>
		public Color Color {
			get {
				ModelColor color = DrawingFill.GetColor(DocumentModel, this.GetActualFill());
				return color.FinalColor;
			}
			set {
				IDrawingFill modelFill = this.GetModelFill();
				if (modelFill.FillType != DrawingFillType.SolidFill || !object.Equals(this.Color.ToArgb(), value.ToArgb()))
					this.SetSolidFill(value);
			}
		}
		#region Properties
		protected NativeSubDocument Document { get; private set; }
		protected DocumentModel DocumentModel { get { return this.Document.DocumentModel; } }
		NativeFillFactory FillFactory { get; set; }
		#endregion
		internal INativeFill NativeFill { get; private set; }
		#region Methods
		public void SetAutoFill() {
			this.SetModelFill(DrawingFill.Automatic);
		}
		public void SetNoFill() {
			this.SetModelFill(DrawingFill.None);
		}
		public void SetGroupFill() {
			this.SetModelFill(DrawingFill.Group);
		}
		public void SetSolidFill(Color color) {
			DrawingSolidFill fill = DrawingSolidFill.Create(this.DocumentModel, color);
			this.SetModelFill(fill);
		}
		public void SetPatternFill(PatternFillType pattern, Color foregroundColor, Color backgroundColor) {
			DrawingPatternFill fill = DrawingPatternFill.Create(this.DocumentModel, foregroundColor, backgroundColor, pattern);
			this.SetModelFill(fill);
		}
		/// <summary>
		/// Each stop position goes through DrawingValueConverter.ToPercentage before the model fill
		/// is built; an empty sequence passes an empty stop list.
		/// </summary>
		public void SetGradientFill(GradientType gradientType, IEnumerable<GradientStop> gradientStops) {
			List<GradientStopInfo> points = new List<GradientStopInfo>();
			foreach (GradientStop item in gradientStops)
				points.Add(new GradientStopInfo() {
					Position = DrawingValueConverter.ToPercentage(item.Position),
					Color = item.Color
				});
			DrawingGradientFill fill = DrawingGradientFill.Create(this.DocumentModel, gradientType, points);
			this.SetModelFill(fill);
		}
		public void SetGradientFill(GradientType gradientType, Color color1, Color color2) {
			// Places the two colours at stop positions 0 and 1.
			this.SetGradientFill(gradientType, new GradientStop[] { new GradientStop(0, color1), new GradientStop(1, color2) });
		}
		/// <summary>
		/// Image creation and the fill change share one document update, and the picture is set to
		/// stretch.
		/// </summary>
		public void SetPictureFill(DocumentImageSource imageSource) {
			this.DocumentModel.BeginUpdate();
			try {
				OfficeImage image = imageSource.CreateImage(this.DocumentModel);
				DrawingBlipFill fill = DrawingBlipFill.Create(this.DocumentModel, image);
				fill.Stretch = true;
				this.SetModelFill(fill);
			}
			finally {
				this.DocumentModel.EndUpdate();
			}
		}
		public void SetPictureFill(System.Drawing.Image image) {
			this.SetPictureFill(DocumentImageSource.FromImage(SystemDrawingConverter.WrapImage(image)));
		}
		/// <summary>
		/// Automatic and Group fills are replaced by the subclass's fallback when it returns one;
		/// otherwise the fill itself is returned.
		/// </summary>
		IDrawingFill GetActualFill() {
			IDrawingFill fill = this.GetModelFill();
			switch (fill.FillType) {
				case DrawingFillType.Automatic: { return this.GetAutoFill() ?? fill; }
				case DrawingFillType.Group: { return this.GetGroupFill() ?? fill; }
				default: return fill;
			}
		}
		protected abstract IDrawingFill GetModelFill();
		protected abstract void SetModelFill(IDrawingFill modelFill);
		protected abstract IDrawingFill GetAutoFill();
		protected abstract IDrawingFill GetGroupFill();
		/// <summary>
		/// Compares by reference: a new model fill object, even one with equal settings, disposes
		/// the old wrapper and creates another, while an unchanged fill returns the cached wrapper.
		/// </summary>
		internal INativeFill GetFill() {
			IDrawingFill fill = this.GetModelFill();
			if (this.NativeFill?.ModelFill != fill) {
				if (this.NativeFill != null)
					this.NativeFill.Dispose();
				this.NativeFill = FillFactory.Create(fill);
			}
			return this.NativeFill;
		}
		#endregion
		#region IDisposable Members
		/// <summary>
		/// Clears the cached wrapper, so a later GetFill builds a new one.
		/// </summary>
		public void Dispose() {
			if (this.NativeFill != null)
				this.NativeFill.Dispose();
			this.NativeFill = null;
		}
		#endregion
	}
	#endregion
}
