/*
 * Renders a spreadsheet chart as a small SVG preview and turns it into a reusable sprite symbol.
 * CreateChartImage reads the native chart object out of the chart's ModelController through
 * reflection and asks it for SVG at the fixed preset size. It then hands that XML to
 * PrepareSvgContentForSprite, which wraps the root's children in a symbol keyed by the chart
 * style.
 */
using System;
using System.Drawing;
using System.Xml;
using CYMENEX.Web.ASPxSpreadsheet.Internal;
using CYMENEX.XtraCharts.ModelSupport;
using CYMENEX.SyvoRia.Model;
using System.Reflection;

namespace CYMENEX.AspNetCore.Spreadsheet.Internal
{
    public class ChartSvgImageCreator : IChartImageCreator
    {
        /// <summary>
        /// Preset preview size in pixels; the constructor builds ImageSize from these two
        /// constants, so every preview is rendered at 93 by 56.
        /// </summary>
        protected const int ChartPresetStyleWidth = 93;
        protected const int ChartPresetStyleHeight = 56;

        protected Size ImageSize;
        protected DocumentModel DocumentModel { get; private set; }

        public ChartSvgImageCreator(DocumentModel documentModel)
        {
            this.ImageSize = new Size(ChartPresetStyleWidth, ChartPresetStyleHeight);
            this.DocumentModel = documentModel;
        }

        public bool IsImageGenerationAvailable(Chart chart)
        {
            // This is only a null check, so any non-null chart is reported as renderable.
            return chart != null;
        }

        public string CreateChartImage(Chart chart)
        {
            ModelController modelController = chart.Controller as ModelController;
            // Reads the non-public instance field named "chart" from the controller's runtime
            // type, so this line depends on that field keeping its name and type.
            CYMENEX.XtraCharts.Native.Chart chartNativeObj = (CYMENEX.XtraCharts.Native.Chart)modelController.GetType()
                .GetField("chart", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(modelController);
            XmlDocument svgContent = chartNativeObj.CreateSvg(ImageSize);
            return PrepareSvgContentForSprite(svgContent, chart.Style);            
        }

        protected string PrepareSvgContentForSprite(XmlDocument svgContent, int chartStyle)
        {
            // The root's width and height become the viewBox, so the content scales to whatever
            // size the symbol is used at. The document's first child must be the element that
            // carries those attributes.
            return string.Format("<symbol id=\"s{0}\" viewBox=\"0 0 {1} {2}\">{3}</symbol>",
                chartStyle.ToString(),
                svgContent.FirstChild.Attributes["width"].Value,
                svgContent.FirstChild.Attributes["height"].Value,
                svgContent.FirstChild.InnerXml
            )
                .Replace("def_", string.Format("s{0}def_", chartStyle.ToString()));            
        }
    }
}
