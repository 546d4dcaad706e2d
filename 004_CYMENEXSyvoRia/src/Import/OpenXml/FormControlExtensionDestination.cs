/*
 * Handles a form control's extension element. The static table sends a "compatExt" child to
 * FormControlCompatibilityExtensionDestination. That destination reads the child's spid attribute,
 * turns it into a number and passes the number to the FormControlCreator delegate. The delegate
 * given to the outer destination is handed on unchanged, so the caller that built the outer
 * destination receives the id.
 */
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using System.Xml;

namespace CYMENEX.SyvoRia.Import.OpenXml
{
    public class FormControlExtensionDestination : ElementDestination<SpreadsheetMLBaseImporter>
    {
        /// <summary>
        /// Built once and shared by every instance; per-instance data is reached through GetThis.
        /// </summary>
        static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable =
            CreateElementHandlerTable();

        readonly FormControlCreator formControlCreator;

        static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable()
        {
            ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
            handlerTable.Add("compatExt", OnCompatibilityExtension);
            return handlerTable;
        }

        public FormControlExtensionDestination(SpreadsheetMLBaseImporter importer, FormControlCreator formControlCreator)
            : base(importer)
        {
            Guard.ArgumentNotNull(formControlCreator, "formControlCreator");
            this.formControlCreator = formControlCreator;
        }

        /// <summary>
        /// Works only while this destination is the one on top of the importer's stack, which is
        /// the case when its element handlers run.
        /// </summary>
        static FormControlExtensionDestination GetThis(SpreadsheetMLBaseImporter importer)
        {
            return (FormControlExtensionDestination)importer.PeekDestination();
        }

        protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable
        {
            get { return handlerTable; }
        }

        static Destination OnCompatibilityExtension(SpreadsheetMLBaseImporter importer, XmlReader reader)
        {
            // Both constructors reject a null creator through Guard.ArgumentNotNull, so the
            // delegate call below needs no null check.
            return new FormControlCompatibilityExtensionDestination(importer, GetThis(importer).formControlCreator);
        }
    }

    public class FormControlCompatibilityExtensionDestination : LeafElementDestination<SpreadsheetMLBaseImporter>
    {
        readonly FormControlCreator formControlCreator;

        public FormControlCompatibilityExtensionDestination(SpreadsheetMLBaseImporter importer, FormControlCreator formControlCreator)
            : base(importer)
        {
            Guard.ArgumentNotNull(formControlCreator, "formControlCreator");
            this.formControlCreator = formControlCreator;
        }

        public override void ProcessElementOpen(XmlReader reader)
        {
            string spId = Importer.ReadAttribute(reader, "spid");
            // A missing or empty spid makes the whole file invalid, so the creator is never called
            // without an id.
            if (string.IsNullOrEmpty(spId))
                Importer.ThrowInvalidFile();
            // -1 is the second argument to GetIdFromVmlId; whatever number comes back is passed to
            // the creator as it is.
            int id = FormControlHelper.GetIdFromVmlId(spId, -1);

            formControlCreator(id);
        }
    }
}
