/*
 * Reads a paragraph's borders element by sending each of five child element names (top, left,
 * bottom, right and between) to a border destination for that side. Creating this destination
 * first sets all five borders on the paragraph properties to fresh BorderInfo objects. A side
 * missing from the element is therefore left as an empty BorderInfo rather than keeping an earlier
 * value. Each static handler finds this instance through the importer's PeekDestination and passes
 * the same paragraph properties object to the child destination it creates. The child's border is
 * then written into this paragraph.
 */
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.OpenXml
{
    #region ParagraphBordersDestination
    public class ParagraphBordersDestination : ParagraphFormattingLeafElementDestination
    {
        #region Static
        /// <summary>
        /// Maps each child element's local name to a handler that returns a new destination for
        /// that child.
        /// </summary>
        static ElementHandlerTable CreateElementHandlerTable()
        {
            ElementHandlerTable table = new ElementHandlerTable();
            table.Add("top", OnTopBorder);
            table.Add("left", OnLeftBorder);
            table.Add("bottom", OnBottomBorder);
            table.Add("right", OnRightBorder);
            table.Add("between", OnBetweenBorder);
            return table;
        }
        /// <summary>
        /// Built once and shared by every instance; the handlers are static and get their
        /// per-paragraph state from the importer instead of from fields.
        /// </summary>
        static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
        #endregion

        public ParagraphBordersDestination(WordProcessingMLBaseImporter importer, IParagraphProperties paragraphProperties)
            : base(importer, paragraphProperties)
        {
            // These resets happen in the constructor, before any child element is handled, so a
            // child destination's AssignBorder can only replace them afterwards.
            paragraphProperties.TopBorder = new BorderInfo();
            paragraphProperties.LeftBorder = new BorderInfo();
            paragraphProperties.BottomBorder = new BorderInfo();
            paragraphProperties.RightBorder = new BorderInfo();
            paragraphProperties.BetweenBorder = new BorderInfo();
        }

        #region Properties
        protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
        #endregion

        static ParagraphBordersDestination GetThis(WordProcessingMLBaseImporter importer)
        {
            // The cast requires the importer's current destination to be a
            // ParagraphBordersDestination; any other type throws InvalidCastException.
            return (ParagraphBordersDestination)importer.PeekDestination();
        }
        static IParagraphProperties GetParagraphProperties(WordProcessingMLBaseImporter importer)
        {
            return GetThis(importer).ParagraphProperties;
        }
        static Destination OnTopBorder(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader)
        {
            // All five handlers follow this pattern and differ only in the destination type they
            // create.
            return new ParagraphTopBorderDestination(importer, GetParagraphProperties(importer));
        }
        static Destination OnLeftBorder(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader)
        {
            return new ParagraphLeftBorderDestination(importer, GetParagraphProperties(importer));
        }
        static Destination OnBottomBorder(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader)
        {
            return new ParagraphBottomBorderDestination(importer, GetParagraphProperties(importer));
        }
        static Destination OnRightBorder(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader)
        {
            return new ParagraphRightBorderDestination(importer, GetParagraphProperties(importer));
        }
        static Destination OnBetweenBorder(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader)
        {
            return new ParagraphBetweenBorderDestination(importer, GetParagraphProperties(importer));
        }
    }
    #endregion
}
