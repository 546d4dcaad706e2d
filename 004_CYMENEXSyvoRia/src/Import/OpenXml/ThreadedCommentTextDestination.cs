/*
 * Sets the text of the comment or reply created by ThreadedCommentDestination from the text
 * element's content. The raw value is decoded by EscapedStringHelper.DecodeString before it is
 * stored.
 */
using System.Xml;
using Collections = System.Collections;
using CYMENEX.Office.OpenXml;
using SpreadsheetCommandId = CYMENEX.SyvoRia.Commands.SpreadsheetCommandId;
using OpenXmlReader = System.Xml.XmlDictionaryReader;
using CYMENEX.Office;
using CYMENEX.Office.Import.UI;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Import.Services;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.UI;
using CYMENEX.SyvoRia.Internal.OpenXmlSerializing;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Utils;


namespace CYMENEX.SyvoRia.Import.OpenXml
{
    public class ThreadedCommentTextDestination : LeafElementDestination<SpreadsheetMLBaseImporter>
    {
        readonly IThreadedComment threadedComment;

        public ThreadedCommentTextDestination(SpreadsheetMLBaseImporter importer, IThreadedComment threadedComment)
            : base(importer)
        {
            this.threadedComment = threadedComment;
        }
        public override bool ProcessText(XmlReader reader)
        {
            // This is an assignment, not an append. Each call replaces the text already on the
            // comment or reply.
            threadedComment.Text = EscapedStringHelper.DecodeString(reader.Value);
            return true;
        }
    }
}
