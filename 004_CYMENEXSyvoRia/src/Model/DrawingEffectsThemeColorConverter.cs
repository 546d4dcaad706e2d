/*
 * Replaces theme colors inside drawing effects with colors built from each color's FinalColor
 * value. It works as a visitor: a visit sets NewEffect to a rebuilt effect when some color needed
 * converting and leaves it null otherwise, which is what Changed reports. Container visits walk
 * the child effects and swap rebuilt ones in at the same position. Fill effects hand their fill to
 * DrawingFillThemeColorConverter, and 3D shape colors are rewritten directly.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.Model
{
	public class DrawingEffectsThemeColorConverter : IDrawingEffectVisitor
	{
		/// <summary>
		/// Document model passed to DrawingColor.Create and to the fill converter, so rebuilt
		/// colors and fills are created in it.
		/// </summary>
		readonly IDocumentModel source;
		public DrawingEffectsThemeColorConverter(IDocumentModel source) { this.source = source; }
		/// <summary>
		/// Result of the last visit, where null means no change; it stays set until a container
		/// visit or the caller clears it, so a reused instance still reports the earlier result.
		/// </summary>
		public IDrawingEffect NewEffect { get; set; }
		public bool Changed { get { return NewEffect != null; } }
		/// <summary>
		/// Unlike the effect visits, this mutates the properties in place: a theme contour or
		/// extrusion color gets its Info.Rgb overwritten with its FinalColor, and NewEffect is not
		/// touched.
		/// </summary>
		public void ConvertShape3dPropertiesColors(Shape3DProperties properties)
		{
			if (NeedToConvert(properties.ContourColor))
				properties.ContourColor.Info.Rgb = properties.ContourColor.FinalColor;
			if (NeedToConvert(properties.ExtrusionColor))
				properties.ExtrusionColor.Info.Rgb = properties.ExtrusionColor.FinalColor;
		}
		/// <summary>
		/// Effects without a color, here and in the other empty visits, leave NewEffect unchanged.
		/// </summary>
		public void AlphaCeilingEffectVisit() { }
		public void AlphaFloorEffectVisit() { }
		public void GrayScaleEffectVisit() { }
		public void Visit(AlphaBiLevelEffect drawingEffect) { }
		public void Visit(AlphaInverseEffect drawingEffect)
		{
			if (NeedToConvert(drawingEffect.Color))
				NewEffect = new AlphaInverseEffect(ConvertColor(drawingEffect.Color));
		}
		/// <summary>
		/// Conversion happens inside the nested container, which edits its own list and clears
		/// NewEffect, so this effect itself is never reported as changed.
		/// </summary>
		public void Visit(AlphaModulateEffect drawingEffect)
		{
			drawingEffect.Container.Visit(this);
		}
		public void Visit(AlphaModulateFixedEffect drawingEffect) { }
		public void Visit(AlphaOutsetEffect drawingEffect) { }
		public void Visit(AlphaReplaceEffect drawingEffect) { }
		public void Visit(BiLevelEffect drawingEffect) { }
		public void Visit(BlendEffect drawingEffect)
		{
			drawingEffect.Container.Visit(this);
		}
		public void Visit(BlurEffect drawingEffect) { }
		public void Visit(ColorChangeEffect drawingEffect)
		{
			// Each side starts as the original, and only theme sides are converted; e.g. a theme
			// ColorFrom with an RGB ColorTo gives a new effect that reuses the same ColorTo
			// object.
			DrawingColor colorFrom = drawingEffect.ColorFrom;
			DrawingColor colorTo = drawingEffect.ColorTo;
			bool needToChange = false;
			if (NeedToConvert(drawingEffect.ColorFrom))
			{
				needToChange = true;
				colorFrom = ConvertColor(drawingEffect.ColorFrom);
			}
			if (NeedToConvert(drawingEffect.ColorTo))
			{
				needToChange = true;
				colorTo = ConvertColor(drawingEffect.ColorTo);
			}
			if (needToChange)
				NewEffect = new ColorChangeEffect(colorFrom, colorTo, drawingEffect.UseAlpha);
		}
		public void Visit(ContainerEffect drawingEffect)
		{
			DrawingEffectCollection collection = drawingEffect.Effects;
			// Count is read on each pass, and a replacement keeps the count the same, so indexes
			// stay aligned.
			for (int i = 0; i < collection.Count; i++)
			{
				collection[i].Visit(this);
				if (Changed)
				{
					// Removing and then inserting puts the rebuilt effect at the same index i.
					collection.RemoveAtCore(i);
					collection.Insert(i, NewEffect);
				}
				// Cleared after every child, so one child's result is not applied to the next.
				NewEffect = null;
			}
			// Cleared so the container, which was edited in place, is not itself replaced by a
			// caller checking Changed.
			NewEffect = null;
		}
		public void Visit(DuotoneEffect drawingEffect)
		{
			DrawingColor firstColor = drawingEffect.FirstColor;
			DrawingColor secondColor = drawingEffect.SecondColor;
			bool needToChange = false;
			if (NeedToConvert(drawingEffect.FirstColor))
			{
				needToChange = true;
				firstColor = ConvertColor(drawingEffect.FirstColor);
			}
			if (NeedToConvert(drawingEffect.SecondColor))
			{
				needToChange = true;
				secondColor = ConvertColor(drawingEffect.SecondColor);
			}
			if (needToChange)
				NewEffect = new DuotoneEffect(firstColor, secondColor);
		}
		public void Visit(Effect drawingEffect) { }
		public void Visit(FillEffect drawingEffect)
		{
			// A fresh fill converter for each visit keeps a NewFill from an earlier fill out of
			// this result.
			DrawingFillThemeColorConverter fillConverter = new DrawingFillThemeColorConverter(source);
			drawingEffect.Fill.Visit(fillConverter);
			if (fillConverter.Changed)
				NewEffect = new FillEffect(fillConverter.NewFill);
		}
		public void Visit(FillOverlayEffect drawingEffect)
		{
			DrawingFillThemeColorConverter fillConverter = new DrawingFillThemeColorConverter(source);
			drawingEffect.Fill.Visit(fillConverter);
			if (fillConverter.Changed)
				NewEffect = new FillOverlayEffect(fillConverter.NewFill, drawingEffect.BlendMode);
		}
		public void Visit(GlowEffect drawingEffect)
		{
			if (NeedToConvert(drawingEffect.Color))
				NewEffect = new GlowEffect(ConvertColor(drawingEffect.Color), drawingEffect.Radius);
		}
		public void Visit(HSLEffect drawingEffect) { }
		public void Visit(InnerShadowEffect drawingEffect)
		{
			if (NeedToConvert(drawingEffect.Color))
				NewEffect = new InnerShadowEffect(ConvertColor(drawingEffect.Color), drawingEffect.OffsetShadow, drawingEffect.BlurRadius);
		}
		public void Visit(LuminanceEffect drawingEffect) { }
		public void Visit(OuterShadowEffect drawingEffect)
		{
			if (NeedToConvert(drawingEffect.Color))
				NewEffect = new OuterShadowEffect(ConvertColor(drawingEffect.Color), drawingEffect.Info);
		}
		public void Visit(PresetShadowEffect drawingEffect)
		{
			if (NeedToConvert(drawingEffect.Color))
				NewEffect = new PresetShadowEffect(ConvertColor(drawingEffect.Color), drawingEffect.Type, drawingEffect.OffsetShadow);
		}
		public void Visit(ReflectionEffect drawingEffect) { }
		public void Visit(RelativeOffsetEffect drawingEffect) { }
		public void Visit(SoftEdgeEffect drawingEffect) { }
		public void Visit(SolidColorReplacementEffect drawingEffect)
		{
			if (NeedToConvert(drawingEffect.Color))
				NewEffect = new SolidColorReplacementEffect(ConvertColor(drawingEffect.Color));
		}
		public void Visit(TintEffect drawingEffect) { }
		public void Visit(TransformEffect drawingEffect) { }
		/// <summary>
		/// Only theme colors are rebuilt; colors of any other type are kept as they are.
		/// </summary>
		bool NeedToConvert(DrawingColor color)
		{
			return color.ColorType == DrawingColorType.Theme;
		}
		DrawingColor ConvertColor(DrawingColor color)
		{
			// Builds a new color in source from the color's FinalColor value.
			return DrawingColor.Create(source, color.FinalColor);
		}
	}
}
