/*
 * Contract for graphics state that flags its own changes and applies itself through a state
 * handler.
 */
namespace CYMENEX.Emf.GraphicsPlayer {
    public interface IEmfGraphicsState {
        bool IsChanged { get; }

        void MarkChanged();
        void ApplyState(EmfIsolatedGraphicsStateHandler stateHandler);
    }
}
