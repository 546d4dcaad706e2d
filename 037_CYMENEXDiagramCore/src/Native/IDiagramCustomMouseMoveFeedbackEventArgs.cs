/*
 * Carries a nullable document point for custom mouse-move feedback.
 */
using System.Windows;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramCustomMouseMoveFeedbackEventArgs {
		Point? DocumentPoint { get; }
	}
}
