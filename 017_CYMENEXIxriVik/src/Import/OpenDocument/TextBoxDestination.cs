/*
 * Handles a text box element during OpenDocument import. Child elements named p, table and list
 * are routed through one static handler table that every instance shares. Opening the element
 * starts a text box shape and hands that shape, plus its minimum width and height, to the owning
 * FrameDestination.
 */
#region Using Directives

using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.DrawingML;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Export.OpenDocument;
using CYMENEX.IxriVik.Model;

#endregion

namespace CYMENEX.IxriVik.Import.OpenDocument {
    public class TextBoxDestination : TextBoxBaseDestination {
        private readonly FrameDestination frameDestination;

        private static ElementHandlerTable CreateElementHandlerTable() {
            ElementHandlerTable handlerTable = new ElementHandlerTable();
            handlerTable.Add("p", OnParagraph);
            handlerTable.Add("table", OnTableDestination);
            handlerTable.Add("list", OnList);
            return handlerTable;
        }

        public TextBoxDestination(OpenDocumentTextImporter importer, FrameDestination frameDestination)
            : base(importer) {
            this.frameDestination = frameDestination;
        }

        protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }

        static Destination OnParagraph(OpenDocumentTextImporter importer, XmlReader reader) {
            return new ParagraphDestination(importer);
        }

        public static Destination OnList(OpenDocumentTextImporter importer, XmlReader reader) {
            return new ListDestination(importer);
        }

        static Destination OnTableDestination(OpenDocumentTextImporter importer, XmlReader reader) {
            DocumentCapabilitiesOptions options = importer.DocumentModel.DocumentCapabilities;
            // A table is imported only when the document allows both tables and paragraphs.
            // Otherwise its content goes to TableDisabledDestination.
            if (options.TablesAllowed && options.ParagraphsAllowed)
                return new TableDestination(importer);
            else
                return new TableDisabledDestination(importer);
        }

        public override void ProcessElementOpen(XmlReader reader) {
            // min-height is read once because it serves two purposes: it decides the auto-fit mode
            // and it becomes the content minimum height.
            ValueInfo minHeight = ImportHelper.GetFoAttributeInfo(reader, "min-height");
            ModelShape shape = StartTextBox();
            shape.DrawingShapeProperties.TextBox = true;
            // Any min-height value, including zero, makes the frame fit the shape to its text.
            // When the attribute is absent, AutoFit is left unchanged.
            if (!minHeight.IsEmpty)
                frameDestination.AutoFit = DrawingTextAutoFit.Shape;
            frameDestination.ContentMinWidth = ImportHelper.GetFoAttributeInfo(reader, "min-width");
            frameDestination.ContentMinHeight = minHeight;
            frameDestination.RootDrawingObject = shape;
        }

        /// <summary>
        /// Built once by the type's static initializer before any member is used, and returned by
        /// ElementHandlerTable for every instance.
        /// </summary>
        static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
    }
}
