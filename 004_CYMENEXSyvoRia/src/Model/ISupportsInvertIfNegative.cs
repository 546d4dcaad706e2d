/*
 * Invert-if-negative property, with a separate core setter for setting the value directly.
 */
namespace CYMENEX.SyvoRia.Model {
    public interface ISupportsInvertIfNegative
    {
        bool InvertIfNegative { get; set; }
        void SetInvertIfNegativeCore(bool value);
    }
}
