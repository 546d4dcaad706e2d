/*
 * Reads a chart color style element into a ChartExColorStyle supplied by the caller. Each color
 * child element (HSL, preset, scheme, percentage RGB, hex RGB, system) appends a new DrawingColor
 * to the style's Colors list and hands it to a matching color destination to fill in. Each
 * variation child appends a new transform collection to Variations. Opening the element sets Id
 * and IterationMethod from its attributes. Closing it checks that at least one color was read.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.SyvoRia.Export.OpenXml;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml {
    public class ChartColorStyleDestination : ElementDestination<SpreadsheetMLBaseImporter> {
        #region Fields
        /// <summary>
        /// Built once for the type and shared by every instance, so the handlers are static and
        /// reach their instance through GetThis.
        /// </summary>
        static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
        readonly ChartExColorStyle colorStyle;
        #endregion

        #region Handlers
        static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
            ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
            result.Add("hslClr", OnHSLColors);
            result.Add("prstClr", OnPresetColors);
            result.Add("schemeClr", OnSchemeColors);
            result.Add("scrgbClr", OnPercentageRGBColors);
            result.Add("srgbClr", OnHexRGBColors);
            result.Add("sysClr", OnSystemColors);
            result.Add("variation", OnVariation);
            return result;

        }

        /// <summary>
        /// While a child element is being dispatched, this destination is the one on top of the
        /// importer's stack, so the cast recovers the instance whose colorStyle should receive the
        /// child.
        /// </summary>
        static ChartColorStyleDestination GetThis(SpreadsheetMLBaseImporter importer) {
            return (ChartColorStyleDestination)importer.PeekDestination();
        }
        #endregion

        public ChartColorStyleDestination(SpreadsheetMLBaseImporter importer, ChartExColorStyle colorStyle) 
            : base(importer) {
            this.colorStyle = colorStyle;
        }

        protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }

        #region Handlers
        static Destination OnHSLColors(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            return new HSLColorDestination(importer, AddColor(importer));
        }

        static Destination OnPresetColors(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            return new PresetColorDestination(importer, AddColor(importer));
        }

        static Destination OnSchemeColors(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            return new SchemeColorDestination(importer, AddColor(importer));
        }

        static Destination OnPercentageRGBColors(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            return new PercentageRGBColorDestination(importer, AddColor(importer));
        }

        static Destination OnHexRGBColors(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            return new HexRGBColorDestination(importer, AddColor(importer));
        }

        static Destination OnSystemColors(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            return new SystemColorDestination(importer, AddColor(importer));
        }

        static Destination OnVariation(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            return new ChartColorsStyleVariationDestination(importer, AddTransformCollection(importer));
        }

        /// <summary>
        /// The color is added to the list before its child destination fills it in, so Colors keeps
        /// the order of the elements in the file.
        /// </summary>
        static DrawingColor AddColor(SpreadsheetMLBaseImporter importer) {
            DrawingColor result = new DrawingColor(importer.DocumentModel);
            GetThis(importer).colorStyle.Colors.Add(result);
            return result;
        }

        static ColorTransformCollection AddTransformCollection(SpreadsheetMLBaseImporter importer) {
            ColorTransformCollection result = new ColorTransformCollection(importer.DocumentModel);
            GetThis(importer).colorStyle.Variations.Add(result);
            return result;
        }
        #endregion

        public override void ProcessElementOpen(XmlReader reader) {
            base.ProcessElementOpen(reader);
            // A missing id falls back to 0. A negative value, such as -1, is rejected as an
            // invalid file.
            int id = Importer.GetWpSTIntegerValue(reader, "id", 0);
            if (id < 0)
                Importer.ThrowInvalidFile();
            colorStyle.Id = id;
            // meth is mapped through the same table the exporter uses, so the text written on
            // export reads back to the same enum value. A missing or unmapped value comes back
            // null and is rejected.
            ChartColorIterationMethod? method = Importer.GetWpEnumOnOffNullValue<ChartColorIterationMethod>(reader, "meth", RelationBasedExporter.IterationMethodTable.Value);
            if (method == null)
                Importer.ThrowInvalidFile();
            colorStyle.IterationMethod = method.Value;
        }

        public override void ProcessElementClose(XmlReader reader) {
            base.ProcessElementClose(reader);
            // The count is checked on close rather than on open because colors are only added by
            // the child handlers while the element's content is read.
            if (colorStyle.Colors.Count == 0)
                Importer.ThrowInvalidFile();
        }
    }

}
