/*
 * Describes the markers drawn at the boundaries of visitable document intervals such as bookmarks
 * and comments. Each marker carries a color, a horizontal pixel position and its interval. Each
 * concrete marker exports itself by calling the exporter method for its own kind, so exporters
 * need no type checks. BookmarkBoxCollection is a plain list of such markers. The boundary
 * comparable orders interval boundaries against a formatter position by run index, then by run
 * offset.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Localization;
using System.Drawing;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout.Export;

namespace CYMENEX.IxriVik.Layout {
	#region VisitableDocumentIntervalBox
	/// <summary>
	/// Holds the data shared by every boundary marker. Subclasses only choose which exporter method
	/// receives them.
	/// </summary>
	public abstract class VisitableDocumentIntervalBox {
		#region Fields
		Color color;
		int horizontalPosition;
		VisitableDocumentInterval interval;
		#endregion
		#region Properties
		public Color Color { get { return color; } set { color = value; } }
		public int HorizontalPosition { get { return horizontalPosition; } set { horizontalPosition = value; } }
		public VisitableDocumentInterval Interval { get { return interval; } set { interval = value; } }
		#endregion
		public abstract void ExportTo(IDocumentLayoutExporter exporter);
	}
	#endregion
	#region BookmarkStartBox
	public class BookmarkStartBox : VisitableDocumentIntervalBox {
		public override void ExportTo(IDocumentLayoutExporter exporter) {
			exporter.ExportBookmarkStartBox(this);
		}
	}
	#endregion
	#region BookmarkEndBox
	public class BookmarkEndBox : VisitableDocumentIntervalBox {
		public override void ExportTo(IDocumentLayoutExporter exporter) {
			exporter.ExportBookmarkEndBox(this);
		}
	}
	#endregion
	#region BookmarkBoxCollection
	public class BookmarkBoxCollection : List<VisitableDocumentIntervalBox> {
	}
	#endregion
	#region VisitableDocumentIntervalBoundaryComparable
	public class VisitableDocumentIntervalBoundaryComparable : IComparable<VisitableDocumentIntervalBoundary> {
		readonly FormatterPosition position;
		public VisitableDocumentIntervalBoundaryComparable(FormatterPosition position) {
			this.position = position;
		}
		#region IComparable<VisitableDocumentIntervalBoundary> Members
		/// <summary>
		/// This mirrors CustomMarkComparable. A negative result means the boundary lies before the
		/// stored position.
		/// </summary>
		public int CompareTo(VisitableDocumentIntervalBoundary other) {
			int result = other.Position.RunIndex.CompareTo(position.RunIndex);
			if (result != 0)
				return result;
			return other.Position.RunOffset.CompareTo(position.Offset);
		}
		#endregion
	}
	#endregion
}
