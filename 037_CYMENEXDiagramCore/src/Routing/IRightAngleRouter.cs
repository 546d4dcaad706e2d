/*
 * Turns a connector proxy on a diagram into a sequence of route points.
 */
using System.Collections.Generic;
using System.Windows;
using CYMENEX.Diagram.Core.Native;

namespace CYMENEX.Diagram.Core.Routing {
	internal interface IRightAngleRouter {
		IEnumerable<Point> Route(IDiagramControl diagram, ConnectorProxy proxy);
	}
}
