/*
 * Mouse input that reports the captured object and can capture or release the mouse.
 */
namespace CYMENEX.Diagram.Core.Native {
	public interface IMouseArgs : IInputArgs {
		object Captured { get; }
		void Capture();
		void Release();
	}
}
