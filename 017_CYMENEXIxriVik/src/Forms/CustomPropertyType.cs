/*
 * Value kinds for custom properties: text, number, date-time or boolean.
 */
namespace CYMENEX.IxriVik.Forms {
    #region CustomPropertyType
    public enum CustomPropertyType {
        Text,
        Number,
        DateTime,
        Boolean
    }
    #endregion
}
