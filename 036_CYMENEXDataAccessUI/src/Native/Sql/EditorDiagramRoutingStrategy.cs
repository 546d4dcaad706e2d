/*
 * Provides two singleton routing strategies for diagram connectors in the editor. The first adds
 * short horizontal stubs where a connector end sits at or past its item's left or right edge. The
 * second builds a two-bend route whose vertical runs are placed per end, with shape avoidance
 * turned off.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Diagram.Core;
using CYMENEX.Diagram.Core.Native;
using CYMENEX.Diagram.Core.Routing;
using CYMENEX.XtraDiagram;
using Point = System.Windows.Point;
namespace CYMENEX.DataAccess.UI.Native.Sql {
	public class EditorDiagramRoutingStrategy : DiagramRoutingStrategy {
		const int ConsoleLength = 12;
		static EditorDiagramRoutingStrategy instance;
		/// <summary>
		/// Created lazily on first access, without locking.
		/// </summary>
		public static EditorDiagramRoutingStrategy Instance { get { return instance ?? (instance = new EditorDiagramRoutingStrategy()); } }
		EditorDiagramRoutingStrategy() { }
		/// <summary>
		/// Yields begin stubs before end stubs, and an end with no item gets none. For example, a
		/// begin point at x=100 on an item at x=100 yields (88, y).
		/// </summary>
		protected override IEnumerable<Point> GetRoutePoints(IDiagramControl diagram, IEnumerable<IDiagramItem> items, ConnectorProxy proxy) {
			ConnectorPoints points = proxy.ActualPoints();
			if(proxy.Begin.Item != null) {
				if(points.BeginPoint.X <= proxy.Begin.Item.DiagramPosition().X)
					yield return points.BeginPoint.OffsetX(-ConsoleLength);
				// A zero-width item with the point on its X meets both tests and yields two stubs.
				if(points.BeginPoint.X >= proxy.Begin.Item.DiagramPosition().X + proxy.Begin.Item.Bounds().Width)
					yield return points.BeginPoint.OffsetX(ConsoleLength);
			}
			if(proxy.End.Item != null) {
				if(points.EndPoint.X <= proxy.End.Item.DiagramPosition().X)
					yield return points.EndPoint.OffsetX(-ConsoleLength);
				if(points.EndPoint.X >= proxy.End.Item.DiagramPosition().X + proxy.End.Item.Bounds().Width)
					yield return points.EndPoint.OffsetX(ConsoleLength);
			}
		}
	}
	public class EditorCurvedRoutingStrategy : RightAngleRoutingStrategy {
		static EditorCurvedRoutingStrategy instance;
		public static EditorCurvedRoutingStrategy Instance { get { return instance ?? (instance = new EditorCurvedRoutingStrategy()); } }
		/// <summary>
		/// Pushes x at least 20 units outward from the base point, unless midPointX lies further
		/// out. For example, base 300, mid 250, item left 100 and padding 5 gives 300 &gt; 106, so
		/// max(320, 250) = 320. In right-to-left layout the test uses the item's right inner edge
		/// instead.
		/// </summary>
		static double ChooseX(System.Windows.Forms.Control control, ConnectorPointInfo slot, double basePointX, double midPointX) {
			var item = (DiagramItem)slot.Item.ParentItem();
			return (control.RightToLeft == System.Windows.Forms.RightToLeft.Yes) ?
				basePointX > item.Position.X + item.Size.Width - item.Padding.Right - 1 ? Math.Max(basePointX + 20, midPointX) : Math.Min(basePointX - 20, midPointX) :
				basePointX > item.Position.X + item.Padding.Left + 1 ? Math.Max(basePointX + 20, midPointX) : Math.Min(basePointX - 20, midPointX);
		}
		EditorCurvedRoutingStrategy() {
			AvoidShapes = false;
			ItemMargin = 20;
		}
		protected override IEnumerable<Point> GetRoutePoints(IDiagramControl diagram, IEnumerable<IDiagramItem> items, ConnectorProxy proxy) {
			Point begin = proxy.ActualPoint(ConnectorPointType.Begin);
			Point end = proxy.ActualPoint(ConnectorPointType.End);
			double midX = (begin.X + end.X) / 2;
			// The cast throws unless the diagram is a WinForms control, which supplies
			// RightToLeft.
			var control = (System.Windows.Forms.Control)diagram;
			double x = ChooseX(control, proxy.Begin, begin.X, midX);
			double x2 = ChooseX(control, proxy.End, end.X, midX);
			// These are the two interior bends, at begin.Y and end.Y.
			return new List<Point>() { new Point(x, begin.Y), new Point(x2, end.Y) };
		}
		protected override IEnumerable<Point> GetValidatedRoute(IDiagramControl diagram, IEnumerable<IDiagramItem> items, ConnectorProxy connectorProxy) {
			return null;
		}
		protected override IEnumerable<Point> OnMoveMiddlePoint(ConnectorProxy proxy, int pointIndex, Point point) {
			// The dragged point replaces the point at pointIndex.
			return proxy.Points.SetElementAt(pointIndex, point);
		}
	}
}
