/*
 * Extends a style collection with creating a style by name.
 */
namespace CYMENEX.RichEdit.Export {
    public interface IStyleCollection<TStyle> : IStyleCollectionBase<TStyle> where TStyle : IStyleBase {
        TStyle Create(string name);
    }
}
