/*
 * Reads, writes and applies one custom in-place cell editor record. ReadCore parses a
 * future-record header, an editor type code, a flag word and length-prefixed strings into the
 * properties. ApplySheetContent turns those properties into an editor registered on the current
 * worksheet. WriteCore emits the same layout in the same order, and GetSize sums that layout so
 * IsValid can compare it with a size limit. The editor type travels as a short through the
 * CodeToType and TypeToCode mappings.
 */
using System;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.XtraExport.Xls;
using CYMENEX.SyvoRia.Internal;
using System.IO;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Utils;
namespace CYMENEX.SyvoRia.Import.Xls {
    public class XlsCommandCustomInplaceEditor : XlsCommandBase {
        #region Fields
        /// <summary>
        /// The three strings are kept as XLUnicodeString objects so their lengths feed GetSize and
        /// they write themselves; the string properties only forward to their Value.
        /// </summary>
        XLUnicodeString sqref = new XLUnicodeString();
        XLUnicodeString formula = new XLUnicodeString();
        XLUnicodeString numberFormatCode = new XLUnicodeString();
        #endregion
        #region Properties
        public CustomCellInplaceEditorType EditorType { get; set; }
        public bool IsArray { get; set; }
        public bool HasNumberFormat { get; set; }
        public bool HasNumberFormatCode { get; set; }
        public bool UseOnlyVisibleDataRange { get; set; }
        public string SqRef { get { return sqref.Value; } set { sqref.Value = value; } }
        public string Formula { get { return formula.Value; } set { formula.Value = value; } }
        public int NumberFormatId { get; set; }
        public string NumberFormatCode { get { return numberFormatCode.Value; } set { numberFormatCode.Value = value; } }
        /// <summary>
        /// True when the computed record size is at most 8224; strings of length 10 and 20 with a
        /// numeric format give 10 + 20 + 16 + 4 = 50.
        /// </summary>
        protected internal bool IsValid {
            get { return GetSize() <= 8224; }
        }
        #endregion
        protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
            FutureRecordHeader header = FutureRecordHeader.FromStream(reader);
            EditorType = CodeToType(reader.ReadInt16());
            // Each flag is one bit: 0x0001 array, 0x0002 has number format, 0x0004 format given as
            // code, 0x0008 visible data range only; a word of 0x0006 therefore means a format code
            // string follows the formula.
            ushort flags = reader.ReadUInt16();
            this.IsArray = (flags & 0x0001) != 0;
            this.HasNumberFormat = (flags & 0x0002) != 0;
            this.HasNumberFormatCode = (flags & 0x0004) != 0;
            this.UseOnlyVisibleDataRange = (flags & 0x0008) != 0;
            sqref = XLUnicodeString.FromStream(reader);
            formula = XLUnicodeString.FromStream(reader);
            // Reset before the optional tail so a format from an earlier read on this same
            // instance, which GetInstance returns, does not remain. A format code is read only
            // when both format bits are set; otherwise a 32-bit format id is read.
            NumberFormatId = 0;
            NumberFormatCode = String.Empty;
            if (HasNumberFormat) {
                if (HasNumberFormatCode)
                    numberFormatCode = XLUnicodeString.FromStream(reader);
                else
                    NumberFormatId = reader.ReadInt32(); 
            }
        }
        protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
            // Without a reference nothing is registered, so the formula and the format are dropped
            // as well.
            if (String.IsNullOrEmpty(SqRef))
                return;
            // The reference text may list several areas separated by spaces.
            CellRangeBase cellRange = CellRangeBase.CreateRangeBase(contentBuilder.CurrentWorksheet, SqRef, ' ');
            CustomCellInplaceEditorInfo info = new CustomCellInplaceEditorInfo(EditorType, cellRange);
            contentBuilder.CurrentWorksheet.CustomCellInplaceEditors.Register(info);
            // The expression is set on the info object after it is registered; the array flag
            // picks Array over Value.
            if (!String.IsNullOrEmpty(Formula))
                info.SetExpression(Formula, IsArray ? CustomCellInplaceEditorExpressionType.Array : CustomCellInplaceEditorExpressionType.Value, contentBuilder.DocumentModel, true);
            if (HasNumberFormat) {
                if (HasNumberFormatCode) {
                    // An empty code leaves NumberFormatIndex at its default rather than resolving
                    // an empty format.
                    if (!string.IsNullOrEmpty(NumberFormatCode))
                        info.NumberFormatIndex = contentBuilder.DocumentModel.DataContext.GetNumberFormatIndexSafe(NumberFormatCode);
                }
                else
                    info.NumberFormatIndex = NumberFormatId;
            }
            info.UseOnlyVisibleDataRange = UseOnlyVisibleDataRange;
        }
        protected override void WriteCore(BinaryWriter writer) {
           FutureRecordHeader header = new FutureRecordHeader();
           header.RecordTypeId = XlsCommandFactory.GetTypeCodeByType(GetType());
           header.Write(writer);
           writer.Write(TypeToCode(EditorType));
           // The flag bits mirror ReadCore, and fields are written in the order ReadCore reads
           // them, so a written record reads back to the same values.
           ushort flags = 0;
           if (IsArray)
               flags |= 0x0001;
           if (HasNumberFormat)
               flags |= 0x0002;
           if (HasNumberFormatCode)
               flags |= 0x0004;
           if (UseOnlyVisibleDataRange)
               flags |= 0x0008;
           writer.Write(flags);
           sqref.Write(writer);
           formula.Write(writer);
           if (HasNumberFormat) {
               if (HasNumberFormatCode)
                   numberFormatCode.Write(writer);
               else
                   writer.Write(NumberFormatId);
           }
        }
        protected override short GetSize() {
            // A fixed 16 plus both string lengths, then the format code length or 4 bytes for the
            // numeric id; the sum is cast to short.
            int size = sqref.Length + formula.Length + 16; 
            if (HasNumberFormat) {
                if (HasNumberFormatCode)
                    size += numberFormatCode.Length; 
                else
                    size += 4; 
            }
            return (short)size;
        }
        #region IXlsCommand implementation
        public override IXlsCommand GetInstance() {
            return this;
        }
        #endregion
        #region Code Mapping
        /// <summary>
        /// Codes 0 to 3 map to the named editors; any other code, including the -1 written for
        /// Custom, reads back as Custom.
        /// </summary>
        CustomCellInplaceEditorType CodeToType(short code) {
            switch (code) {
                case 0:
                    return CustomCellInplaceEditorType.ComboBox;
                case 1:
                    return CustomCellInplaceEditorType.LookUp;
                case 2:
                    return CustomCellInplaceEditorType.DateEdit;
                case 3:
                    return CustomCellInplaceEditorType.CheckBox;
            }
            return CustomCellInplaceEditorType.Custom;
        }
        /// <summary>
        /// Custom and any unlisted type are written as -1.
        /// </summary>
        short TypeToCode(CustomCellInplaceEditorType type) {
            switch (type) {
                case CustomCellInplaceEditorType.ComboBox:
                    return 0;
                case CustomCellInplaceEditorType.LookUp:
                    return 1;
                case CustomCellInplaceEditorType.DateEdit:
                    return 2;
                case CustomCellInplaceEditorType.CheckBox:
                    return 3;
            }
            return -1;
        }
        #endregion
    }
}
