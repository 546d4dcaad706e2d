/*
 * Blank BIFF2 cell record: assigning its value does nothing, and GetInstance hands back this same
 * object.
 */
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Import.Xls;

public class XlsBiff2CommandBlank : XlsBiff2CommandCellBase {
    public XlsBiff2CommandBlank() {
    }
    protected override void AssignCellValueCore(ICell cell, XlsContentBuilder contentBuilder) { }
    public override IXlsCommand GetInstance() {
        return this;
    }
}
