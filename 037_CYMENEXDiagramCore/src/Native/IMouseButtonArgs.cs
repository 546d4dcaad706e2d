/*
 * Mouse button input that adds the click count and which button changed.
 */
namespace CYMENEX.Diagram.Core.Native {
	public interface IMouseButtonArgs : IMouseArgs, IInputArgs {
		int ClickCount { get; }
		MouseButtonKind ChangedButton { get; }
	}
}
