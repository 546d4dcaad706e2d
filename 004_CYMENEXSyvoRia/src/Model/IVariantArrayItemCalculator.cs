/*
 * Maps a single VariantValue to a calculated VariantValue, for use on array items.
 */
namespace CYMENEX.SyvoRia.Model {
    #region IVariantArrayItemCalculator
    public interface IVariantArrayItemCalculator {
        VariantValue Calculate(VariantValue value);
    }
    #endregion
}
