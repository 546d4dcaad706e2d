/*
 * Nine paragraph alignment options; Left is 0, so default(ParagraphAlignment) is Left.
 */
namespace CYMENEX.IxriVik.Model {
    public enum ParagraphAlignment {
        Left,
        Right,
        Center,
        Justify,
        JustifyMedium,
        JustifyHigh,
        JustifyLow,
        Distribute,
        ThaiDistribute,
    }
}
