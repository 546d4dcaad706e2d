/*
 * Callback type taking a source cell and a target position for a fill operation.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Commands.Internal {
	internal delegate void PerformFillOperationAction(ICell sourceCell, CellPosition targetPosition);
}
