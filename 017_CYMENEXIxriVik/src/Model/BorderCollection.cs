/*
 * Maps each underline type to an Underline, adding nothing to Dictionary.
 */
namespace CYMENEX.IxriVik.Model {
    #region BorderCollection
    public class BorderCollection : System.Collections.Generic.Dictionary<UnderlineType, Underline> {
    }
    #endregion
}
