/*
 * Web table reference contract: a reference type, with visitor dispatch over index, ID and missing
 * forms.
 */
namespace CYMENEX.SyvoRia.Model {
    public interface IWebTable {
        WebTableReferenceType ReferenceType { get; }
        void Visit(IWebTableVisitor visitor);
    }

    /// <summary>
    /// Each Visit overload handles one concrete web table reference kind.
    /// </summary>
    public interface IWebTableVisitor {
        void Visit(WebTableIndex index);
        void Visit(WebTableID name);
        void Visit(WebTableMissing missing);
    }
}
