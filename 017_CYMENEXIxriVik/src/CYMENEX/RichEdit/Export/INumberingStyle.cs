/*
 * Declares a numbering style that exposes the numbering list it refers to.
 */
namespace CYMENEX.RichEdit.Export {
    public interface INumberingStyle : IStyleBase {
        INumberingList NumberingList { get; }
    }
}
