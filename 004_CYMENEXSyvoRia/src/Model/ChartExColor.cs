/*
 * Fills a ChartExColorStyle with the base colors, variations, id and iteration method for a
 * numbered chart color palette. ColorBuilderFactory picks the builder by palette id. Ids below 14
 * go to ChartExColorfulPalette and the rest go to ChartExMonochromaticPalette, which matches the
 * range each constructor accepts, so the factory never trips their checks. Each Build first runs
 * the base Build, which empties the style's colors and variations. It then adds scheme colors
 * through AddColor and variation lists through AddTransforms.
 */
using System;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
    #region ChartExColorBuilderBase
    /// <summary>
    /// Shared base for palette builders. Derived Build overrides must call this Build first, so the
    /// style is checked for null and emptied before new entries are appended.
    /// </summary>
    public abstract class ChartExColorBuilderBase : IChartExColorBuilder {
        public virtual void Build(ChartExColorStyle colorStyle) {
            Guard.ArgumentNotNull(colorStyle, "colorStyle");

            // Clearing both collections makes Build repeatable: building the same style twice
            // yields one set of colors and variations instead of two appended sets.
            colorStyle.Colors.Clear();
            colorStyle.Variations.Clear();
        }

        /// <summary>
        /// Adds one scheme color, created in the style's own document model, to the end of Colors.
        /// There is no null check here, so it relies on Build having already checked the style.
        /// </summary>
        protected void AddColor(ChartExColorStyle colorStyle, SchemeColorValues schemeColor) =>
            colorStyle.Colors.Add(DrawingColor.Create(colorStyle.DocumentModel, DrawingColorModelInfo.CreateScheme(schemeColor)));

        /// <summary>
        /// Appends one variation holding the given transforms in their given order. Called with no
        /// transforms, the params array is empty, so an empty variation is still added; an explicit
        /// null array gives the same result through the null check.
        /// </summary>
        protected void AddTransforms(ChartExColorStyle colorStyle, params ColorTransformBase[] transforms) {
            ColorTransformCollection variation = new ColorTransformCollection(colorStyle.DocumentModel);
            if (transforms != null) {
                foreach (ColorTransformBase transform in transforms)
                    variation.Add(transform);
            }

            colorStyle.Variations.Add(variation);
        }
    }
    #endregion

    #region ChartExColorfulPalette
    /// <summary>
    /// Builds palettes that cycle through several accent colors and always add the same nine
    /// variations after the colors.
    /// </summary>
    public class ChartExColorfulPalette : ChartExColorBuilderBase {
        private ChartExColors id;

        public ChartExColorfulPalette(ChartExColors id) {
            // Only ids up to 13 are accepted, and 14 and above belong to the monochromatic
            // builder. Example: id 14 throws here, while the factory sends id 14 to
            // ChartExMonochromaticPalette instead.
            if ((int)id > 13)
                throw new ArgumentException(null, nameof(id));
            this.id = id;
        }

        public override void Build(ChartExColorStyle colorStyle) {
            base.Build(colorStyle);

            // The enum's numeric value is stored as the style id, so it is the same number the
            // constructor's range check tested.
            colorStyle.Id = (int)id;
            colorStyle.IterationMethod = ChartColorIterationMethod.Cycle;

            // Only the four ColorfulPalette values add colors. Any other accepted id leaves Colors
            // empty, while the variations below are still added.
            switch (id) {
                // Palette 1 uses all six accents in order, palettes 2 and 3 take the odd and the
                // even accents, and palette 4 takes accents 6, 5 and 4 in reverse.
                case ChartExColors.ColorfulPalette1:
                    AddColor(colorStyle, SchemeColorValues.Accent1);
                    AddColor(colorStyle, SchemeColorValues.Accent2);
                    AddColor(colorStyle, SchemeColorValues.Accent3);
                    AddColor(colorStyle, SchemeColorValues.Accent4);
                    AddColor(colorStyle, SchemeColorValues.Accent5);
                    AddColor(colorStyle, SchemeColorValues.Accent6);
                    break;
                case ChartExColors.ColorfulPalette2:
                    AddColor(colorStyle, SchemeColorValues.Accent1);
                    AddColor(colorStyle, SchemeColorValues.Accent3);
                    AddColor(colorStyle, SchemeColorValues.Accent5);
                    break;
                case ChartExColors.ColorfulPalette3:
                    AddColor(colorStyle, SchemeColorValues.Accent2);
                    AddColor(colorStyle, SchemeColorValues.Accent4);
                    AddColor(colorStyle, SchemeColorValues.Accent6);
                    break;
                case ChartExColors.ColorfulPalette4:
                    AddColor(colorStyle, SchemeColorValues.Accent6);
                    AddColor(colorStyle, SchemeColorValues.Accent5);
                    AddColor(colorStyle, SchemeColorValues.Accent4);
                    break;
            }

            // The first variation has no transforms, so it keeps the base colors as they are. The
            // other eight combine a luminance modulation with an optional luminance offset, and
            // the order of these calls is the order they take in Variations.
            AddTransforms(colorStyle);
            AddTransforms(colorStyle, new LuminanceModulationColorTransform(60000));
            AddTransforms(colorStyle, new LuminanceModulationColorTransform(80000), new LuminanceOffsetColorTransform(20000));
            AddTransforms(colorStyle, new LuminanceModulationColorTransform(80000));
            AddTransforms(colorStyle, new LuminanceModulationColorTransform(60000), new LuminanceOffsetColorTransform(40000));
            AddTransforms(colorStyle, new LuminanceModulationColorTransform(50000));
            AddTransforms(colorStyle, new LuminanceModulationColorTransform(70000), new LuminanceOffsetColorTransform(30000));
            AddTransforms(colorStyle, new LuminanceModulationColorTransform(70000));
            AddTransforms(colorStyle, new LuminanceModulationColorTransform(50000), new LuminanceOffsetColorTransform(50000));
        }
    }
    #endregion

    #region ChartExMonochromaticPalette
    /// <summary>
    /// Builds palettes with a single base color. Every case except palette 7 adds no variations.
    /// </summary>
    public class ChartExMonochromaticPalette : ChartExColorBuilderBase {
        private ChartExColors id;

        public ChartExMonochromaticPalette(ChartExColors id) {
            // Ids below 14 are rejected, mirroring the colorful builder's upper limit, so the two
            // builders split the id range with no overlap.
            if ((int)id < 14)
                throw new ArgumentException(null, nameof(id));
            this.id = id;
        }

        public override void Build(ChartExColorStyle colorStyle) {
            base.Build(colorStyle);
            colorStyle.Id = (int)id;
            // Palettes 1 to 6 pair accents 1 to 6 with WithinLinear, and palettes 8 to 13 pair the
            // same accents with WithinLinearReversed. An id with no case adds no color and keeps
            // whatever IterationMethod the style already had, since base Build clears only the two
            // collections.
            switch (id) {
                case ChartExColors.MonochromaticPalette1:
                    colorStyle.IterationMethod = ChartColorIterationMethod.WithinLinear;
                    AddColor(colorStyle, SchemeColorValues.Accent1);
                    break;
                case ChartExColors.MonochromaticPalette2:
                    colorStyle.IterationMethod = ChartColorIterationMethod.WithinLinear;
                    AddColor(colorStyle, SchemeColorValues.Accent2);
                    break;
                case ChartExColors.MonochromaticPalette3:
                    colorStyle.IterationMethod = ChartColorIterationMethod.WithinLinear;
                    AddColor(colorStyle, SchemeColorValues.Accent3);
                    break;
                case ChartExColors.MonochromaticPalette4:
                    colorStyle.IterationMethod = ChartColorIterationMethod.WithinLinear;
                    AddColor(colorStyle, SchemeColorValues.Accent4);
                    break;
                case ChartExColors.MonochromaticPalette5:
                    colorStyle.IterationMethod = ChartColorIterationMethod.WithinLinear;
                    AddColor(colorStyle, SchemeColorValues.Accent5);
                    break;
                case ChartExColors.MonochromaticPalette6:
                    colorStyle.IterationMethod = ChartColorIterationMethod.WithinLinear;
                    AddColor(colorStyle, SchemeColorValues.Accent6);
                    break;
                // Palette 7 is the only case here that uses Text2, sets Cycle and adds variations:
                // seven single-tint variations, stored in Variations in the order of these calls.
                case ChartExColors.MonochromaticPalette7:
                    colorStyle.IterationMethod = ChartColorIterationMethod.Cycle;
                    AddColor(colorStyle, SchemeColorValues.Text2);
                    AddTransforms(colorStyle, new TintColorTransform(88500));
                    AddTransforms(colorStyle, new TintColorTransform(55000));
                    AddTransforms(colorStyle, new TintColorTransform(75000));
                    AddTransforms(colorStyle, new TintColorTransform(98500));
                    AddTransforms(colorStyle, new TintColorTransform(30000));
                    AddTransforms(colorStyle, new TintColorTransform(60000));
                    AddTransforms(colorStyle, new TintColorTransform(80000));
                    break;
                case ChartExColors.MonochromaticPalette8:
                    colorStyle.IterationMethod = ChartColorIterationMethod.WithinLinearReversed;
                    AddColor(colorStyle, SchemeColorValues.Accent1);
                    break;
                case ChartExColors.MonochromaticPalette9:
                    colorStyle.IterationMethod = ChartColorIterationMethod.WithinLinearReversed;
                    AddColor(colorStyle, SchemeColorValues.Accent2);
                    break;
                case ChartExColors.MonochromaticPalette10:
                    colorStyle.IterationMethod = ChartColorIterationMethod.WithinLinearReversed;
                    AddColor(colorStyle, SchemeColorValues.Accent3);
                    break;
                case ChartExColors.MonochromaticPalette11:
                    colorStyle.IterationMethod = ChartColorIterationMethod.WithinLinearReversed;
                    AddColor(colorStyle, SchemeColorValues.Accent4);
                    break;
                case ChartExColors.MonochromaticPalette12:
                    colorStyle.IterationMethod = ChartColorIterationMethod.WithinLinearReversed;
                    AddColor(colorStyle, SchemeColorValues.Accent5);
                    break;
                case ChartExColors.MonochromaticPalette13:
                    colorStyle.IterationMethod = ChartColorIterationMethod.WithinLinearReversed;
                    AddColor(colorStyle, SchemeColorValues.Accent6);
                    break;
            }
        }
    }
    #endregion

    #region ColorBuilderFactory
    /// <summary>
    /// Uses the same threshold of 14 that both constructors check, so the returned builder accepts
    /// the id it is given.
    /// </summary>
    public static class ColorBuilderFactory {
        public static IChartExColorBuilder Create(ChartExColors id) =>
            (int)id < 14
                ? (IChartExColorBuilder)new ChartExColorfulPalette(id)
                : (IChartExColorBuilder)new ChartExMonochromaticPalette(id);
    }
    #endregion
}
