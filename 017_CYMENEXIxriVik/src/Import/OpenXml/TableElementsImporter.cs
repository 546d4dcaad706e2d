/*
 * Walks table markup while tables are disabled, without creating any table structure. A table
 * destination accepts only rows, a row accepts only cells, and a cell sends its paragraphs,
 * bookmarks, range permissions and alt chunks to the ordinary destinations, so cell content is
 * imported as regular content. A table nested in a cell loops back to the disabled table
 * destination, so nesting at any depth is flattened the same way. The file also holds a text
 * destination, which normalizes the whitespace of character data before appending it to the
 * importer. It also holds a web-settings destination, which descends only into the divs
 * collection.
 */
using System;
using CYMENEX.Office;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Import.OpenXml {
    #region TableDisabledDestination
    public class TableDisabledDestination : ElementDestination {
        /// <summary>
        /// Built once per type and shared by all instances. "tr" is its only entry, so table
        /// property and grid elements get no handler here.
        /// </summary>
        static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
        static ElementHandlerTable CreateElementHandlerTable() {
            ElementHandlerTable table = new ElementHandlerTable();
            table.Add("tr", new ElementHandler(OnRow));
            return table;
        }

        public TableDisabledDestination(WordProcessingMLBaseImporter importer)
            : base(importer) {}

        protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
        /// <summary>
        /// Each row gets a fresh disabled row destination; the reader is not consulted.
        /// </summary>
        static Destination OnRow(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new TableRowDisabledDestination(importer);
        }
    }
    #endregion

    #region TableRowDisabledDestination
    public class TableRowDisabledDestination : ElementDestination {
        /// <summary>
        /// Only cells ("tc") are mapped, so row property elements produce no row state.
        /// </summary>
        static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
        static ElementHandlerTable CreateElementHandlerTable() {
            ElementHandlerTable table = new ElementHandlerTable();
            table.Add("tc", new ElementHandler(OnCell));
            return table;
        }

        public TableRowDisabledDestination(WordProcessingMLBaseImporter importer)
            : base(importer) {}

        protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
        static Destination OnCell(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new TableCellDisabledDestination(importer);
        }
    }
    #endregion

    #region TableCellDisabledDestination
    public class TableCellDisabledDestination : ElementDestination {
        /// <summary>
        /// Cell children that carry content go to the same destinations used outside tables, while
        /// cell property elements have no entry.
        /// </summary>
        static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
        static ElementHandlerTable CreateElementHandlerTable() {
            ElementHandlerTable table = new ElementHandlerTable();
            table.Add("p", new ElementHandler(OnParagraph));
            table.Add("tbl", new ElementHandler(OnTable));
            table.Add("bookmarkStart", new ElementHandler(OnBookmarkStart));
            table.Add("bookmarkEnd", new ElementHandler(OnBookmarkEnd));
            table.Add("permStart", new ElementHandler(OnRangePermissionStart));
            table.Add("permEnd", new ElementHandler(OnRangePermissionEnd));
            table.Add("altChunk", new ElementHandler(OnAltChunk));
            return table;
        }
        public TableCellDisabledDestination(WordProcessingMLBaseImporter importer) : base(importer) {}

        protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }

        protected static Destination OnParagraph(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return importer.CreateParagraphDestination();
        }
        /// <summary>
        /// A nested table restarts the disabled chain, so its rows and cells are flattened in turn.
        /// </summary>
        protected static Destination OnTable(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new TableDisabledDestination(importer);
        }
        protected static Destination OnBookmarkStart(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return importer.CreateBookmarkStartElementDestination(reader);
        }
        protected static Destination OnBookmarkEnd(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return importer.CreateBookmarkEndElementDestination(reader);
        }
        protected static Destination OnRangePermissionStart(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new RangePermissionStartElementDestination(importer);
        }
        protected static Destination OnRangePermissionEnd(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new RangePermissionEndElementDestination(importer);
        }
        static Destination OnAltChunk(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new AltChunkDestination(importer, true);
        }
    }
    #endregion

    #region TextDestination
    /// <summary>
    /// Receives character data. Its handler table is empty, so no child element is mapped.
    /// </summary>
    public class TextDestination : ElementDestination {
        static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
        /// <summary>
        /// Characters stripped from both ends of text that is not space-preserved; a carriage
        /// return is removed only when it sits at an end.
        /// </summary>
        static readonly char[] trimChars = new char[] { ' ', '\r', '\n', '\t' };
        static ElementHandlerTable CreateElementHandlerTable() {
            return new ElementHandlerTable();
        }
        public TextDestination(WordProcessingMLBaseImporter importer)
            : base(importer) {}

        protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
        #region Overrides of ElementDestination

        /// <summary>
        /// Chooses the whitespace rule from xml:space. Without preserve, the text is trimmed and
        /// inner newlines and tabs become spaces. With preserve, only newlines become spaces, while
        /// tabs and outer spaces are kept. For example, "  a\tb\n" becomes "a b" normally and "
        /// a\tb " under preserve. The result then passes through StringHelper, and a string that is
        /// empty at either stage appends nothing. Returns true whatever the input.
        /// </summary>
        public override bool ProcessText(System.Xml.XmlReader reader) {
            string text = reader.Value;
            if (reader.XmlSpace != System.Xml.XmlSpace.Preserve)
                text = RemoveRedundantSpaces(text);
            else
                text = ReplaceLineBreakOnSpace(text);
            if (!String.IsNullOrEmpty(text)) {
                string val = StringHelper.ReplaceParagraphMarksWithLineBreaks(text);
                if (!string.IsNullOrEmpty(val))
                    Importer.AppendText(val);
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Virtual, so a derived destination can change this normalization. Trimming runs before
        /// replacement, so a tab at either end is dropped rather than turned into a space.
        /// </summary>
        protected internal virtual string RemoveRedundantSpaces(string text) {
            text = text.Trim(trimChars);
            text = text.Replace('\n', ' ').Replace('\t', ' ');
            return text;
        }

        internal string ReplaceLineBreakOnSpace(string text) {
            text = text.Replace('\n', ' ');
            return text;
        }
    }
    #endregion

    #region DocumentWebSettingsDestination
    /// <summary>
    /// Handles the web settings element by descending only into "divs"; each divs element gets a
    /// new DivsDestination.
    /// </summary>
    public class DocumentWebSettingsDestination : ElementDestination {
        static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
        static ElementHandlerTable CreateElementHandlerTable() {
            ElementHandlerTable table = new ElementHandlerTable();
            table.Add("divs", new ElementHandler(OnDivsCollection));
            return table;
        }
        static Destination OnDivsCollection(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new DivsDestination(importer);
        }
        public DocumentWebSettingsDestination(WordProcessingMLBaseImporter importer)
            : base(importer) { }

        protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
    }
    #endregion
}
