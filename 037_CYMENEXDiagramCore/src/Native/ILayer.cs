/*
 * A layer updated with offset, location, viewport and zoom, and searched for input elements at a
 * display point.
 */
using System.Collections.Generic;
using System.Windows;

namespace CYMENEX.Diagram.Core.Native {
	public interface ILayer {
		void Update(Point offset, Point location, Size viewport, double zoomFactor);
		IEnumerable<IInputElement> FindInputElements(Point displayPoint);
	}
}
