/*
 * Resets an object and reports whether it is in its default state.
 */
namespace CYMENEX.SyvoRia.Model {
    public interface ISupportsResetState {
        void Reset();
        bool IsDefaultState();
    }
}
