/*
 * Computes a floating object's allowed move for an offset given in Y then X order.
 */
namespace CYMENEX.SyvoRia.Model {
    public interface ISupportsAllowedOffsetCalculation {
        MoveFloatingObjectResult CalculateAllowedOffset(float offsetY, float offsetX);
    }
}
