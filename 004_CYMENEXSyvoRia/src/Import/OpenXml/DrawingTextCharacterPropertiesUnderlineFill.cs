/*
 * Parses fill child elements through the shared fill handlers and, when the element closes, stores
 * the resulting fill as the underline fill of the supplied character properties.
 */
using CYMENEX.Office;
using CYMENEX.Office.Import.OpenXml;
using System.Xml;

namespace CYMENEX.SyvoRia.Import.OpenXml
{
    public class DrawingTextCharacterPropertiesUnderlineFill : DrawingFillDestinationBase
    {
        /// <summary>
        /// Built once and shared by every instance, since it holds only the generic fill handlers.
        /// </summary>
        readonly static ElementHandlerTable<DestinationAndXmlBasedImporter> handlerTable = CreateElementHandlerTable();

        private readonly Office.Drawing.DrawingTextCharacterProperties properties;

        static ElementHandlerTable<DestinationAndXmlBasedImporter> CreateElementHandlerTable()
        {
            var result = new ElementHandlerTable<DestinationAndXmlBasedImporter>();

            AddFillHandlers(result);

            return result;
        }

        public DrawingTextCharacterPropertiesUnderlineFill(DestinationAndXmlBasedImporter importer, Office.Drawing.DrawingTextCharacterProperties properties)
            : base(importer)
        {
            this.properties = properties;
        }

        protected override ElementHandlerTable<DestinationAndXmlBasedImporter> ElementHandlerTable => handlerTable;

        public override void ProcessElementClose(XmlReader reader)
        {
            // If no fill was read, the existing UnderlineFill stays untouched; a fill that is not
            // an IUnderlineFill becomes null through the as-cast.
            if (Fill is not null) this.properties.UnderlineFill = Fill as Office.Drawing.IUnderlineFill;
        }
    }
}
