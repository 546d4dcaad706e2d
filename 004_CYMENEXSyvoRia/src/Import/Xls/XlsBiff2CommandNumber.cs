/*
 * Reads a BIFF2 number cell record: the base cell fields, then an 8-byte double that becomes the
 * cell's value.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Import.Xls;

public class XlsBiff2CommandNumber : XlsBiff2CommandCellBase {
    public XlsBiff2CommandNumber() {
    }
    public double Value { get; set; }

    protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
        base.ReadCore(reader, contentBuilder);
        Value = reader.ReadDouble();
    }

    protected override void AssignCellValueCore(ICell cell, XlsContentBuilder contentBuilder) {
        cell.AssignValueCore(Value);
    }

    /// <summary>
    /// Reuses this object for every number record.
    /// </summary>
    public override IXlsCommand GetInstance() {
        return this;
    }
}
