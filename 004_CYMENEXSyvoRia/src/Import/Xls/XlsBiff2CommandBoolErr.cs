/*
 * Reads a BIFF2 boolean-or-error cell record: after the base cell fields come one value byte and
 * one flag byte that marks the value as an error code. The cell gets the converted error value, or
 * a boolean that is true for any non-zero byte.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Import.Xls;

public class XlsBiff2CommandBoolErr : XlsBiff2CommandCellBase {
    public XlsBiff2CommandBoolErr() {
    }
    public byte Value { get; set; }
    public bool IsError { get; set; }
    public bool BoolValue { get { return Value  !=  0; } }
    public VariantValue ErrorValue {
        get {
            if (IsError)
                return ErrorConverter.ErrorCodeToValue(Value);
            return VariantValue.Empty;
        }
    }
    #region Read
    protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
        base.ReadCore(reader, contentBuilder);
        Value = reader.ReadByte();
        IsError = reader.ReadBoolean();
        // Record bytes past the ninth are read and thrown away; a Size of 11 skips 2 bytes.
        int skipCount = Size - 9;
        if (skipCount > 0)
            reader.ReadBytes(skipCount);
    }
    #endregion
    protected override void AssignCellValueCore(ICell cell, XlsContentBuilder contentBuilder) {
        if (IsError)
            cell.AssignValueCore(ErrorValue);
        else
            cell.AssignValueCore(BoolValue);
    }
    public override IXlsCommand GetInstance() {
        return this;
    }
}
