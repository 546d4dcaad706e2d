/*
 * Reads chart style reference elements that pair a single DrawingColor with a
 * ChartExColorStyleReference. The abstract base routes every color child element into that one
 * color object, and a styleClr child into the reference through
 * ChartColorStyleReferenceDestination. The base also reads the mods attribute. The two subclasses
 * call the base open logic first, then read idx and pass the value out through a callback supplied
 * by the caller. One subclass reads idx as a non-negative integer, the other as a font scheme
 * style.
 */
using System;
using System.Xml;
using CYMENEX.Export.Xl;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Office.OpenXml.Export;
using CYMENEX.SyvoRia.Export.OpenXml;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml {
    #region ChartStyleReferenceDestinationBase

    public abstract class ChartStyleReferenceDestinationBase : ElementDestination<SpreadsheetMLBaseImporter> {
        #region Fields
        static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
        /// <summary>
        /// Unlike the color style destination, which appends a new color per child, every color
        /// child here is given this same instance.
        /// </summary>
        readonly DrawingColor color;
        readonly ChartExColorStyleReference reference;
        #endregion

        #region Handlers
        static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
            ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
            result.Add("hslClr", OnHSLColor);
            result.Add("prstClr", OnPresetColor);
            result.Add("schemeClr", OnSchemeColor);
            result.Add("scrgbClr", OnPercentageRGBColor);
            result.Add("srgbClr", OnHexRGBColor);
            result.Add("sysClr", OnSystemColor);
            result.Add("styleClr", OnStyleColor);
            return result;

        }

        static ChartStyleReferenceDestinationBase GetThis(SpreadsheetMLBaseImporter importer) {
            return (ChartStyleReferenceDestinationBase)importer.PeekDestination();
        }
        #endregion

        protected ChartStyleReferenceDestinationBase(SpreadsheetMLBaseImporter importer, DrawingColor color, ChartExColorStyleReference reference) : base(importer) {
            this.color = color;
            this.reference = reference;
        }

        protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }

        #region Handlers
        static Destination OnHSLColor(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            return new HSLColorDestination(importer, GetThis(importer).color);
        }

        static Destination OnPresetColor(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            return new PresetColorDestination(importer, GetThis(importer).color);
        }

        static Destination OnSchemeColor(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            return new SchemeColorDestination(importer, GetThis(importer).color);
        }

        static Destination OnPercentageRGBColor(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            return new PercentageRGBColorDestination(importer, GetThis(importer).color); ;
        }

        static Destination OnHexRGBColor(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            return new HexRGBColorDestination(importer, GetThis(importer).color);
        }

        static Destination OnSystemColor(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            return new SystemColorDestination(importer, GetThis(importer).color);
        }

        static Destination OnStyleColor(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            return new ChartColorStyleReferenceDestination(importer, GetThis(importer).reference);
        }
        #endregion

        public override void ProcessElementOpen(XmlReader reader) {
            base.ProcessElementOpen(reader);
            string modsValue = Importer.ReadAttribute(reader, "mods");
            // The match is a plain substring test on the attribute text. A missing or empty mods
            // leaves IgnoreStyleTransforms at whatever value it already had, rather than resetting
            // it to false.
            if (!string.IsNullOrEmpty(modsValue))
                reference.IgnoreStyleTransforms = modsValue.Contains("ignoreCSTransforms");
        }
    }
    #endregion

    #region ChartStyleReferenceDestination
    public class ChartStyleReferenceDestination : ChartStyleReferenceDestinationBase {
        #region Fields
        /// <summary>
        /// The destination does not know where the index belongs, so the caller passes a setter
        /// that stores it on its own model object.
        /// </summary>
        readonly Action<int> setIndex;
        #endregion

        public ChartStyleReferenceDestination(SpreadsheetMLBaseImporter importer, DrawingColor color, ChartExColorStyleReference reference, Action<int> setIndex) 
            : base(importer, color, reference) {
            this.setIndex = setIndex;
        }

        public override void ProcessElementOpen(XmlReader reader) {
            // Running the base first means mods is applied to the reference before idx is
            // validated.
            base.ProcessElementOpen(reader);
            int idx = Importer.GetWpSTIntegerValue(reader, "idx");
            // A negative idx, such as -1, is rejected before the callback runs, so setIndex only
            // ever receives values of 0 or more.
            if (idx < 0)
                Importer.ThrowInvalidFile();
            setIndex(idx);
        }
    }
    #endregion

    #region ChartFontStyleReferenceDestination

    public class ChartFontStyleReferenceDestination : ChartStyleReferenceDestinationBase {
        #region Fields
        readonly Action<XlFontSchemeStyles> setFontStyle;
        #endregion

        public ChartFontStyleReferenceDestination(SpreadsheetMLBaseImporter importer, DrawingColor color, ChartExColorStyleReference reference, Action<XlFontSchemeStyles> setFontStyle)
            : base(importer, color, reference) {
            this.setFontStyle = setFontStyle;
        }

        public override void ProcessElementOpen(XmlReader reader) {
            base.ProcessElementOpen(reader);
            // idx is mapped through the exporter's font collection table, so only names in that
            // table are accepted. A missing or unknown name yields null, and the file is rejected
            // before setFontStyle is called.
            XlFontSchemeStyles? idx = Importer.GetWpEnumOnOffNullValue<XlFontSchemeStyles>(reader, "idx", OpenXmlExporterBase.FontCollectionIndexTable);
            if (!idx.HasValue)
                Importer.ThrowInvalidFile();
            setFontStyle(idx.Value);
        }
    }
    #endregion
}
