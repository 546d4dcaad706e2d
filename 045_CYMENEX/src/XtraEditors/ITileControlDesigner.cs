/*
 * Designer flag reporting a debugging state for a tile control.
 */
namespace CYMENEX.XtraEditors {
	public interface ITileControlDesigner {
		bool DebuggingState { get; }
	}
}
