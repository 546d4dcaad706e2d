/*
 * Doc user roles. Owner and Editor have fixed codes, Editor one below Owner.
 */
namespace CYMENEX.IxriVik.Import.Doc {
    public enum DocUserRole {
        None = 0, 
        Owner = 65532, 
        Editor = 65531
    }
}
