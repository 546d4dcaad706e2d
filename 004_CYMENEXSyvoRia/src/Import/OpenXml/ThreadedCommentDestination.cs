/*
 * Builds threaded comments on the importer's current worksheet from threaded comment elements. An
 * element without a parentId creates a top-level comment with its cell position, created time and
 * resolved flag, and registers it in the shared parentCommentTable under its id. An element with a
 * parentId is looked up in that table and added as a reply, so a parent must be read before its
 * replies. In both cases threadedComment is left pointing at the new comment or reply. The text
 * child is then routed to ThreadedCommentTextDestination, which sets that item's text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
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
using System.Globalization;
using ModelShape = CYMENEX.SyvoRia.Model.Shape;
using ModelColor = CYMENEX.SyvoRia.Model.Color;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.Office.Utils;
using System.Linq;

namespace CYMENEX.SyvoRia.Import.OpenXml
{
    public class ThreadedCommentDestination : ElementDestination<SpreadsheetMLBaseImporter>
    {
        static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable;
        /// <summary>
        /// Set in ProcessElementOpen and read by OnThreadedCommentText. The text child must
        /// therefore come after the element has opened.
        /// </summary>
        IThreadedComment threadedComment;
        /// <summary>
        /// Supplied by the caller and shared across elements. It maps each top-level comment's id
        /// to its comment so that later replies can find it.
        /// </summary>
        readonly Dictionary<Guid, ThreadedComment> parentCommentTable;

        static ThreadedCommentDestination()
        {
            ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
            table.Add("text", OnThreadedCommentText);
            handlerTable = table;
        }
        public ThreadedCommentDestination(RelationBasedImporter importer, Dictionary<Guid, ThreadedComment> parentCommentTable)
            : base(importer)
        {
            this.parentCommentTable = parentCommentTable;
        }
        /// <summary>
        /// Hides the base Importer with a cast. The constructor only accepts a
        /// RelationBasedImporter, so the cast matches what was passed in.
        /// </summary>
        internal RelationBasedImporter Importer { get { return (RelationBasedImporter)base.Importer; } }

        protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }

        public override void ProcessElementOpen(XmlReader reader)
        {
            base.ProcessElementOpen(reader);
            string idValue = Importer.ReadAttribute(reader, "id");
            // A missing or empty id stops the import through ThrowInvalidFile. A malformed one
            // makes the Guid constructor throw FormatException.
            if (string.IsNullOrEmpty(idValue))
                Importer.ThrowInvalidFile("ThreadedComment does't have Id");
            Guid id = new Guid(idValue);

            string personIdValue = Importer.ReadAttribute(reader, "personId");
            if (string.IsNullOrEmpty(personIdValue))
                Importer.ThrowInvalidFile("ThreadedComment does't have person");
            Guid personId = new Guid(personIdValue);
            string parentIdValue = Importer.ReadAttribute(reader, "parentId");

            // Only a null parentId marks a top-level comment. Any present value is parsed as the
            // parent's Guid.
            if (parentIdValue == null)
            {
                CellPosition position = ReadPosition(reader);
                DateTime dateTimeCreated = ReadDTCreated(reader);
                // false is passed as the fallback for the done attribute.
                bool resolved = Importer.GetWpSTOnOffValue(reader, "done", false);
                Worksheet worksheet = Importer.CurrentWorksheet;
                ThreadedComment comment = new ThreadedComment(worksheet, position, dateTimeCreated, personId, id);
                comment.Resolved = resolved;
                worksheet.ThreadedComments.AddInternal(comment);
                threadedComment = comment;
                // Dictionary.Add throws ArgumentException if two top-level comments share an id.
                parentCommentTable.Add(id, comment);
                // The position is also recorded on the importer, alongside the worksheet's comment
                // list.
                Importer.ThreadedCommentPositions.Add(position);
            }
            else
            {
                var parentGuid = new Guid(parentIdValue);
                ThreadedComment parent;
                // The code after this check uses parent directly, so it depends on
                // ThrowInvalidFile not returning. A reply whose parent has not been read yet fails
                // here.
                if (!parentCommentTable.TryGetValue(parentGuid, out parent))
                    Importer.ThrowInvalidFile("Replied ThreadedComment does't have parent");
                DateTime dateTimeCreated = ReadDTCreated(reader);
                parent.AddReply(dateTimeCreated, personId);
                // After AddReply, the last entry of Replies is taken as the reply whose text
                // follows.
                threadedComment = parent.Replies.Last();
            }
        }
        CellPosition ReadPosition(XmlReader reader)
        {
            // Parses the ref attribute. A position that is not IsValid stops the import.
            CellPosition position = Importer.ReadCellPosition(reader, "ref");
            if(!position.IsValid)
                Importer.ThrowInvalidFile("ThreadedComment position is invalid");
            return position;
        }
        DateTime ReadDTCreated(XmlReader reader)
        {
            string dTValue = Importer.ReadAttribute(reader, "dT");
            if(!string.IsNullOrEmpty(dTValue))
            {
                DateTime result;
                // Parsed with the document model's culture and DateTimeStyles.None. A missing,
                // empty or unparseable dT gives DateTime.MinValue rather than an error.
                if(DateTime.TryParse(dTValue, Importer.DocumentModel.Culture, DateTimeStyles.None, out result))
                    return result;
            }
            return DateTime.MinValue;
        }

        static ThreadedCommentDestination GetThis(SpreadsheetMLBaseImporter importer)
        {
            return (ThreadedCommentDestination)importer.PeekDestination();
        }
        static Destination OnThreadedCommentText(SpreadsheetMLBaseImporter importer, XmlReader reader)
        {
            return new ThreadedCommentTextDestination(importer, GetThis(importer).threadedComment);
        }
    }
}
