/*
 * Declares a cloneable connector with drag offset queries and forced moves. ForceMove takes
 * offsetY before offsetX, so watch the argument order.
 */
using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.Model {
	public interface IConnector : CYMENEX.Office.ICloneable<IConnector> {
		bool HasTwoConnections { get; }
		#region Dragging
		float GetAllowedOffsetX(float offsetX);
		float GetAllowedOffsetY(float offsetY);
		#endregion
		void Invalidate();
		void ForceMove(float offsetY, float offsetX);
		void ForceDisconnect(int drawingId);
	}
}
