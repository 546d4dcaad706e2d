/*
 * Base for helpers that export a drawing run into WordprocessingML output. Subclasses implement
 * Export and use the WriteInside helpers, which differ only in the namespace of the start element
 * they ask the shared exporter to write. Each helper writes the start element, runs the caller's
 * action, then closes it, so element nesting in the output follows the nesting of the calls.
 */
using System;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Export.WordML {
    #region WordMLDrawingExportHelperBase
    public abstract class WordMLDrawingExportHelperBase {
        /// <summary>
        /// Every element start and end goes through this one exporter, so it holds the open-element
        /// state.
        /// </summary>
        readonly WordProcessingMLBaseExporter exporter;
        protected WordMLDrawingExportHelperBase(WordProcessingMLBaseExporter exporter) {
            this.exporter = exporter;
        }
        public WordProcessingMLBaseExporter Exporter { get { return exporter; } }
        protected DocumentModelUnitConverter UnitConverter { get { return Exporter.UnitConverter; } }
        public abstract void Export(DrawingObjectContainerRun propertyHolder);
        protected void WriteInsideWPGroup(string keyword, Action writeAction) {
            WriteInsideGroupCore(delegate() { Exporter.WriteWpStartElement(keyword); }, writeAction);
        }

        protected void WriteInsideVMLGroup(string keyword, Action writeAction) {
            WriteInsideGroupCore(delegate() { Exporter.WriteVMLStartElement(keyword); }, writeAction);
        }

        protected void WriteInsideW10Group(string keyword, Action writeAction) {
            WriteInsideGroupCore(delegate() { Exporter.WriteW10StartElement(keyword); }, writeAction);
        }
        protected void WriteInsideOfficeGroup(string keyword, Action writeAction) {
            WriteInsideGroupCore(delegate() { Exporter.WriteOfficeStartElement(keyword); }, writeAction);
        }

        protected void WriteInsideWordProcessingGroup(string keyword, Action writeAction) {
            WriteInsideGroupCore(delegate() { Exporter.WriteWordProcessingStartElement(keyword); }, writeAction);
        }

        /// <summary>
        /// The end element is written in finally so start and end stay paired even if writeAction
        /// throws. A failing start action throws before the try, so no end element is written for
        /// it.
        /// </summary>
        void WriteInsideGroupCore(Action writeElementStartAction, Action writeAction) {
            writeElementStartAction();
            try {
                writeAction();
            }
            finally {
                Exporter.WriteEndElement();
            }
        }
    }
    #endregion
}
