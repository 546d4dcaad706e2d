/*
 * Base for shapes that owns four property sets: shape properties, style, non-visual properties and
 * text body properties, all created in the constructor for this object's document model or piece
 * table. Changes raised by the shape and body properties are mapped to a DrawingObjectChangeType
 * by a calculator chosen from the sender, then forwarded to OnPropertyChanged. Fill colour,
 * outline colour and whether effects apply are resolved from explicit shape properties first, then
 * from the style and its theme references. Geometry and preset adjustments come from the shape
 * properties, and the image cache is a ShapeCachedImageHelper over this shape.
 */
using System.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.Model.History;
namespace CYMENEX.IxriVik.Model {
	#region ModelShape
	public abstract class ModelShapeBase : VisualDrawingObject {
		readonly ShapeProperties shapeProperties;
		readonly ShapeStyle shapeStyle;
		readonly NonVisualDrawingObjectProperties nonVisualDrawingProperties;
		readonly DrawingTextBodyProperties bodyProperties;
		#region Fields
		bool normalEastAsianFlow;
		#endregion
		protected ModelShapeBase(PieceTable pieceTable)
			: base(pieceTable) {
			this.shapeProperties = new ShapeProperties(this.DocumentModel);
			// Only ShapeProperties and BodyProperties are subscribed; changes to the style or the
			// non-visual properties do not reach OnShapePropertyChanged.
			this.shapeProperties.PropertyChanged += OnShapePropertyChanged;
			this.shapeStyle = new ShapeStyle(this.DocumentModel);
			this.nonVisualDrawingProperties = new NonVisualDrawingObjectProperties(this.PieceTable);
			this.bodyProperties = new DrawingTextBodyProperties(DocumentModel);
			this.BodyProperties.PropertyChanged += OnShapePropertyChanged;
		}
		protected internal override Transform2D Transform2D { get { return ShapeProperties.Transform2D; } }
		public bool NormalEastAsianFlow {
			get { return normalEastAsianFlow; }
			set {
				HistoryHelper.SetProperty<bool>(PieceTable, v => normalEastAsianFlow = v, NormalEastAsianFlow, value);
			}
		}
		public ShapeProperties ShapeProperties { get { return shapeProperties; } }
		public ShapeStyle ShapeStyle { get { return shapeStyle; } }
		public DrawingTextBodyProperties BodyProperties { get { return bodyProperties; } }
		public override NonVisualDrawingObjectProperties NonVisualDrawingProperties { get { return nonVisualDrawingProperties; } }
		/// <summary>
		/// An explicit fill other than None comes first. Failing that, a positive FillReferenceIdx
		/// looks up that fill in the theme's format scheme; otherwise the style's own fill colour
		/// is used. Example: no explicit fill with FillReferenceIdx 1, as SetUpDefaultStyle sets,
		/// gives the final colour of theme fill 1.
		/// </summary>
		internal Color FillColor {
			get {
				if (ShapeProperties.Fill.FillType != DrawingFillType.None)
					return DrawingFill.GetColor(DocumentModel, ShapeProperties.Fill).FinalColor;
				else if (shapeStyle.FillReferenceIdx > 0) {
					IDrawingFill fill = shapeProperties.DocumentModel.OfficeTheme.FormatScheme.GetFill(shapeStyle.FillReferenceIdx);
					return DrawingFill.GetColor(DocumentModel, fill).FinalColor;
				}
				else
					return ShapeStyle.FillColor.FinalColor;
			}
		}
		/// <summary>
		/// An explicit outline fill wins; otherwise the style's line colour is used, with no theme
		/// lookup.
		/// </summary>
		internal Color OutlineColor {
			get {
				if (this.ShapeProperties.Outline.Fill.FillType != DrawingFillType.None)
					return DrawingFill.GetColor(this.DocumentModel, this.ShapeProperties.Outline.Fill).FinalColor;
				else
					return this.ShapeStyle.LineColor.FinalColor;
			}
		}
		/// <summary>
		/// Effects come from the shape's own container effect when its list applies. Otherwise they
		/// come from the theme effect style at EffectReferenceIdx, if that style exists and applies
		/// its list. The result is true only when the chosen list has at least one effect.
		/// </summary>
		public override bool HasEffects {
			get {
				DrawingEffectCollection effects;
				if (this.ShapeProperties.EffectStyle.ContainerEffect.ApplyEffectList)
					effects = this.ShapeProperties.EffectStyle.ContainerEffect.Effects;
				else {
					DrawingEffectStyle style = this.DocumentModel.OfficeTheme.FormatScheme.GetEffectStyle(this.ShapeStyle.EffectReferenceIdx);
					if (style != null && style.ContainerEffect.ApplyEffectList)
						effects = style.ContainerEffect.Effects;
					else
						effects = null;
				}
				return effects != null && effects.Count > 0;
			}
		}
		/// <summary>
		/// Copies into the four owned objects in place, so the instances and their event
		/// subscriptions stay the same.
		/// </summary>
		protected void CopyFromCore(ModelShapeBase value) {
			this.ShapeProperties.CopyFrom(value.ShapeProperties);
			this.ShapeStyle.CopyFrom(value.ShapeStyle);
			this.NonVisualDrawingProperties.CopyFrom(value.NonVisualDrawingProperties);
			this.BodyProperties.CopyFrom(value.BodyProperties);
		}
		void OnShapePropertyChanged(object sender, OfficePropertyChangedEventArgs e) {
			DrawingObjectChangeType changedProperties = ProcessShapePropertyChangeType(sender, e.PropertyKey);
			this.OnPropertyChanged(changedProperties, e);
		}
		/// <summary>
		/// Senders are matched by reference against the owned objects; any other sender yields
		/// None.
		/// </summary>
		DrawingObjectChangeType ProcessShapePropertyChangeType(object owner, PropertyKey propertyKey) {
			if (owner == this.ShapeProperties)
				return ShapePropertyChangeTypeCalculator.Calculate(propertyKey);
			else if (owner == this.ShapeProperties.Outline)
				return OutlinePropertyChangeTypeCalculator.Calculate(propertyKey);
			else if (owner == this.ShapeProperties.Transform2D)
				return Transform2DPropertyChangeTypeCalculator.Calculate(propertyKey);
			else if (owner == this.BodyProperties)
				return BodyPropertyChangeTypeCalculator.Calculate(propertyKey);
			else
				return DrawingObjectChangeType.None;
		}
		protected override ModelShapeCustomGeometry GetShapeGeometry() {
			return this.ShapeProperties.GetShapeGeometry();
		}
		protected override ModelShapeGuideList GetPresetAdjustList() {
			return ShapeProperties.PresetAdjustList;
		}
		protected override IDrawingObjectImageCache CreateImageCache() {
			return new ShapeCachedImageHelper(this);
		}
		/// <summary>
		/// The explicit fill and outline checks run first, so these theme references and scheme
		/// colours only decide colours where the shape properties have no fill of their own.
		/// </summary>
		internal void SetUpDefaultStyle() {
			ShapeStyle.LineReferenceIdx = 2;
			ShapeStyle.FillReferenceIdx = 1;
			ShapeStyle.EffectReferenceIdx = 0;
			ShapeStyle.FontReferenceIdx = XlFontSchemeStyles.Minor;
			ShapeStyle.LineColor = DrawingColor.Create(DocumentModel, DrawingColorModelInfo.CreateScheme(SchemeColorValues.Accent1));
			ShapeStyle.LineColor.Transforms.Add(new ShadeColorTransform(50000));
			ShapeStyle.FillColor = DrawingColor.Create(DocumentModel, DrawingColorModelInfo.CreateScheme(SchemeColorValues.Accent1));
			ShapeStyle.EffectColor = DrawingColor.Create(DocumentModel, DrawingColorModelInfo.CreateScheme(SchemeColorValues.Accent1));
			ShapeStyle.FontColor = DrawingColor.Create(DocumentModel, DrawingColorModelInfo.CreateScheme(SchemeColorValues.Light1));
		}
	}
	#endregion
}
