/*
 * Reads and writes the workbook's sheet list records. XlsbBeginBundleShCommand opens the block and
 * maps id 156 to XlsbBundleShCommand and id 144 to the end record. Each XlsbBundleShCommand
 * decodes and validates visibility, sheet id, relationship id and name, then resolves the sheet
 * type through the importer's document relations. Execute registers the sheet with the content
 * builder only when that relation was found and is a worksheet or chartsheet relation. The
 * four-argument constructor builds a command for export, and WriteCore emits the same fields in
 * read order.
 */
using System;
using System.IO;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
    public class XlsbBeginBundleShCommand : XlsbBeginCommand {
        public override IXlsbCommand GetInstance()
        {
            return this;
        }
        protected override XlsbCommandFactory CreateFactory()
        {
            XlsbCommandFactory factory = new XlsbCommandFactory();
            factory.AddCommandInfo(new XlsCommandInfo(156,
                typeof(XlsbBundleShCommand)));
            factory.AddCommandInfo(new XlsCommandInfo(144, 
                typeof(XlsbEndCommand)));
            return factory;
        }
    }

    public class XlsbBundleShCommand : XlsbCommandBase {
        int sheetId;
        XLNullableWideString relationship;
        XLWideString name;
        SheetVisibleState visibleState;
        SheetType type; 
        /// <summary>
        /// Set only by TypeFromRelation during ReadCore. It stays false on commands built for
        /// export, so Execute on them registers nothing.
        /// </summary>
        bool importable = false;
        
        public XlsbBundleShCommand(){}
        public XlsbBundleShCommand(Int32 id, SheetVisibleState visibility, string relationId, 
            string name) {
            this.sheetId = id;
            this.visibleState = visibility;
            this.relationship = new XLNullableWideString(relationId);
            this.name = new XLWideString(name);
        }

        public int SheetId
        {
            get { return sheetId; }
            set { sheetId = value; }
        }
        public string RelationId
        {
            // Null-conditional because relationship is null on a command made with the
            // parameterless constructor and never read.
            get { return relationship?.Value; }
            set { relationship = new XLNullableWideString(value); }
        }
        public string Name
        {
            get { return name.Value; }
            set { name = new XLWideString(value); }
        }
        public SheetVisibleState VisibleState
        {
            get { return visibleState; }
            set { visibleState = value; }
        }
        public SheetType Type
        {
            get { return type; }
        }

        public override IXlsbCommand GetInstance()
        {
            return this;
        }
        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
            uint visibilityUInt = reader.ReadUInt32();
            // Visibility outside 0..2 goes to ValueInRangeOrDefault with default 0. A stored value
            // above int.MaxValue is already negative after the cast.
            visibleState = (SheetVisibleState)ValueInRangeOrDefault((int)visibilityUInt, 0, 2, 0);
            sheetId = (int)reader.ReadUInt32();
            // Sheet ids must lie in 1..65535.
            CheckParameterBounds(sheetId, 1, 65535, "worksheet's ID");
            relationship = XLNullableWideString.FromStream(reader);
            // The relation id is checked for NUL characters. Its length limit of 0..255 characters
            // is applied only when it is not null.
            CheckIllegalCharacters(relationship.Value, "worksheet's relation", '\0'.ToString());
            if (relationship.Value != null)
                CheckParameterBounds(relationship.CharactersCount, 0,
                    255, "worksheet's relation",
                    "characters count");
            // Resolved before the name is read. This call also sets importable.
            type = TypeFromRelation(relationship.Value, contentBuilder);
            name = XLWideString.FromStream(reader);
            // Name rules: 1 to 31 characters; none of colon, backslash, asterisk, question mark,
            // slash, square brackets, NUL or U+0003; and no apostrophe as the first or last
            // character.
            CheckParameterBounds(name.Value.Length, 1, 31,
                "worksheet's name", "length");
            CheckIllegalCharacters(name.Value, "worksheet's name", ":\\*?/[]\0\u0003");
            CheckStringShouldOrNotStartChars(name.Value, "worksheet's name", "'", false);
            CheckStringShouldOrNotEndChars(name.Value, "worksheet's name", "'", false); 
        }
        public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
            // A sheet whose relation is missing or of another type is not registered, although its
            // record was still read and validated.
            if(importable)
                contentBuilder.RegisterSheetInfo(
                    VisibleState, SheetId, RelationId, Type, Name);
            return XlsbCommandReturnCode.None;
        }
        protected override void WriteCore(BinaryWriter writer) {
            writer.Write((uint)(int)visibleState);
            writer.Write((uint)sheetId);
            relationship.Write(writer);
            name.Write(writer);
        }
        protected override Int32 GetSize() {
            // Two four-byte integers followed by the encoded sizes of the two strings, matching
            // WriteCore.
            return 4 + 4 + relationship.Size + name.Size;
        }
        /// <summary>
        /// Looks up the relation id in the importer's document relations. A chartsheet or worksheet
        /// relation type marks the sheet importable and gives its type. A missing relation, or one
        /// of any other type, leaves importable false and yields External.
        /// </summary>
        SheetType TypeFromRelation(string relationId, XlsbContentBuilder contentBuilder) {
            OpenXmlRelation rel = contentBuilder.Importer.DocumentRelations.LookupRelationById(relationId);
            if (rel != null){
                importable = true;
                if (rel.Type == contentBuilder.Importer.RelsChartsheetNamespace)
                    return SheetType.ChartSheet;
                else if (rel.Type == contentBuilder.Importer.RelsWorksheetNamespace)
                    return SheetType.RegularWorksheet;
                // Reached when a relation was found but its type matches neither namespace. This
                // resets importable so the sheet is skipped.
                importable = false;
            }
            return SheetType.External;
        }
    }
}
