/*
 * Defines the Reset operation that most export property interfaces share.
 */
namespace CYMENEX.RichEdit.Export {
    public interface IResettable {
        void Reset();
    }
}
