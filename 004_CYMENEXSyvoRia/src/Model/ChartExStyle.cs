/*
 * Holds a chart style as a set of style entries, one per chart element, plus marker settings, an
 * Id and a color style, all created for one parent chart in the constructor. Axis, DataPoint and
 * the marker view each return the object itself through explicitly implemented interfaces. Several
 * entries are reachable only through those views. Marker symbol, marker size and Id changes are
 * recorded as undoable history items. CopyFrom copies every entry, then the marker settings and
 * Id, and finally the color style. ChartExActualStyleInfo separately bundles shape, text body and
 * text character properties for a document model.
 */
using System;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class ChartExStyle : IChartStyleAxis, IChartStyleDataPoint, IChartStyleMarker, CYMENEX.Office.ISupportsCopyFrom<ChartExStyle> {
		#region Fields
		/// <summary>
		/// These entries back the explicit IChartStyleAxis, IChartStyleDataPoint and
		/// IChartStyleMarker members, while the other entries are public get-only properties.
		/// </summary>
		readonly ChartExStyleEntry valueAxis;
		readonly ChartExStyleEntry categoryAxis;
		readonly ChartExStyleEntry seriesAxis;
		readonly ChartExStyleEntry dataPoint;
		readonly ChartExStyleEntry dataPoint3D;
		readonly ChartExStyleEntry dataPointLine;
		readonly ChartExStyleEntry dataPointMarker;
		readonly ChartExStyleEntry dataPointWireframe;
		int id;
		/// <summary>
		/// The defaults Circle and 5 are values the marker setters accept.
		/// </summary>
		MarkerStyle markerSymbol = MarkerStyle.Circle;
		int markerSize = 5;
		#endregion
		#region Constructors
		/// <summary>
		/// Every entry and the color style must be created here, because the properties are
		/// get-only and CopyFromCore dereferences each one.
		/// </summary>
		public ChartExStyle(IChartBase parent) {
			Parent = parent;
			valueAxis = new ChartExStyleEntry(parent);
			categoryAxis = new ChartExStyleEntry(parent);
			seriesAxis = new ChartExStyleEntry(parent);
			ChartArea = new ChartExStyleEntry(parent);
			PlotArea = new ChartExStyleEntry(parent);
			PlotArea3D = new ChartExStyleEntry(parent);
			DataLabel = new ChartExStyleEntry(parent);
			DataLabelCallout = new ChartExStyleEntry(parent);
			dataPoint = new ChartExStyleEntry(parent);
			dataPoint3D = new ChartExStyleEntry(parent);
			dataPointLine = new ChartExStyleEntry(parent);
			dataPointMarker = new ChartExStyleEntry(parent);
			dataPointWireframe = new ChartExStyleEntry(parent);
			GridlineMajor = new ChartExStyleEntry(parent);
			GridlineMinor = new ChartExStyleEntry(parent);
			Title = new ChartExStyleEntry(parent);
			AxisTitle = new ChartExStyleEntry(parent);
			DownBar = new ChartExStyleEntry(parent);
			UpBar = new ChartExStyleEntry(parent);
			ErrorBar = new ChartExStyleEntry(parent);
			DataTable = new ChartExStyleEntry(parent);
			Legend = new ChartExStyleEntry(parent);
			Floor = new ChartExStyleEntry(parent);
			Wall = new ChartExStyleEntry(parent);
			DropLine = new ChartExStyleEntry(parent);
			HighLowLine = new ChartExStyleEntry(parent);
			LeaderLine = new ChartExStyleEntry(parent);
			SeriesLine = new ChartExStyleEntry(parent);
			Trendline = new ChartExStyleEntry(parent);
			TrendlineLabel = new ChartExStyleEntry(parent);
			ColorStyle = new ChartExColorStyle(Parent);
		}
		#endregion
		#region Properties
		public IChartBase Parent { get; }
		public DocumentModel DocumentModel { get { return Parent.DocumentModel; } }
		/// <summary>
		/// Returns this object viewed as IChartStyleAxis, which is how callers reach the value,
		/// category and series entries.
		/// </summary>
		public IChartStyleAxis Axis { get { return this; } }
		ChartExStyleEntry IChartStyleAxis.Value { get { return valueAxis; } }
		ChartExStyleEntry IChartStyleAxis.Category { get { return categoryAxis; } }
		ChartExStyleEntry IChartStyleAxis.Series { get { return seriesAxis; } }
		public ChartExStyleEntry ChartArea { get; }
		public ChartExStyleEntry PlotArea { get; }
		public ChartExStyleEntry PlotArea3D { get; }
		public ChartExStyleEntry DataLabel { get; }
		public ChartExStyleEntry DataLabelCallout { get; }
		public IChartStyleDataPoint DataPoint { get { return this; } }
		ChartExStyleEntry IChartStyleDataPoint.Point { get { return dataPoint; } }
		ChartExStyleEntry IChartStyleDataPoint.Point3D { get { return dataPoint3D; } }
		ChartExStyleEntry IChartStyleDataPoint.Line { get { return dataPointLine; } }
		ChartExStyleEntry IChartStyleDataPoint.Wireframe { get { return dataPointWireframe; } }
		/// <summary>
		/// Marker is again this object, so DataPoint.Marker.Style yields the dataPointMarker entry.
		/// </summary>
		IChartStyleMarker IChartStyleDataPoint.Marker { get { return this; } }
		ChartExStyleEntry IChartStyleMarker.Style { get { return dataPointMarker; } }
		MarkerStyle IChartStyleMarker.Symbol {
			get { return markerSymbol; }
			set {
				// Validation runs before the no-change check, so Auto, None and Picture throw
				// ArgumentException and leave history untouched.
				if(IsInvalidMarkerSymbol(value))
					throw new ArgumentException("Invalid marker symbol!");
				if(markerSymbol == value)
					return;
				ActionIntHistoryItem item = new ActionIntHistoryItem(DocumentModel, (int)markerSymbol, (int)value, SetMarkerSymbolCore);
				DocumentModel.History.Add(item);
				item.Execute();
			}
		}
		/// <summary>
		/// Applied through the history item, which casts the int back to MarkerStyle. The parent
		/// chart is invalidated so markers are redrawn.
		/// </summary>
		protected internal void SetMarkerSymbolCore(int value) {
			this.markerSymbol = (MarkerStyle)value;
			Parent.Invalidate();
		}
		bool IsInvalidMarkerSymbol(MarkerStyle markerSymbol) {
			return markerSymbol == MarkerStyle.Auto
				|| markerSymbol == MarkerStyle.None
				|| markerSymbol == MarkerStyle.Picture;
		}
		int IChartStyleMarker.Size {
			get { return markerSize; }
			set {
				// The value is passed to a range check of 2 to 72 before it is compared or
				// recorded.
				CYMENEX.Office.Utils.ValueChecker.CheckValue(value, 2, 72);
				if(markerSize == value)
					return;
				ActionIntHistoryItem item = new ActionIntHistoryItem(DocumentModel, markerSize, value, SetMarkerSizeCore);
				DocumentModel.History.Add(item);
				item.Execute();
			}
		}
		protected internal void SetMarkerSizeCore(int value) {
			this.markerSize = value;
			Parent.Invalidate();
		}
		public ChartExStyleEntry GridlineMajor { get; }
		public ChartExStyleEntry GridlineMinor { get; }
		public ChartExStyleEntry Title { get; }
		public ChartExStyleEntry AxisTitle { get; }
		public ChartExStyleEntry UpBar { get; }
		public ChartExStyleEntry DownBar { get; }
		public ChartExStyleEntry ErrorBar { get; }
		public ChartExStyleEntry DataTable { get; }
		public ChartExStyleEntry Legend { get; }
		public ChartExStyleEntry Floor { get; }
		public ChartExStyleEntry Wall { get; }
		public ChartExStyleEntry DropLine { get; }
		public ChartExStyleEntry HighLowLine { get; }
		public ChartExStyleEntry LeaderLine { get; }
		public ChartExStyleEntry SeriesLine { get; }
		public ChartExStyleEntry Trendline { get; }
		public ChartExStyleEntry TrendlineLabel { get; }
		public ChartExColorStyle ColorStyle { get; }
		public int Id {
			get { return id; }
			// Records an undoable item like the marker setters do, but SetIdCore does not
			// invalidate the parent.
			set {
				if(id == value)
					return;
				ActionIntHistoryItem item = new ActionIntHistoryItem(DocumentModel, id, value, SetIdCore);
				DocumentModel.History.Add(item);
				item.Execute();
			}
		}
		protected internal void SetIdCore(int value) { this.id = value; }
		#endregion
		/// <summary>
		/// CopyFromCore runs first, so its null guard runs before other.ColorStyle is read.
		/// </summary>
		public void CopyFrom(ChartExStyle other) {
			CopyFromCore(other);
			ColorStyle.CopyFrom(other.ColorStyle);
		}
		/// <summary>
		/// Copies the entries but not ColorStyle. The marker symbol and size go through the
		/// interface setters, so their checks and history recording apply, and Id is copied last.
		/// </summary>
		protected internal void CopyFromCore(ChartExStyle other) {
			Guard.ArgumentNotNull(other, "ChartExStyle");
			Axis.Value.CopyFrom(other.Axis.Value);
			Axis.Category.CopyFrom(other.Axis.Category);
			Axis.Series.CopyFrom(other.Axis.Series);
			ChartArea.CopyFrom(other.ChartArea);
			PlotArea.CopyFrom(other.PlotArea);
			PlotArea3D.CopyFrom(other.PlotArea3D);
			DataLabel.CopyFrom(other.DataLabel);
			DataLabelCallout.CopyFrom(other.DataLabelCallout);
			DataPoint.Point.CopyFrom(other.DataPoint.Point);
			DataPoint.Point3D.CopyFrom(other.DataPoint.Point3D);
			DataPoint.Line.CopyFrom(other.DataPoint.Line);
			DataPoint.Marker.Style.CopyFrom(other.DataPoint.Marker.Style);
			DataPoint.Wireframe.CopyFrom(other.DataPoint.Wireframe);
			GridlineMajor.CopyFrom(other.GridlineMajor);
			GridlineMinor.CopyFrom(other.GridlineMinor);
			Title.CopyFrom(other.Title);
			AxisTitle.CopyFrom(other.AxisTitle);
			UpBar.CopyFrom(other.UpBar);
			DownBar.CopyFrom(other.DownBar);
			ErrorBar.CopyFrom(other.ErrorBar);
			DataTable.CopyFrom(other.DataTable);
			Legend.CopyFrom(other.Legend);
			Floor.CopyFrom(other.Floor);
			Wall.CopyFrom(other.Wall);
			DropLine.CopyFrom(other.DropLine);
			HighLowLine.CopyFrom(other.HighLowLine);
			LeaderLine.CopyFrom(other.LeaderLine);
			SeriesLine.CopyFrom(other.SeriesLine);
			Trendline.CopyFrom(other.Trendline);
			TrendlineLabel.CopyFrom(other.TrendlineLabel);
			DataPoint.Marker.Symbol = other.DataPoint.Marker.Symbol;
			DataPoint.Marker.Size = other.DataPoint.Marker.Size;
			Id = other.Id;
		}
	}
	/// <summary>
	/// Groups resolved shape, text body and text character properties. The constructor creates all
	/// three for the given document model, and only private setters exist.
	/// </summary>
	public class ChartExActualStyleInfo {
		public ChartExActualStyleInfo(CYMENEX.Office.IDocumentModel documentModel) {
			ShapeProperties = new CYMENEX.Office.Drawing.ShapeProperties(documentModel);
			TextBodyProperties = new CYMENEX.Office.Drawing.DrawingTextBodyProperties(documentModel);
			TextCharacterProperties = new CYMENEX.Office.Drawing.DrawingTextCharacterProperties(documentModel);
		}
		public CYMENEX.Office.Drawing.ShapeProperties ShapeProperties { get; private set; }
		public CYMENEX.Office.Drawing.DrawingTextBodyProperties TextBodyProperties { get; private set; }
		public CYMENEX.Office.Drawing.DrawingTextCharacterProperties TextCharacterProperties { get; private set; }
	}
}
