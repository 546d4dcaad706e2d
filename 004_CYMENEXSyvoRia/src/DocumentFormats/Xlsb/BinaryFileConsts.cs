/*
 * Declares the contracts and numeric codes for XLSB records. ICFRuleCommand holds one conditional
 * formatting rule's settings and two formulas. IXlsbCommand gives a record methods to read,
 * initialize, execute and write itself, returning its size as a short. The enums fix the values
 * for run content, version matching, table formula kind, XML data type and color kind.
 */
using System;
using System.IO;
using CYMENEX.Utils.Imaging;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.PivotTables;
 
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb
{
    #region CFRuleCommand interface
    public interface ICFRuleCommand {
        ConditionalFormattingRuleType RuleType { get; set; }
        CYMENEX.XtraExport.Xls.XlsCFRuleTemplate RuleTemplate { get; set; }
        int DXFId { get; set; }
        int Priority { get; set; }
        int Params { get; set; }
        bool StopIfTrue { get; set; }
        bool Above { get; set; }
        bool Bottom { get; set; }
        bool Percent { get; set; }
        /// <summary>
        /// Both formulas arrive as a ParsedExpression paired with an XlsbRPNContext, so a caller
        /// needs that context before setting either formula.
        /// </summary>
        void SetFirstFormula(ParsedExpression expression, XlsbRPNContext context);
        void SetSecondFormula(ParsedExpression expression, XlsbRPNContext context);
    }
    #endregion

    #region IXlsbCommand interface
    public interface IXlsbCommand {
        /// <summary>
        /// Read, Initialize and Execute each take an XlsbContentBuilder, while Write needs only a
        /// BinaryWriter and a caller-supplied typeCode, so a command can be written without a
        /// builder.
        /// </summary>
        void Read(XlReader reader, CYMENEX.SyvoRia.Import.Xlsb.XlsbContentBuilder contentBuilder);
        void Initialize(CYMENEX.SyvoRia.Import.Xlsb.XlsbContentBuilder contentBuilder);
        CYMENEX.SyvoRia.Import.Xlsb.XlsbCommandReturnCode Execute(CYMENEX.SyvoRia.Import.Xlsb.XlsbContentBuilder contentBuilder);
        void Write(BinaryWriter writer, int typeCode);
        IXlsbCommand GetInstance();
        short GetRecordSize();
    }
    #endregion

    #region ItemRunContentType
    /// <summary>
    /// Each named value is a single bit (0x0001, 0x0002, 0x0010, 0x0020), but None is -1, which has
    /// every bit set in two's complement. Test for None by equality, because masking against -1
    /// matches every member.
    /// </summary>
    public enum ItemRunContentType : int {
        Number = 0x0001,
        String = 0x0002,
        Error = 0x0010,
        DateTime = 0x0020,
        None = -1,
    }
    #endregion

    #region SupportingProductVersion
    public enum SupportingProductVersion : int {
        Specified = 0,
        GreaterOrEqual = 1,
    }
    #endregion

    #region TableFormulaType
    public enum TableFormulaType : int {
        TotalRow = 0,
        CalculatedColumn = 1,
    }
    #endregion

    #region XlsbXmlDataType
    /// <summary>
    /// Values run from 1 to 45 with no zero member, so default(XlsbXmlDataType) is 0 and matches no
    /// name.
    /// </summary>
    public enum XlsbXmlDataType : int {
        STRING = 1,
        NORMALIZEDSTRING = 2,
        TOKEN = 3,
        BYTE = 4,
        UNSIGNEDBYTE = 5,
        BASE64BINARY = 6,
        HEXBINARY = 7,
        INTEGER = 8,
        POSITIVEINTEGER = 9,
        NEGATIVEINTEGER = 10,
        NONPOSITIVEINTEGER = 11,
        NONNEGATIVEINTEGER = 12,
        INT = 13,
        UNSIGNEDINT = 14,
        LONG = 15,
        UNSIGNEDLONG = 16,
        SHORT = 17,
        UNSIGNEDSHORT = 18,
        DECIMAL = 19,
        FLOAT = 20,
        DOUBLE = 21,
        BOOLEAN = 22,
        TIME = 23,
        DATETIME = 24,
        DURATION = 25,
        DATE = 26,
        MONTH = 27,
        YEAR = 28,
        YEARMONTH = 29,
        DAY = 30,
        MONTHDAY = 31,
        NAME = 32,
        QNAME = 33,
        NCNAME = 34,
        ANYURI = 35,
        LANGUAGE = 36,
        ID = 37,
        IDREF = 38,
        IDREFS = 39,
        ENTITY = 40,
        ENTITIES = 41,
        NOTATION = 42,
        NMTOKEN = 43,
        NMTOKENS = 44,
        ANYTYPE = 45,
    }

    #endregion

    #region XlsbColorType
    public enum XlsbColorType : int {
        Auto = 0,
        Indexed = 0x0002,
        ARGB = 0x0004,
        Themed = 0x0006,
    }
    #endregion
}
