/*
 * Default tree map style, id 410, made by overriding three hooks of
 * ChartExDefaultStyleBuilderBase. The axis title keeps the base settings, then gets a darkened
 * Background1 fill and a Background1 outline. Data labels and data points go through BuildEntry
 * with Light1 and Text1. Data points then also get an automatic fill color reference, a Style fill
 * and a Light1 outline.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;

namespace CYMENEX.SyvoRia.Model {
	public class TreeMapDefaultStyleBuilder : ChartExDefaultStyleBuilderBase {
		protected override int StyleId { get { return 410; } }
		protected override void BuildAxisTitle(ChartExStyleEntry styleEntry) {
			base.BuildAxisTitle(styleEntry);
			DrawingColor color = CreateSchemeColor(styleEntry, SchemeColorValues.Background1);
			// In DrawingML, luminance modulation is in thousandths of a percent, so 65000 scales
			// luminance to 65%.
			color.Transforms.Add(new LuminanceModulationColorTransform(65000));
			styleEntry.ShapeProperties.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, color);
			styleEntry.ShapeProperties.Outline.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, CreateSchemeColor(styleEntry, SchemeColorValues.Background1));
			// 19050 EMU is 1.5 points at 12700 EMU per point, converted to model units.
			styleEntry.ShapeProperties.Outline.Width = styleEntry.DocumentModel.UnitConverter.EmuToModelUnits(19050);
		}
		protected override void BuildDataLabel(ChartExStyleEntry styleEntry) {
			BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Light1), 900);
		}
		protected override void BuildDataPoint(ChartExStyleEntry styleEntry) {
			BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Text1), -1);
			styleEntry.FillColorStyleRef.Auto = true;
			styleEntry.ShapeProperties.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, CreateSchemeColor(styleEntry, SchemeColorValues.Style));
			styleEntry.ShapeProperties.Outline.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, CreateSchemeColor(styleEntry, SchemeColorValues.Light1));
			styleEntry.ShapeProperties.Outline.Width = styleEntry.DocumentModel.UnitConverter.EmuToModelUnits(19050);
		}
	}
}
