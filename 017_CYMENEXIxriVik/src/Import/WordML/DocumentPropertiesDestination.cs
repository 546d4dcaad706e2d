/*
 * Fills in the built-in document properties (title, author, dates, revision and so on) from WordML
 * property elements. One static table, shared by all instances, maps each child element name to a
 * handler. Each handler returns a child destination and gives it a lambda that writes the parsed
 * value into one DocumentProperties member. String, date-time and revision values each use their
 * own destination type, so the parsing rules live in those classes and not here.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Import.OpenXml;
namespace CYMENEX.IxriVik.Import.WordML {
    #region DocumentPropertiesDestination
    public class DocumentPropertiesDestination : ElementDestination {
        #region Fields
        /// <summary>
        /// The table is built once, when the type is initialised, and every instance returns it
        /// through ElementHandlerTable.
        /// </summary>
        static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
        #endregion
        static ElementHandlerTable CreateElementHandlerTable() {
            ElementHandlerTable result = new ElementHandlerTable();
            result.Add("Title", OnTitle);
            result.Add("Subject", OnSubject);
            // The WordML element names do not always match the model's names. Author maps to
            // Creator, LastAuthor maps to LastModifiedBy, and LastSaved maps to Modified.
            result.Add("Author", OnAuthor);
            result.Add("Keywords", OnKeywords);
            result.Add("Description", OnDescription);
            result.Add("LastAuthor", OnLastAuthor);
            // Revision is the only element with no setter lambda here.
            // RevisionDocumentPropertyDestination takes just the importer, so it handles the value
            // and where it goes.
            result.Add("Revision", OnRevision);
            // LastPrinted, Created and LastSaved are parsed as date-times, while every other
            // mapped element except Revision is kept as a string.
            result.Add("LastPrinted", OnLastPrinted);
            result.Add("Created", OnCreated);
            result.Add("LastSaved", OnLastSaved);
            result.Add("Category", OnCategory);
            return result;
        }
        public DocumentPropertiesDestination(WordProcessingMLBaseImporter importer)
            : base(importer) {
        }
        /// <summary>
        /// The base class looks up child elements by name here. An element that is not in the table
        /// has no handler, so none of the properties above is set from it.
        /// </summary>
        protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
        static Destination OnKeywords(WordProcessingMLBaseImporter importer, XmlReader reader) {
            // The lambda captures the importer, so each destination writes into that importer's
            // DocumentModel once its text has been parsed.
            return new StringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Keywords = value);
        }
        static Destination OnCategory(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return new StringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Category = value);
        }
        static Destination OnLastSaved(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return new DateTimeDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Modified = value);
        }
        static Destination OnCreated(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return new DateTimeDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Created = value);
        }
        static Destination OnLastPrinted(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return new DateTimeDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.LastPrinted = value);
        }
        static Destination OnRevision(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return new RevisionDocumentPropertyDestination(importer);
        }
        static Destination OnLastAuthor(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return new StringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.LastModifiedBy = value);
        }
        static Destination OnDescription(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return new StringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Description = value);
        }
        static Destination OnAuthor(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return new StringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Creator = value);
        }
        static Destination OnSubject(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return new StringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Subject = value);
        }
        static Destination OnTitle(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return new StringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Title = value);
        }
    }
    #endregion
}
