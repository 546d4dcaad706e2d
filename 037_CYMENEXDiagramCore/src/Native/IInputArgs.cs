/*
 * Base input data: the pointer position plus the modifier keys held down.
 */
using System.Windows;
using System.Windows.Input;

namespace CYMENEX.Diagram.Core.Native {
	public interface IInputArgs {
		Point Position { get; }
		ModifierKeys Modifiers { get; }
	}
}
