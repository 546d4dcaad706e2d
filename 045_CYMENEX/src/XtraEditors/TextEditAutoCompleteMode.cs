
/*
 * Text edit auto-complete modes, from none through suggest-append to single word.
 */
namespace CYMENEX.XtraEditors {
    public enum TextEditAutoCompleteMode { None, Suggest, Append, SuggestAppend, SuggestSingleWord }
}
