/*
 * The self-referencing constraint makes Parent the same style kind as the style itself.
 */
namespace CYMENEX.RichEdit.Export {
    public interface IStyle<T> : IStyleBase where T : IStyle<T> {
        T Parent { get; set; }
    }
}
