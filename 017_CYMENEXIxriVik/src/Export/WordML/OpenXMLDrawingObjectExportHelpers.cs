/*
 * Defers writing an element until it has content. The root start tag is written only on the first
 * attribute write, and EnsureTagClosed ends the element only if it was opened, so an element with
 * no attributes produces no output. The color exporter uses this to write opacity taken from a
 * color's first alpha transform.
 */
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;
using System;
namespace CYMENEX.IxriVik.Export.WordML {
    #region TagExporterBase (abstract class)
    public abstract class TagExporterBase {
        protected abstract string RootTag { get; }
        protected CYMENEX.Office.DocumentModelUnitConverter UnitConverter { get { return Exporter.UnitConverter; } }
        protected WordProcessingMLBaseExporter Exporter { get; }
        /// <summary>
        /// Set on the first WriteAttributeCore call so the root tag is written once.
        /// </summary>
        bool tagOpened = false;
        protected TagExporterBase(WordProcessingMLBaseExporter exporter) {
            this.Exporter = exporter;
        }
        /// <summary>
        /// Every attribute write must go through here so that the root tag precedes it.
        /// </summary>
        protected void WriteAttributeCore(Action action) {
            if (!tagOpened) {
                WriteRootTag();
                tagOpened = true;
            }
            action();
        }
        protected abstract void WriteRootTag();
        protected void EnsureTagClosed() {
            if (tagOpened)
                Exporter.WriteEndElement();
        }
    }
    #endregion
    #region ColorExporterBase (abstract class)
    public abstract class ColorExporterBase : TagExporterBase {
        protected ColorExporterBase(WordProcessingMLBaseExporter exporter)
            : base(exporter) {
        }
        /// <summary>
        /// Returns without opening the tag when the color is null or has no alpha transform.
        /// </summary>
        protected void WriteColorOpacityCore(CYMENEX.Office.Drawing.DrawingColor drawingColor, Action<CYMENEX.Office.Drawing.AlphaColorTransform> action) {
            if (drawingColor == null)
                return;
            CYMENEX.Office.Drawing.AlphaColorTransform alphaColorTransform = GetAlphaColorTransform(drawingColor);
            if (alphaColorTransform == null)
                return;
            WriteAttributeCore(() => action(alphaColorTransform));
        }
        protected override void WriteRootTag() {
            Exporter.WriteVMLStartElement(RootTag);
        }
        /// <summary>
        /// Returns the first alpha transform found in Transforms, or null when there is none.
        /// </summary>
        CYMENEX.Office.Drawing.AlphaColorTransform GetAlphaColorTransform(CYMENEX.Office.Drawing.DrawingColor drawingColor) {
            foreach (CYMENEX.Office.Drawing.ColorTransformBase item in drawingColor.Transforms) {
                CYMENEX.Office.Drawing.AlphaColorTransform res = item as CYMENEX.Office.Drawing.AlphaColorTransform;
                if (res != null)
                    return res;
            }
            return null;
        }
        /// <summary>
        /// Divides by 100000 and drops a leading zero. For example, 50000 becomes "0.5" and then
        /// ".5", while 100000 gives "1".
        /// </summary>
        protected string GetOpacityValue(int value) {
            float tmpValue = ((float)value) / 100000;
            string result = tmpValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (result.StartsWith("0"))
                result = result.Substring(1, result.Length - 1);
            return result;
        }
    }
    #endregion
}
