/*
 * Reads a BIFF2 string record and passes its text to the registered formula builder, if any, which
 * uses it as that formula cell's string result.
 */
using CYMENEX.Office.Utils;
namespace CYMENEX.SyvoRia.Import.Xls;

public class XlsBiff2CommandString : XlsBiff2CommandBase {
    public XlsBiff2CommandString() {
    }
    public string Value { get; private set; }
    protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
        Value = ReadString(reader, contentBuilder);
    }

    protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
        if (contentBuilder.FormulaBuilder != null)
            contentBuilder.FormulaBuilder.Build(Value);
    }
    #region end IXlsCommand implementations
    public override IXlsCommand GetInstance() {
        return this;
    }
    #endregion
}
