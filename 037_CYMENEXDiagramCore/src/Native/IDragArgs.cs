/*
 * Drag input: the allowed effects, typed data lookup, and a settable Effects value.
 */
using System.Windows;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDragArgs : IInputArgs {
		DragDropEffectsKind AllowedEffects { get; }

		T GetData<T>() where T : class;

		DragDropEffectsKind Effects { get; set; }
	}
}
