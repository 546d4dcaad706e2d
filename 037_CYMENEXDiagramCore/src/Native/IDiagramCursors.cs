/*
 * Supplies one DiagramPlatformCursor per interaction kind, so core logic names a cursor and each
 * platform provides the actual one.
 */
namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramCursors {
		DiagramPlatformCursor Default { get; }
		DiagramPlatformCursor No { get; }
		DiagramPlatformCursor Copy { get; }
		DiagramPlatformCursor Move { get; }
		/// <summary>
		/// SizeWE and SizeNS resize horizontally and vertically; SizeNESW and SizeNWSE resize along
		/// the two diagonals.
		/// </summary>
		DiagramPlatformCursor SizeWE { get; }
		DiagramPlatformCursor SizeNS { get; }
		DiagramPlatformCursor SizeNESW { get; }
		DiagramPlatformCursor SizeNWSE { get; }
		DiagramPlatformCursor SizeAll { get; }
		DiagramPlatformCursor Cross { get; }
		DiagramPlatformCursor HoverRotation { get; }
		DiagramPlatformCursor Rotation { get; }
		DiagramPlatformCursor DrawFreeConnector { get; }
		DiagramPlatformCursor DrawConnectedConnector { get; }
		DiagramPlatformCursor Hand { get; }
		DiagramPlatformCursor HandPreview { get; }
		DiagramPlatformCursor HandDragPreview { get; }
		DiagramPlatformCursor CreateRectangle { get; }
	}
}
