/*
 * Reads a BIFF2 array-formula record: two 16-bit row numbers, two single-byte column numbers, an
 * option byte whose low bit sets AlwaysCalc, then the rest of the record as formula bytes, which
 * the RPN context parses into ParsedExpression. When sheet content is applied, the record goes to
 * the formula builder registered on the content builder, such as XlsBiff2CommandFormula, which
 * registers itself. This happens only if parsing gave a non-empty expression with no sheet-level
 * parsed things. The builder then uses Range and ParsedExpression to create the array formula.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Import.Xls;


public class XlsBiff2CommandArray : XlsBiff2CommandBase, IXlsArrayFormulaData, IXlsRangeFormulaData {
    public XlsBiff2CommandArray() {
    }
    public CellRangeInfo Range {
        get { return range; }
        // A null range is replaced by an empty CellRangeInfo, so Range never returns null.
        set {
            if (value == null)
                value = new CellRangeInfo();
            range = value;
        }
    }
    public bool AlwaysCalc { get; set; }
    public ParsedExpression ParsedExpression { get; private set; } = new ParsedExpression();
    public byte[] FormulaBytes { get => formulaBytes; }
    public int NextCellOnChainRow { get; set; }
    public int NextCellOnChainColumn { get; set; }
    public bool IsStartOfChain { get; set; }
    public bool IsEndOfChain { get; set; }
    public bool IsArrayFormulaNext { get; set; }

    CellRangeInfo range = new CellRangeInfo();
    /// <summary>
    /// Bytes before the formula: two 2-byte rows, two 1-byte columns and one option byte, 2+2+1+1+1
    /// = 7.
    /// </summary>
    const int fixedPartSize = 7;
    byte[] formulaBytes;
    #region Read
    protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
        int r1 = reader.ReadUInt16();
        int r2 = reader.ReadUInt16();
        int c1 = reader.ReadByte();
        int c2 = reader.ReadByte();
        // CellPosition takes the column first, then the row.
        range = new CellRangeInfo(new CellPosition(c1, r1), new CellPosition(c2, r2));
        AlwaysCalc = (reader.ReadByte() & 1)  !=  0;
        // Formula length is whatever the record holds past the fixed part; a record Size of 20
        // leaves 13 formula bytes.
        int formulaSize = Size - fixedPartSize;
        formulaBytes = reader.ReadBytes(formulaSize);
        try {
            ParsedExpression = contentBuilder.RPNContext.BinaryToExpression(formulaBytes);
        } catch {
            ParsedExpression = new ParsedExpression();
        }
    }
    #endregion
    protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
        if (contentBuilder.FormulaBuilder != null && !CYMENEX.SyvoRia.Model.ParsedExpression.IsNullOrEmpty(ParsedExpression) && !contentBuilder.RPNContext.HasSheetParsedThings(ParsedExpression))
            contentBuilder.FormulaBuilder.Build(this);
    }
    #region end IXlsCommand implementations
    /// <summary>
    /// Returns a new object rather than this, so each array record keeps its own range and formula
    /// bytes.
    /// </summary>
    public override IXlsCommand GetInstance() {
        return new XlsBiff2CommandArray();
    }
    #endregion
}
