/*
 * Platform host for layers: holds the controller, sets cursors, focuses the surface, creates mouse
 * args, and reports viewport, offset, layers and DPI scale.
 */
using System.Collections.Generic;
using System.Windows;

namespace CYMENEX.Diagram.Core.Native {
	public interface ILayersHost {
		LayersHostController Controller { get; }

		void SetCursor(DiagramPlatformCursor cursor);

		bool FocusSurface();

		IMouseArgs CreatePlatformMouseArgs();

		Size ViewportSize { get; }

		void InvalidateScrollInfo();

		Point DiagramAreaOffset { get; }

		IEnumerable<ILayer> Layers { get; }

		double DpiScaleFactor { get; }
	}
}
