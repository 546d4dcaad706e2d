/*
 * Turns the XML elements of a WordprocessingML package into importer state. ElementDestination
 * looks up each child element's local name in a per-class handler table and returns the
 * destination that will take it, or null to skip it. Leaf destinations have an empty table,
 * bookmark destinations record start and end positions in the importer's shared bookmark map by
 * id, and the property destinations write element text into the document model's
 * DocumentProperties through setter delegates. Several handlers are static and cast
 * importer.PeekDestination() to their owning class, so they expect that destination to be on top
 * of the importer's stack when they run.
 */
using CYMENEX.Office;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using System;
using System.Collections.Generic;
using System.Xml;

namespace CYMENEX.IxriVik.Import.OpenXml {
    #region ElementDestination (abstract class)
    /// <summary>
    /// Base for destinations that route child elements by name. Subclasses supply only the table;
    /// the routing itself is shared.
    /// </summary>
    public abstract class ElementDestination : Destination {
        protected ElementDestination(WordProcessingMLBaseImporter importer)
            : base(importer){
        }
        /// <summary>
        /// Hides the base Importer with the WordprocessingML type. The cast holds because the only
        /// constructor takes a WordProcessingMLBaseImporter and passes it to the base.
        /// </summary>
        internal virtual new WordProcessingMLBaseImporter Importer { get { return (WordProcessingMLBaseImporter)base.Importer; } }
        protected internal DocumentModel DocumentModel { get { return Importer.DocumentModel; } }
        protected internal PieceTable PieceTable { get { return Importer.PieceTable; } }
        protected internal DocumentModelUnitConverter UnitConverter { get { return Importer.UnitConverter; } }
        /// <summary>
        /// Maps a child element's local name to a handler that builds the destination for that
        /// child. Namespace is not part of the key.
        /// </summary>
        protected internal abstract ElementHandlerTable ElementHandlerTable { get;}

        #region ProcessXXX methods
        /// <summary>
        /// The defaults ignore the element's attributes and text. Subclasses override only the
        /// steps they need.
        /// </summary>
        public override void ProcessElementOpen(XmlReader reader)  {
        }
        public override void ProcessElementClose(XmlReader reader) {
        }
        public override bool ProcessText(XmlReader reader) {
            return true;
        }
        #endregion

        /// <summary>
        /// AlternateContent is checked before the table, so every destination, even one whose table
        /// is empty, wraps it in an AlternateContentDestination that has this destination as its
        /// parent. Any other name missing from the table yields null, and the element is not given
        /// a destination.
        /// </summary>
        protected override Destination ProcessCurrentElement(XmlReader reader) {
            string localName = reader.LocalName;
            if (localName == "AlternateContent")
                return OnAlternateContent();
            ElementHandler handler;
            if (ElementHandlerTable.TryGetValue(localName, out handler))
                return handler(Importer, reader);
            else
                return null;
        }

        private Destination OnAlternateContent() {
            return new AlternateContentDestination(Importer, this);
        }

        /// <summary>
        /// The base answer is false for every namespace URI. Subclasses override it to accept the
        /// namespaces they handle.
        /// </summary>
        public virtual  bool IsChoiceNamespaceSupported(string requeriesNamespaceUri) {
            return false;
        }
    }
    #endregion

    #region LeafElementDestination (abstract class)
    public abstract class LeafElementDestination : ElementDestination {
        protected LeafElementDestination(WordProcessingMLBaseImporter importer)
            : base(importer) {
        }
        /// <summary>
        /// Every leaf shares the empty table, so only AlternateContent gets a destination beneath a
        /// leaf.
        /// </summary>
        protected internal override ElementHandlerTable ElementHandlerTable { get { return ElementHandlerTable.Empty; } }
    }
    #endregion

    #region EmptyDestination
    /// <summary>
    /// Accepts an element and does nothing with its attributes, text or named children.
    /// </summary>
    public class EmptyDestination : LeafElementDestination {
        public EmptyDestination(WordProcessingMLBaseImporter importer) : base(importer) {
        }
    }
    #endregion
    #region LastSectionDestination
    public class LastSectionDestination : SectionDestination {
        /// <summary>
        /// The cast throws InvalidCastException unless a LastSectionDestination is on top of the
        /// importer's destination stack.
        /// </summary>
        static LastSectionDestination GetThis(WordProcessingMLBaseImporter importer) {
            return (LastSectionDestination)importer.PeekDestination();
        }
        public LastSectionDestination(WordProcessingMLBaseImporter importer)
            : base(importer) {
        }
        /// <summary>
        /// Binds the change destination to the LastSectionDestination found on the stack rather
        /// than to this instance, and passes true as the flag argument.
        /// </summary>
        protected override SectionPropertiesChangeDestination CreateSectionPropertiesChangeDestination(WordProcessingMLBaseImporter importer) {
            return new SectionPropertiesChangeDestination(importer, GetThis(importer), true);
        }
    }
    #endregion
    #region BookmarkElementDestination (abstract class)
    public abstract class BookmarkElementDestination : LeafElementDestination {
        protected BookmarkElementDestination(WordProcessingMLBaseImporter importer)
            : base(importer) {
        }
        public override void ProcessElementOpen(XmlReader reader) {
            // The id is trimmed so " 7 " and "7" name the same bookmark. A missing, empty or
            // all-whitespace id ignores the element entirely.
            string id = reader.GetAttribute("id", Importer.WordProcessingNamespaceConst);
            if(id != null)
                id = id.Trim();
            if (String.IsNullOrEmpty(id))
                return;
            // Start and end elements with the same id resolve to one shared record, whichever of
            // them arrives first.
            ImportBookmarkInfo bookmark = GetImportBookmarkInfo(id);
            if (bookmark != null) {
                ReadAttribute(reader, bookmark);
                AssignBookmarkPosition(bookmark);
            }
        }
        protected virtual void ReadAttribute(XmlReader reader, ImportBookmarkInfo bookmark) {
            // The name is set only when the attribute is present. An end element without a name
            // therefore keeps the name taken from its start element.
            string name = reader.GetAttribute("name", Importer.WordProcessingNamespaceConst);
            if(name!=null)
                bookmark.Name = name.Trim();
        }
        /// <summary>
        /// Looks the id up in the importer's Bookmarks map and creates and registers a record on a
        /// miss, so the result is never null here.
        /// </summary>
        protected virtual ImportBookmarkInfo GetImportBookmarkInfo(string id) {
            ImportBookmarkInfo bookmark;
            if (!Importer.Bookmarks.TryGetValue(id, out bookmark)) {
                bookmark = new ImportBookmarkInfo();
                // Records created at this point have name validation switched off.
                bookmark.SkipNameValidation = true;
                Importer.Bookmarks.Add(id, bookmark);
            }
            return bookmark;
        }
        /// <summary>
        /// Stores the importer's current log position as one end of the bookmark.
        /// </summary>
        protected internal abstract void AssignBookmarkPosition(ImportBookmarkInfo bookmark);
    }
    #endregion

    #region BookmarkStartElementDestination
    public class BookmarkStartElementDestination : BookmarkElementDestination {
        public BookmarkStartElementDestination(WordProcessingMLBaseImporter importer) : base(importer) {
        }
        protected override void ReadAttribute(XmlReader reader, ImportBookmarkInfo bookmark) {
            base.ReadAttribute(reader, bookmark);
            // Only start elements read the column range. Int32.MinValue is passed as the default
            // for colFirst and colLast.
            bookmark.ColumnFirst = Importer.GetWpSTIntegerValue(reader, "colFirst", Int32.MinValue);
            bookmark.ColumnLast = Importer.GetWpSTIntegerValue(reader, "colLast", Int32.MinValue);
        }
        protected internal override void AssignBookmarkPosition(ImportBookmarkInfo bookmark) {
            // The current log position becomes the bookmark's start. The end element later sets
            // End in the same record.
            bookmark.Start = Importer.Position.LogPosition;
        }        
    }
    #endregion

    #region BookmarkEndElementDestination
    public class BookmarkEndElementDestination : BookmarkElementDestination {
        public BookmarkEndElementDestination(WordProcessingMLBaseImporter importer) : base(importer) {
        }
        protected internal override void AssignBookmarkPosition(ImportBookmarkInfo bookmark) {
            // Sets End in the record the start element may already have filled. For example, start
            // id 4 at position 10 and end id 4 at position 25 give Start 10 and End 25.
            bookmark.End = Importer.Position.LogPosition;
        }        
    }
    #endregion
    #region CommentExListInfo
    /// <summary>
    /// Holds three integers per paragraph id. Done is an int, not a bool.
    /// </summary>
    public class CommentExListInfo {
        int paraId;
        int paraIdParent;
        int done;
        public int ParaId { get {return paraId;} set {paraId = value; } }
        public int ParaIdParent { get { return paraIdParent; } set { paraIdParent = value; } }
        public int Done { get { return done; } set { done = value; } }
    }
    #endregion
    #region CommentExListInfoCollection
    public class CommentExListInfoCollection {
        /// <summary>
        /// Keyed by ParaId. Add goes through Dictionary.Add, so a second entry with the same ParaId
        /// throws ArgumentException.
        /// </summary>
        readonly Dictionary<int, CommentExListInfo> mapParaId = new Dictionary<int, CommentExListInfo>();
        public void Add(CommentExListInfo info) {
            mapParaId.Add(info.ParaId, info);
        }
        /// <summary>
        /// Returns null instead of throwing when the id is unknown.
        /// </summary>
        public CommentExListInfo FindByParaId(int paraId) {
            CommentExListInfo result;
            if (mapParaId.TryGetValue(paraId, out result))
                return result;
            else
                return null;
        }
    }
    #endregion
    /// <summary>
    /// Derives from the leaf class but replaces its empty table, so named children are dispatched
    /// after all.
    /// </summary>
    public class CorePropertiesDestination : LeafElementDestination {
        /// <summary>
        /// Built once per type and shared by every instance. The handlers are static and reach
        /// instance state only through the importer.
        /// </summary>
        static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();

        public CorePropertiesDestination(WordProcessingMLBaseImporter importer) : base(importer) {
        }

        #region CreateElementHandlerTable
        static ElementHandlerTable CreateElementHandlerTable() {
            ElementHandlerTable result = new ElementHandlerTable();
            result.Add("category", OnCategory);
            result.Add("contentStatus", OnContentStatus);
            result.Add("contentType", OnContentType);
            result.Add("created", OnCreated);
            result.Add("description", OnDescription);
            result.Add("creator", OnCreator);
            result.Add("identifier", OnIdentifier);
            result.Add("keywords", OnKeywords);
            result.Add("language", OnLanguage);
            result.Add("lastModifiedBy", OnLastModifiedBy);
            result.Add("lastPrinted", OnLastPrinted);
            result.Add("modified", OnModified);
            result.Add("revision", OnRevision);
            result.Add("subject", OnSubject);
            result.Add("title", OnTitle);
            result.Add("version", OnVersion);
            return result;
        }
        #endregion

        protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }

        /// <summary>
        /// Per-instance flag, so only the first revision element inside one core properties element
        /// is read.
        /// </summary>
        bool shouldProcessRevision = true;

        #region Setters
        protected static Destination OnCategory(WordProcessingMLBaseImporter importer, XmlReader reader) {
            // Like every string property below, Category is filled only while it is still null. A
            // second category element, or one met after the value was already set, gets no
            // destination and is skipped.
            return GetStringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Category = value, importer.DocumentModel.DocumentProperties.Category);
        }
        protected static Destination OnContentStatus(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return GetStringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.ContentStatus = value, importer.DocumentModel.DocumentProperties.ContentStatus);
        }
        protected static Destination OnContentType(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return GetStringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.ContentType = value, importer.DocumentModel.DocumentProperties.ContentType);
        }
        protected static Destination OnCreated(WordProcessingMLBaseImporter importer, XmlReader reader) {
            // Created and Modified use the date factory, which ignores the current value. A later
            // element overwrites an earlier one.
            return GetDateTimeDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Created = value, importer.DocumentModel.DocumentProperties.Created);
        }
        protected static Destination OnDescription(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return GetStringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Description = value, importer.DocumentModel.DocumentProperties.Description);
        }
        protected static Destination OnCreator(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return GetStringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Creator = value, importer.DocumentModel.DocumentProperties.Creator);
        }
        protected static Destination OnIdentifier(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return GetStringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Identifier = value, importer.DocumentModel.DocumentProperties.Identifier);
        }
        protected static Destination OnKeywords(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return GetStringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Keywords = value, importer.DocumentModel.DocumentProperties.Keywords);
        }
        protected static Destination OnLanguage(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return GetStringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Language = value, importer.DocumentModel.DocumentProperties.Language);
        }
        protected static Destination OnLastModifiedBy(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return GetStringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.LastModifiedBy = value, importer.DocumentModel.DocumentProperties.LastModifiedBy);
        }
        protected static Destination OnLastPrinted(WordProcessingMLBaseImporter importer, XmlReader reader) {
            // LastPrinted is accepted only while it still holds DateTime.MinValue. Unlike Created
            // and Modified, it parses without checking xsi:type.
            if(importer.DocumentModel.DocumentProperties.LastPrinted != DateTime.MinValue)
                return null;
            return new DateTimeDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.LastPrinted = value);
        }
        protected static Destination OnModified(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return GetDateTimeDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Modified = value, importer.DocumentModel.DocumentProperties.Modified);
        }
        protected static Destination OnRevision(WordProcessingMLBaseImporter importer, XmlReader reader) {
            // Reads the flag from the destination on top of the stack, which must be the
            // CorePropertiesDestination that owns this table, or the cast throws.
            CorePropertiesDestination destination = (CorePropertiesDestination)importer.PeekDestination();
            if(!destination.shouldProcessRevision)
                return null;
            // Cleared before the child destination is returned, so a later revision element
            // returns null at the check above.
            destination.shouldProcessRevision = false;
            return new RevisionDocumentPropertyDestination(importer);
        }
        protected static Destination OnSubject(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return GetStringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Subject = value, importer.DocumentModel.DocumentProperties.Subject);
        }
        protected static Destination OnTitle(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return GetStringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Title = value, importer.DocumentModel.DocumentProperties.Title);
        }
        protected static Destination OnVersion(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return GetStringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Version = value, importer.DocumentModel.DocumentProperties.Version);
        }


        #endregion
        #region Destinations factory
        /// <summary>
        /// A non-null current value means the property is already set, so null is returned and the
        /// element is skipped. This keeps the first value read.
        /// </summary>
        protected static Destination GetStringDocumentPropertyDestination(WordProcessingMLBaseImporter importer, Action<string> setFieldValue, string value) {
            if(value != null)
                return null;
            return new StringDocumentPropertyDestination(importer, setFieldValue);
        }
        /// <summary>
        /// The value argument is not consulted, so a destination is always created.
        /// </summary>
        protected static Destination GetDateTimeDocumentPropertyDestination(WordProcessingMLBaseImporter importer, Action<DateTime> setFieldValue, DateTime value) {
            return new DateTimeCorePropertyDestination(importer, setFieldValue);
        }
        #endregion
    }
    /// <summary>
    /// Handler keys are case-sensitive, capitalised element names, unlike the core property names.
    /// </summary>
    public class ApplicationPropertiesDestination : LeafElementDestination {
        static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();

        public ApplicationPropertiesDestination(WordProcessingMLBaseImporter importer) : base(importer) {
        }

        #region CreateElementHandlerTable
        static ElementHandlerTable CreateElementHandlerTable() {
            ElementHandlerTable result = new ElementHandlerTable();
            result.Add("Application", OnApplication);
            result.Add("AppVersion", OnAppVersion);
            result.Add("Company", OnCompany);
            result.Add("Manager", OnManager);
            result.Add("Template", OnTemplate);
            return result;
        }
        #endregion

        protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }

        #region Destinations factory
        /// <summary>
        /// Same first-value-wins rule as the core property factory. A non-null property returns
        /// null.
        /// </summary>
        protected static Destination GetStringDocumentPropertyDestination(WordProcessingMLBaseImporter importer, Action<string> setFieldValue, string value) {
            if(value != null)
                return null;
            return new StringDocumentPropertyDestination(importer, setFieldValue);
        }
        #endregion

        #region Setters
        protected static Destination OnApplication(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return GetStringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Application = value, importer.DocumentModel.DocumentProperties.Application);
        }
        protected static Destination OnAppVersion(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return GetStringDocumentPropertyDestination(importer, value => {
                // Stores the normalised form of the parsed version. If parsing fails, null is
                // stored, so the property stays open and a later AppVersion element would still be
                // accepted.
                DocumentPropertiesAppVersion version = DocumentPropertiesAppVersion.TryParse(value, true);
                string appVersion = version != null ? version.ToString() : null;
                importer.DocumentModel.DocumentProperties.AppVersion = appVersion;
            }, importer.DocumentModel.DocumentProperties.AppVersion);
        }
        protected static Destination OnCompany(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return GetStringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Company = value, importer.DocumentModel.DocumentProperties.Company);
        }
        protected static Destination OnManager(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return GetStringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Manager = value, importer.DocumentModel.DocumentProperties.Manager);
        }
        protected static Destination OnTemplate(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return GetStringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Template = value, importer.DocumentModel.DocumentProperties.Template);
        }
        #endregion
    }

    #region DocumentPropertyDestination<T> (abstract class)
    /// <summary>
    /// Holds the setter delegate that a concrete subclass calls with the parsed value. The delegate
    /// decides which property is written.
    /// </summary>
    public abstract class DocumentPropertyDestination<T> : LeafElementDestination {
        readonly Action<T> setFieldValue;

        #region CreateElementHandlerTable
        static ElementHandlerTable CreateElementHandlerTable() {
            return new ElementHandlerTable();
        }
        #endregion
        public DocumentPropertyDestination(WordProcessingMLBaseImporter importer, Action<T> setFieldValue)
            : base(importer) {
            this.setFieldValue = setFieldValue;
        }
        protected Action<T> SetFieldValue { get { return setFieldValue; } }
   }
    #endregion
    public class StringDocumentPropertyDestination : DocumentPropertyDestination<string> {
        #region CreateElementHandlerTable
        static ElementHandlerTable CreateElementHandlerTable() {
            return new ElementHandlerTable();
        }
        #endregion
        public StringDocumentPropertyDestination(WordProcessingMLBaseImporter importer, Action<string> setFieldValue) : base(importer, setFieldValue) {
        }
        /// <summary>
        /// Passes the text node's value to the setter untrimmed. Each call overwrites whatever the
        /// previous call wrote.
        /// </summary>
        public override bool ProcessText(XmlReader reader) {
            SetFieldValue(reader.Value);
            return true;
        }
    }
    public class DateTimeCorePropertyDestination : DocumentPropertyDestination<DateTime> {
        /// <summary>
        /// The expected xsi:type value is compared as a literal string, prefix included.
        /// </summary>
        private const string formatDctermsW3CDTF = "dcterms:W3CDTF";
        private const string xsiType = "xsi:type";
        string format;
        #region CreateElementHandlerTable
        static ElementHandlerTable CreateElementHandlerTable() {
            return new ElementHandlerTable();
        }
        #endregion
        public DateTimeCorePropertyDestination(WordProcessingMLBaseImporter importer, Action<DateTime> setFieldValue) : base(importer, setFieldValue) {
        }
        public override void ProcessElementOpen(XmlReader reader) {
            base.ProcessElementOpen(reader);
            // Reads the attribute by qualified name, so only the prefix xsi matches. When the
            // attribute is absent, format is null and any text is later reported as invalid.
            format = reader.GetAttribute(xsiType);
        }
        public override bool ProcessText(XmlReader reader) {
            DateTime dateTime;
            // Text is accepted only when xsi:type is exactly dcterms:W3CDTF and the
            // invariant-culture parse succeeds. A date at or before MinDocumentPropertiesDate is
            // stored as that minimum. Any other text, or a missing or different type, raises an
            // invalid-format report through the document model instead of setting the property.
            if (formatDctermsW3CDTF == format && DateTime.TryParse(reader.Value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dateTime))
                if (dateTime > DocumentProperties.MinDocumentPropertiesDate)
                    SetFieldValue(dateTime);
                else
                    SetFieldValue(DocumentProperties.MinDocumentPropertiesDate);

            else
                DocumentModel.RaiseInvalidFormatException(new FormatException());
            return true;
        }
    }
    public class DateTimeDocumentPropertyDestination : DocumentPropertyDestination<DateTime> {
        #region CreateElementHandlerTable
        static ElementHandlerTable CreateElementHandlerTable() {
            return new ElementHandlerTable();
        }
        #endregion
        public DateTimeDocumentPropertyDestination(WordProcessingMLBaseImporter importer, Action<DateTime> setFieldValue) : base(importer, setFieldValue) {
        }
        public override bool ProcessText(XmlReader reader) {
            DateTime dateTime;
            // Same parsing and clamping as the W3CDTF variant, without the xsi:type requirement.
            // Text that cannot be parsed is reported through RaiseInvalidFormatException.
            if (DateTime.TryParse(reader.Value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dateTime))
                if (dateTime > DocumentProperties.MinDocumentPropertiesDate)
                    SetFieldValue(dateTime);
                else
                    SetFieldValue(DocumentProperties.MinDocumentPropertiesDate);
            
            else
                DocumentModel.RaiseInvalidFormatException(new FormatException());
            return true;
        }
    }
    public class RevisionDocumentPropertyDestination : LeafElementDestination {
        #region CreateElementHandlerTable
        static ElementHandlerTable CreateElementHandlerTable() {
            return new ElementHandlerTable();
        }
        #endregion
        public RevisionDocumentPropertyDestination(WordProcessingMLBaseImporter importer) : base(importer) {
        }
        public override bool ProcessText(XmlReader reader) {
            try {
                // Parsed as unsigned and then cast to int, so "12" stores 12. Text such as "-1" or
                // "abc" throws, and the exception is passed to the document model as an
                // invalid-format report instead of stopping the import.
                Importer.DocumentModel.DocumentProperties.Revision = (int)Convert.ToUInt32(reader.Value);
            }
            catch (Exception e) {
                DocumentModel.RaiseInvalidFormatException(e);
            }
            return true;
        }
    }
}
