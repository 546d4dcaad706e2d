/*
 * Search direction: All, Down or Up. All is declared first, so it is the default value.
 */
namespace CYMENEX.IxriVik.Forms {
    public enum TextSearchDirection {
        All,
        Down,
        Up
    }
}
