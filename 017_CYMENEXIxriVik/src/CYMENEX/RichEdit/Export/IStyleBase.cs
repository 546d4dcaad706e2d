/*
 * Declares the members common to every style: name, id, deleted flag and visibility flags.
 */
namespace CYMENEX.RichEdit.Export {

    public interface IStyleBase {
        string Name { get; }
        bool Hidden { get; set; }
        bool SemiHidden { get; set; }
        bool Primary { get; set; }
        int Id { get; }
        bool Deleted { get; }
    }
}
