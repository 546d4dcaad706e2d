/*
 * Groups each chart pane with the X and Y axes it shows. PaneAxesContainerRepository walks the
 * series list and binds every XY series' pane to that series' X and Y axes. Separate-pane
 * indicators bind their own pane to the series X axis and the indicator's Y axis. Any axis no
 * series used is appended to one pane. The axes in each pane are ordered as in the full axis
 * lists, and the first X and first Y axis act as that pane's primary axes. Secondary axes are
 * gathered from every pane that shares those primaries, and the containers are kept sorted by pane
 * index.
 */
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Data;

namespace CYMENEX.Charts.Native;

public class PaneAxesContainer: IPaneAxesContainer {
	private readonly IPane pane;
	private readonly PaneAxesManager axesManager;

	private readonly AxisContainer axisContainerX;
	private readonly AxisContainer axisContainerY;

	public IPane Pane {get { return pane; }}
	public IZoomablePane ZoomablePane { get { return pane as IZoomablePane;} }

	public IList<IAxisData> AxesX => axisContainerX.Axes;
	public IList<IAxisData> AxesY => axisContainerY.Axes;

	public IList<IAxisData> SecondaryAxesX => axisContainerX.SecondaryAxes;
	public IList<IAxisData> SecondaryAxesY => axisContainerY.SecondaryAxes;

	public IList<IAxisData> TotalSecondaryAxesX => axisContainerX.TotalSecondaryAxes;
	public IList<IAxisData> TotalSecondaryAxesY => axisContainerY.TotalSecondaryAxes;

	public IAxisData PrimaryAxisX => axisContainerX.PrimaryAxis;
	public IAxisData PrimaryAxisY => axisContainerY.PrimaryAxis;

	/// <summary>
	/// A PaneAxesManager is created only for panes that implement IZoomablePane, so GetManager
	/// returns null otherwise. The manager is built before the chained constructors assign
	/// axisContainerX and axisContainerY. Used alone, this constructor leaves both axis containers
	/// null.
	/// </summary>
	public PaneAxesContainer(IPane pane) {
		this.pane = pane;
		if (ZoomablePane != null) {
			axesManager = new PaneAxesManager(this, ZoomablePane);
		}
	}

	public PaneAxesContainer(IPane pane, IList<IAxisData> axesX, IList<IAxisData> axesY, IList<IAxisData> allSecondaryAxesX, IList<IAxisData> allSecondaryAxesY) : this(pane) {
		axisContainerX = new AxisContainer(axesX, allSecondaryAxesX);
		axisContainerY = new AxisContainer(axesY, allSecondaryAxesY);
	}

	/// <summary>
	/// Convenience form for one X and one Y axis with no secondary axes.
	/// </summary>
	public PaneAxesContainer(IPane pane, IAxisData axisX, IAxisData axisY) : this(pane, new List<IAxisData> { axisX}, new List<IAxisData> { axisY }, new List<IAxisData>(), new List<IAxisData>())  {
	}

	/// <summary>
	/// Does nothing for panes that are not zoomable.
	/// </summary>
	public void RangeLimitsUpdated() {
		if (ZoomablePane != null)
			ZoomablePane.RangeLimitsUpdated();
	}

	public PaneAxesManager GetManager() {
		return axesManager;
	}

	/// <summary>
	/// Lazily yields AxesX in order, then AxesY; Z axes of the 3D subclass are not included.
	/// </summary>
	public IEnumerable<IAxisData> Axes {
		get {
			foreach(IAxisData axis in AxesX)
				yield return axis;

			foreach(IAxisData axis in AxesY)
				yield return axis;
		}
	}

	public virtual IEnumerable<AxisContainer> AxisContainers {
		get {
			yield return axisContainerX;
			yield return axisContainerY;
		}
	}
}

public class PaneAxesContainer3D : PaneAxesContainer {
	private readonly AxisContainer axisContainerZ;

	/// <summary>
	/// Builds a new list on each call, holding the X and Y containers from the base and then Z.
	/// </summary>
	public override IEnumerable<AxisContainer> AxisContainers {
		get {
			var containers = new List<AxisContainer>(base.AxisContainers);
			containers.Add(axisContainerZ);
			return containers;
		}
	}

	public PaneAxesContainer3D(IPane pane, IList<IAxisData> axesX, IList<IAxisData> axesY, IList<IAxisData> axesZ, IList<IAxisData> allSecondaryAxesX, IList<IAxisData> allSecondaryAxesY,
		IList<IAxisData> allSecondaryAxesZ) : base(pane, axesX, axesY, allSecondaryAxesX, allSecondaryAxesY) {
		this.axisContainerZ = new AxisContainer(axesZ, allSecondaryAxesZ);
	}
	public PaneAxesContainer3D(IPane pane, IAxisData axisX, IAxisData axisY, IAxisData axisZ) : this(pane, new List<IAxisData> { axisX }, new List<IAxisData> { axisY }, new List<IAxisData> { axisZ }, new List<IAxisData>(), new List<IAxisData>(), new List<IAxisData>()) {
	}

}

public class PaneAxesContainerRepository {
	class PaneComparer: IComparer<IPane> {
		public PaneComparer(){ }
		/// <summary>
		/// Panes with the same PaneIndex compare as equal, so adding a second one to the
		/// repository's SortedList throws.
		/// </summary>
		public int Compare(IPane x, IPane y){
			return x.PaneIndex.CompareTo(y.PaneIndex);
		}
	}

	class PaneAxisComparer: IComparer<IAxisData> {
		private readonly IList<IAxisData> axisList;
		public PaneAxisComparer(IList<IAxisData> axisList){
			this.axisList = axisList;
		}
		/// <summary>
		/// Orders axes by their position in the full list, so the primary axis at index 0 comes
		/// first. An axis missing from the list gets index -1 and sorts ahead of all others.
		/// </summary>
		public int Compare(IAxisData x, IAxisData y){
			return axisList.IndexOf(x).CompareTo(axisList.IndexOf(y));
		}
	}

	private readonly SortedList<IPane, PaneAxesContainer> repository;


	public IList<PaneAxesContainer> Values => repository.Values;

	public PaneAxesContainerRepository(IAxisData primaryAxisX, IAxisData primaryAxisY, IEnumerable<IAxisData> secondaryAxesX, IEnumerable<IAxisData> secondaryAxesY, IList<IPane> actualPanes, IEnumerable<IRefinedSeries> seriesList) {
		repository = new SortedList<IPane, PaneAxesContainer>(new PaneComparer());
		IList<IAxisData> allAxesX = CreateAxesList(primaryAxisX, secondaryAxesX);
		IList<IAxisData> allAxesY = CreateAxesList(primaryAxisY, secondaryAxesY);
		PaneAxesDictionary paneAxesDictionary = MappingPaneToAxesViaSeries(allAxesX, allAxesY, actualPanes, seriesList);
		foreach(IPane pane in paneAxesDictionary.Keys) {
			// The first X and first Y axis after sorting are taken as the pane's primaries. A pane
			// lacking either gets no secondary axes.
			AxesList allSecondaryAxes = paneAxesDictionary[pane].AxesX.Count > 0 && paneAxesDictionary[pane].AxesY.Count > 0
				? paneAxesDictionary.GetAllBoundedSecondaryAxes(paneAxesDictionary[pane].AxesX[0], paneAxesDictionary[pane].AxesY[0])
				: AxesList.Empty;
			var container = new PaneAxesContainer(pane, paneAxesDictionary[pane].AxesX, paneAxesDictionary[pane].AxesY, allSecondaryAxes.AxesX, allSecondaryAxes.AxesY);
			repository.Add(pane, container);
		}
	}

	/// <summary>
	/// The primary axis is always at index 0, which the primary-first sort relies on.
	/// </summary>
	IList<IAxisData> CreateAxesList(IAxisData primaryAxis, IEnumerable<IAxisData> secondaryAxis) {
		var axes = new List<IAxisData>();
		axes.Add(primaryAxis);
		axes.AddRange(secondaryAxis);
		return axes;
	}

	private PaneAxesDictionary MappingPaneToAxesViaSeries(IList<IAxisData> axesX, IList<IAxisData> axesY, IList<IPane> actualPanes, IEnumerable<IRefinedSeries> seriesList) {
		var axesDictionary = new PaneAxesDictionary(axesX, axesY);
		foreach(IRefinedSeries registeredSeries in seriesList) {
			// Series whose view is not an XY view contribute no axes and are skipped.
			if(!(registeredSeries.SeriesView is IXYSeriesView xySeriesView))
				continue;
			axesDictionary.BindAxisToPane(xySeriesView.Pane, xySeriesView.AxisXData, xySeriesView.AxisYData);
			List<ISeparatePaneIndicator> separatePaneIndicators = xySeriesView.GetSeparatePaneIndicators();
			if(separatePaneIndicators == null)
				continue;
			// Indicators on the series' own pane are skipped, so their Y axes are not bound there.
			foreach(ISeparatePaneIndicator separatePane in separatePaneIndicators)
				if(separatePane.Pane != xySeriesView.Pane)
				axesDictionary.BindAxisToPane(separatePane.Pane, xySeriesView.AxisXData, separatePane.AxisYData);
		}
		// If no series bound any pane, the first actual pane gets an entry without axes, since
		// null axes are never added. BindUnboundedAxes then gives it every axis.
		if(axesDictionary.Count == 0 && actualPanes.Count > 0)
			axesDictionary.BindAxisToPane(actualPanes[0], null, null);
		// Sorting runs before unbound axes are appended, so those axes follow the sorted ones in
		// their original list order.
		axesDictionary.SortAxesInPanes(new PaneAxisComparer(axesX), new PaneAxisComparer(axesY));
		axesDictionary.BindUnboundedAxes();
		return axesDictionary;
	}

	public PaneAxesContainer GetContainer(IPane pane) {
		PaneAxesContainer container;
		// Returns null for a pane that has no container.
		return repository.TryGetValue(pane, out container)? container: null;
	}

	public void UpdateRanges() {
		foreach(PaneAxesContainer container in Values)
			container.RangeLimitsUpdated();
	}

	struct AxesList: ICloneable {
		private readonly List<IAxisData> axesX;
		private readonly List<IAxisData> axesY;
			
		public List<IAxisData> AxesX => this.axesX;
		public List<IAxisData> AxesY => this.axesY;

		public AxesList(List<IAxisData> axesX, List<IAxisData> axesY) {
			this.axesX = axesX;
			this.axesY = axesY;
		}

		#region ICloneable
		public object Clone() {
			return new AxesList(new List<IAxisData>(AxesX), new List<IAxisData>(AxesY));
		}
		#endregion ICloneable

		/// <summary>
		/// BindAxisToPane clones this shared instance so each pane gets its own lists.
		/// </summary>
		public static AxesList Empty = new AxesList(new List<IAxisData>(), new List<IAxisData>());
	}
	class PaneAxesDictionary: Dictionary<IPane, AxesList> {
		private readonly IList<IAxisData> unboundedAxesX;
		private readonly IList<IAxisData> unboundedAxesY;

		public PaneAxesDictionary(IList<IAxisData> allAxesX, IList<IAxisData> allAxesY) {
			this.unboundedAxesX = new List<IAxisData>(allAxesX);
			this.unboundedAxesY = new List<IAxisData>(allAxesY);
		}

		/// <summary>
		/// Null axes are never added and duplicates are skipped. Each passed axis also leaves the
		/// unbound lists; removing null or an already bound axis has no effect.
		/// </summary>
		public void BindAxisToPane(IPane pane, IAxisData axisDataX, IAxisData axisDataY) {
			if(!this.ContainsKey(pane))
				this.Add(pane, (AxesList)AxesList.Empty.Clone());
			if(!this[pane].AxesX.Contains(axisDataX) && axisDataX != null)
				this[pane].AxesX.Add(axisDataX);
			if(!this[pane].AxesY.Contains(axisDataY) && axisDataY != null)
				this[pane].AxesY.Add(axisDataY);
			unboundedAxesX.Remove(axisDataX);
			unboundedAxesY.Remove(axisDataY);
		}
		/// <summary>
		/// Appends every still-unbound axis to the first entry the dictionary enumerates. Nothing
		/// happens when no pane was bound.
		/// </summary>
		public void BindUnboundedAxes() {
			if(Count == 0)
				return;
			IPane firstPane = this.First().Key;
			this[firstPane].AxesX.AddRange(unboundedAxesX);
			this[firstPane].AxesY.AddRange(unboundedAxesY);
		}

		public void SortAxesInPanes(IComparer<IAxisData> forAxesX, IComparer<IAxisData> forAxesY) {
			foreach(IPane pane in this.Keys) {
				this[pane].AxesX.Sort(forAxesX);
				this[pane].AxesY.Sort(forAxesY);
			}
		}

		/// <summary>
		/// Unions the X axes of every pane whose first X axis is primaryAxisX, and likewise for Y,
		/// then removes the primaries. Example: panes with X axes [P, S1], [P, S2] and [Q, S3] give
		/// secondary X axes {S1, S2}. The result follows hash set order, not the axis list order.
		/// </summary>
		public AxesList GetAllBoundedSecondaryAxes(IAxisData primaryAxisX, IAxisData primaryAxisY) {
			HashSet<IAxisData> secondaryX = new HashSet<IAxisData>();
			HashSet<IAxisData> secondaryY = new HashSet<IAxisData>();
			foreach(IPane pane in Keys) {
				if(primaryAxisX != null && this[pane].AxesX[0] == primaryAxisX)
					secondaryX.UnionWith(this[pane].AxesX);
				if(primaryAxisY != null && this[pane].AxesY[0] == primaryAxisY)
					secondaryY.UnionWith(this[pane].AxesY);
			}
			secondaryX.Remove(primaryAxisX);
			secondaryY.Remove(primaryAxisY);
			return new AxesList(secondaryX.ToList(), secondaryY.ToList());
		}
	}
}
