/*
 * Builds differential formats from a font color or a fill, stores each in the document model's
 * differential-format cache and returns the cache index. It also reads fill colors back out of a
 * format. The fill helpers keep one convention throughout: a solid pattern keeps its single color
 * in ForeColor, while other patterns keep the pattern color in ForeColor and the background in
 * BackColor. GetFillColor and GetPatternColor invert that mapping. A gradient fill goes through
 * SetGradientFill and CopyGradientToToModelGradient, and its stops are registered one by one in
 * the gradient-stop cache and referenced by index.
 */
using CYMENEX.Drawing;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Model;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CYMENEX.SyvoRia.API.Native.Implementation
{
    public static class FilterDifferentialFormatProvider
    {
        /// <summary>
        /// An empty or default fore color is not stored as a color. The format instead gets the
        /// automatic font color index, so only a real custom color ends up in Font.Color.
        /// </summary>
        public static int CreateDifferentialFormat(Color fontColor, DocumentModel documentModel)
        {
            DifferentialFormat differentialFormat = new DifferentialFormat(documentModel);
            if (ColorFilterProvider.IsEmptyOrDefaultForeColor(fontColor, documentModel))
                differentialFormat.SetFontColorIndex(DisplayColorBuilder.CalculateFontAutomaticColorIndex(documentModel));
            else
                differentialFormat.Font.Color = fontColor;

            // The caller gets back the int returned by AddItem, not the format object.
            return documentModel.Cache.DifferentialFormatCache.AddItem(differentialFormat);
        }
        public static int CreateDifferentialFormat(Fill fill, DocumentModel documentModel)
        {
            DifferentialFormat differentialFormat = new DifferentialFormat(documentModel);
            // Every fill type other than Gradient takes the pattern path. That path passes
            // PatternColor as the fore color and BackgroundColor as the back color.
            if (fill.FillType == CYMENEX.Spreadsheet.FillType.Gradient)
                SetGradientFill(differentialFormat, fill.Gradient, documentModel);
            else
                SetFill(differentialFormat, fill.PatternType, fill.PatternColor, fill.BackgroundColor, documentModel);

            return documentModel.Cache.DifferentialFormatCache.AddItem(differentialFormat);
        }
        /// <summary>
        /// Copies the type, angle, convergence rectangle and stops of the gradient onto the model
        /// gradient fill. The stops are replaced as a whole collection rather than merged.
        /// </summary>
        public static void CopyGradientToToModelGradient(IGradientFillInfo modelGradientFill, GradientFill gradient, DocumentModel documentModel)
        {
            // This cast converts by numeric value, so the two gradient type enums must keep
            // matching values.
            modelGradientFill.Type = (ModelGradientFillType)gradient.Type;
            modelGradientFill.Degree = gradient.Degree;

            IConvergenceInfo convergence = modelGradientFill.Convergence;
            convergence.Left = gradient.RectangleLeft;
            convergence.Right = gradient.RectangleRight;
            convergence.Top = gradient.RectangleTop;
            convergence.Bottom = gradient.RectangleBottom;

            modelGradientFill.GradientStops = CreateModelGradientStopsFrom(gradient.Stops, documentModel);
        }

        /// <summary>
        /// PatternNone sets only the pattern type and leaves both colors untouched. PatternSolid
        /// ignores foreColor and stores backColor through SetFillColor. Every other pattern sets
        /// both colors, substituting the model defaults for empty ones.
        /// </summary>
        public static void SetFill(IDifferentialFormat format, CYMENEX.Export.Xl.XlPatternType patternType, Color foreColor, Color backColor, DocumentModel documentModel)
        {
            switch (patternType)
            {
                case CYMENEX.Export.Xl.XlPatternType.PatternNone:
                    format.Fill.PatternType = patternType;
                    break;
                case CYMENEX.Export.Xl.XlPatternType.PatternSolid:
                    // For example, Solid with foreColor Blue and backColor Red ends with ForeColor
                    // = Red; the Blue is dropped.
                    SetFillColor(format, backColor, documentModel);
                    break;
                default:
                    // The pattern and both colors are set inside one BeginUpdate/EndUpdate pair,
                    // so they apply as one batch.
                    documentModel.BeginUpdate();
                    format.Fill.PatternType = patternType;
                    format.Fill.ForeColor = foreColor.IsEmpty? DisplayColorBuilder.CalculateDefaultForegroundColor(documentModel) : foreColor;
                    format.Fill.BackColor = backColor.IsEmpty? DisplayColorBuilder.CalculateDefaultBackgroundColor(documentModel) : backColor;
                    documentModel.EndUpdate();
                    break;
            }
        }
        /// <summary>
        /// The solid fill color is kept in ForeColor. An empty color falls back to the default
        /// background color, not the default foreground.
        /// </summary>
        public static void SetFillColor(IDifferentialFormat format, Color fillColor, DocumentModel documentModel)
        {
            documentModel.BeginUpdate();
            format.Fill.PatternType = CYMENEX.Export.Xl.XlPatternType.PatternSolid;
            format.Fill.ForeColor = fillColor.IsEmpty ? DisplayColorBuilder.CalculateDefaultBackgroundColor(documentModel) : fillColor;
            documentModel.EndUpdate();
        }

        /// <summary>
        /// Mirrors SetFill. A solid fill's visible color is ForeColor; for any other pattern it is
        /// BackColor.
        /// </summary>
        public static Color GetFillColor(IDifferentialFormat format)
        {
            if (format.Fill.PatternType == CYMENEX.Export.Xl.XlPatternType.PatternSolid)
                return format.Fill.ForeColor;
            return format.Fill.BackColor;
        }

        /// <summary>
        /// The counterpart of GetFillColor: for a solid fill it returns BackColor, otherwise the
        /// pattern's ForeColor.
        /// </summary>
        public static Color GetPatternColor(IDifferentialFormat format)
        {
            if (format.Fill.PatternType == CYMENEX.Export.Xl.XlPatternType.PatternSolid)
                return format.Fill.BackColor;
            return format.Fill.ForeColor;
        }

        /// <summary>
        /// Writes the given color as a solid fill's ForeColor. An empty color is stored as is, with
        /// no default substituted.
        /// </summary>
        public static void SetFilterFontColor(IDifferentialFormat format, Color fontColor, DocumentModel documentModel)
        {
            documentModel.BeginUpdate();
            format.Fill.PatternType = CYMENEX.Export.Xl.XlPatternType.PatternSolid;
            format.Fill.ForeColor = fontColor;
            documentModel.EndUpdate();
        }

        /// <summary>
        /// Returns a color only when the pattern is solid; any other pattern yields Color.Empty.
        /// </summary>
        public static Color GetFilterFontColor(IDifferentialFormat format)
        {
            if (format.Fill.PatternType == CYMENEX.Export.Xl.XlPatternType.PatternSolid)
                return format.Fill.ForeColor;
            return Color.Empty;
        }

        /// <summary>
        /// Batches on the format itself rather than on the document model. FillType is switched to
        /// Gradient before the gradient data is copied.
        /// </summary>
        static void SetGradientFill(DifferentialFormat format, GradientFill gradient, DocumentModel documentModel)
        {
            format.BeginUpdate();
            format.Fill.FillType = ModelFillType.Gradient;
            CopyGradientToToModelGradient(format.Fill.GradientFill, gradient, documentModel);
            format.EndUpdate();
        }

        /// <summary>
        /// Registers each stop's position and color in the gradient-stop cache and keeps the
        /// returned indices in stop order. The resulting collection refers to cached stops by
        /// index. An empty stop collection gives an empty index collection.
        /// </summary>
        static IGradientStopCollection CreateModelGradientStopsFrom(GradientStopCollection stops, DocumentModel documentModel)
        {
            GradientStopInfoCache stopManager = documentModel.Cache.GradientStopInfoCache;
            List<int> uniqueIndices = new List<int>(stops.Count);
            for (int i = 0; i < stops.Count; i++)
            {
                GradientStop stop = stops[i];
                GradientStopInfo uniqueItem = GradientStopInfo.Create(documentModel, stop.Position, stop.Color);
                uniqueIndices.Add(stopManager.AddItem(uniqueItem));
            }
            return GradientStopInfoIndexCollection.Create(uniqueIndices);
        }
    }
}
