/*
 * Builds the accessibility and UI Automation tree for the scheduler's range control. The viewport
 * is a list with one item per thumbnail data entry. Each item exposes its interval as its name and
 * its appointment count as its value, and it selects by sending a new range to the controller. The
 * scales pane holds one ruler per controller ruler, and each ruler holds one header per header
 * interval. Children are created in OnChildrenCountChanged from the counts that GetChildrenInfo
 * reports. Each child stores only an index into the view info lists, so it reads the current list
 * entry on every call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using CYMENEX.Accessibility;
using CYMENEX.UIAutomation;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Components.RangeControl {

	#region RangeControlAccessibleViewport

	/// <summary>
	/// List element for the range control's content area, with one child per thumbnail, and the
	/// provider of the Selection pattern.
	/// </summary>
	public class RangeControlAccessibleViewport : ScaleBasedRangeControlAccessibleBase, ISelectionProvider {
		public RangeControlAccessibleViewport(SchedulerControl schedulerControl)
			: base(schedulerControl) {
		}
		/// <summary>
		/// Reports the thumbnail count under "Cells". When there is no client or no thumbnail data
		/// the info stays empty, so no cells are created.
		/// </summary>
		protected override ChildrenInfo GetChildrenInfo() {
			ChildrenInfo childrenInfo = new ChildrenInfo();
			if (Client == null)
				return childrenInfo;
			if (RangeControlAccessibleClient?.ViewInfo?.ThumbnailData != null)
				childrenInfo["Cells"] = RangeControlAccessibleClient.ViewInfo.ThumbnailData.Count;
			return childrenInfo;
		}
		protected override string GetName() {
			return "Viewport";
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.List;
		}
		/// <summary>
		/// Falls back to an empty rectangle when the client or its view info is missing.
		/// </summary>
		public override Rectangle ClientBounds => RangeControlAccessibleClient?.ViewInfo?.ContentBounds ?? Rectangle.Empty;
		/// <summary>
		/// Runs after the base rebuild and adds children in thumbnail order, so child i wraps
		/// ThumbnailData[i]. GetSelection relies on that order.
		/// </summary>
		protected override void OnChildrenCountChanged() {
			base.OnChildrenCountChanged();
			if (Client == null)
				return;
			List<DataItemThumbnailList> thumbnailsData = RangeControlAccessibleClient?.ViewInfo?.ThumbnailData;
			if (thumbnailsData != null)
				for (int i = 0; i < thumbnailsData.Count; i++)
					AddChild(new RangeControlAccessibleThumbnailDataItem(Client, RangeControlAccessibleClient.ViewInfo, i));
		}
		/// <summary>
		/// Hands out the Selection pattern as this object, which implements ISelectionProvider.
		/// </summary>
		protected override object GetPatternProvider(AutomationPattern pattern) {
			switch (pattern) {
				case AutomationPattern.Selection:
					return this;
				default:
					return base.GetPatternProvider(pattern);
			}
		}
		#region ISelectionProvider Members
		/// <summary>
		/// Finds the lowest and highest thumbnail indices whose interval lies within the selected
		/// range, and returns every child between them. For example, with five thumbnails where 1,
		/// 2 and 3 match, first is 1 and last is 3, which gives an array of three providers.
		/// </summary>
		IRawElementProviderSimple[] ISelectionProvider.GetSelection() {
			if (RangeControlAccessibleClient == null)
				return EmptyArray<IRawElementProviderSimple>.Instance;
			DateTime selectionStart = RangeControlAccessibleClient.DataProvider.SelectedRangeStart;
			DateTime selectionEnd = RangeControlAccessibleClient.DataProvider.SelectedRangeEnd;
			List<DataItemThumbnailList> thumbnailList = RangeControlAccessibleClient.ViewInfo.ThumbnailData;
			// The first index starts at Count and the last at 0, so any match pulls both of them
			// to real indices.
			int selectionFirstPosition = thumbnailList.Count;
			int selectionLastPosition = 0;
			for (int i = 0; i < thumbnailList.Count; i++)
				if (RangeControlAccessibleClient.ViewInfo.SelectedRangeContainsInterval(thumbnailList[i].Interval)) {
					selectionFirstPosition = Math.Min(selectionFirstPosition, i);
					selectionLastPosition = Math.Max(selectionLastPosition, i);
				}
			if (selectionFirstPosition <= selectionLastPosition) {
				// The array size is inclusive of both ends; indices 1 to 3 give 3 - 1 + 1 = 3
				// entries.
				IRawElementProviderSimple[] selection = new IRawElementProviderSimple[selectionLastPosition - selectionFirstPosition + 1];
				for (int i = selectionFirstPosition, selIdx = 0; i <= selectionLastPosition; i++, selIdx++)
					selection[selIdx] = this.Children[i].AutomationElementProvider;
				return selection;
			}
			return EmptyArray<IRawElementProviderSimple>.Instance;
		}
		bool ISelectionProvider.CanSelectMultiple { get { return true; } }
		bool ISelectionProvider.IsSelectionRequired { get { return true; } }
		#endregion
	}

	#endregion 

	#region RangeControlAccessibleThumbnailDataItem

	/// <summary>
	/// A single thumbnail cell of the viewport. It reports its interval and appointment count, and
	/// it changes the selected range through the controller.
	/// </summary>
	public class RangeControlAccessibleThumbnailDataItem : BaseAccessible, ISelectionItemProvider {
		SchedulerControl SchedulerControl { get; set; }
		ScaleBasedRangeControlViewInfo ViewInfo { get; set; }
		public int ThumbnailIndex { get; protected set; }
		public RangeControlAccessibleThumbnailDataItem(SchedulerControl scheduler, ScaleBasedRangeControlViewInfo viewInfo, int i) {
			this.SchedulerControl = scheduler;
			this.ViewInfo = viewInfo;
			this.ThumbnailIndex = i;
		}
		public override Rectangle ClientBounds {
			get {
				if (ViewInfo == null)
					return Rectangle.Empty;
				// Takes the horizontal extent from this index's content rectangle in the last
				// ruler and the vertical extent from the whole content area. This assumes the last
				// ruler has a content rectangle per thumbnail.
				Rectangle headerRect = ViewInfo.RulerViewInfos.Last().ContentRects[ThumbnailIndex];
				Rectangle clContent = ViewInfo.ContentBounds;
				return new Rectangle(headerRect.X, clContent.Y, headerRect.Width, clContent.Height);
			}
		}
		protected override string GetName() {
			if (ViewInfo == null)
				return null;
			TimeInterval interval = ViewInfo.ThumbnailData[ThumbnailIndex].Interval;
			// The name is the interval's start and end written as long date strings joined by " -
			// ".
			return interval.Start.ToLongDateString() + " - " + interval.End.ToLongDateString();
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.ListItem;
		}
		public override string Value {
			get {
				if (ViewInfo == null)
					return null;
				return ViewInfo.ThumbnailData[ThumbnailIndex].AppointmentCount.ToString();
			}
		}
		protected override void DoDefaultAction() {
			// The null-conditional guards only ViewInfo; the hit interval is set to this
			// thumbnail's interval.
			ViewInfo?.ScaleBasedClient.Controller.SetHitInterval(ViewInfo.ThumbnailData[ThumbnailIndex].Interval);
		}
		protected override string GetDefaultAction() {
			return "Click";
		}
		protected override object GetPatternProvider(AutomationPattern pattern) {
			switch (pattern) {
				case AutomationPattern.SelectionItemPattern:
					return this;
				default:
					return base.GetPatternProvider(pattern);
			}
		}
		protected override AccessibleStates GetState() {
			AccessibleStates state = base.GetState();
			if (((ISelectionItemProvider)this).IsSelected)
				state |= AccessibleStates.Selected;
			return state;
		}
		#region ISelectionItemProvider Members
		/// <summary>
		/// Replaces the whole selected range with this thumbnail's interval.
		/// </summary>
		void ISelectionItemProvider.Select() {
			if (ViewInfo == null)
				return;
			DataItemThumbnailList dataItem = ViewInfo.ThumbnailData[ThumbnailIndex];
			ViewInfo.ScaleBasedClient.Controller.OnRangeChanged(dataItem.Interval.Start, dataItem.Interval.End);
		}
		/// <summary>
		/// Widens the selection to the union of the current range and this interval. For example, a
		/// range from 3 to 5 with a thumbnail from 6 to 7 becomes 3 to 7, and a thumbnail inside
		/// the range leaves it unchanged.
		/// </summary>
		void ISelectionItemProvider.AddToSelection() {
			if (ViewInfo == null)
				return;
			DataItemThumbnailList dataItem = ViewInfo.ThumbnailData[ThumbnailIndex];
			ScaleBasedRangeControlController controller = ViewInfo.ScaleBasedClient.Controller;
			DateTime start = ViewInfo.ScaleBasedClient.DataProvider.SelectedRangeStart;
			DateTime end = ViewInfo.ScaleBasedClient.DataProvider.SelectedRangeEnd;
			if (dataItem.Interval.Start < start)
				start = dataItem.Interval.Start;
			if (dataItem.Interval.End > end)
				end = dataItem.Interval.End;
			controller.OnRangeChanged(start, end);
		}
		/// <summary>
		/// Trims the selection only where this thumbnail touches an edge. A matching start moves to
		/// the thumbnail's end, and a matching end moves to the thumbnail's start. For example, a
		/// range from 0 to 10 with a thumbnail from 0 to 2 becomes 2 to 10, while a thumbnail from
		/// 4 to 6 changes nothing.
		/// </summary>
		void ISelectionItemProvider.RemoveFromSelection() {
			if (ViewInfo == null)
				return;
			DataItemThumbnailList dataItem = ViewInfo.ThumbnailData[ThumbnailIndex];
			ScaleBasedRangeControlController controller = ViewInfo.ScaleBasedClient.Controller;
			DateTime start = ViewInfo.ScaleBasedClient.DataProvider.SelectedRangeStart;
			if (dataItem.Interval.Start == start)
				start = dataItem.Interval.End;
			DateTime end = ViewInfo.ScaleBasedClient.DataProvider.SelectedRangeEnd;
			if (dataItem.Interval.End == end)
				end = dataItem.Interval.Start;
			// If the thumbnail spans the whole range, start and end cross (10 and 0 in the
			// example), so they are swapped so that the controller receives the earlier value
			// first.
			if (start < end)
				controller.OnRangeChanged(start, end);
			else
				controller.OnRangeChanged(end, start);
		}
		/// <summary>
		/// False when the view info has been cleared.
		/// </summary>
		bool ISelectionItemProvider.IsSelected {
			get {
				return ViewInfo?.SelectedRangeContainsInterval(ViewInfo.ThumbnailData[ThumbnailIndex].Interval) ?? false;
			}
		}
		IRawElementProviderSimple ISelectionItemProvider.SelectionContainer {
			get { return this.SchedulerControl?.AccessibleViewport?.AutomationElementProvider; }
		}
		
		/// <summary>
		/// Drops the references to the scheduler and view info before base disposal, so that later
		/// calls take the null branches.
		/// </summary>
		public override void Dispose() {
			this.SchedulerControl = null;
			this.ViewInfo = null;
			base.Dispose();
		}

		#endregion
	}

	#endregion 

	#region RangeControlAccessibleRulers

	/// <summary>
	/// Pane that groups one accessible ruler per controller ruler.
	/// </summary>
	public class RangeControlAccessibleRulers : ScaleBasedRangeControlAccessibleBase {
		#region Fields
		/// <summary>
		/// Starts empty and is replaced with a new array on each rebuild.
		/// </summary>
		RangeControlAccessibleRuler[] rulers = EmptyArray<RangeControlAccessibleRuler>.Instance;
		#endregion

		public RangeControlAccessibleRulers(SchedulerControl schedulerControl)
			: base(schedulerControl) {
		}
		protected override ChildrenInfo GetChildrenInfo() {
			ChildrenInfo childrenInfo = new ChildrenInfo();
			if (Controller != null)
				childrenInfo["Rulers"] = Controller.RulerCount;
			return childrenInfo;
		}
		/// <summary>
		/// Creates RulerCount rulers, keeps them in the array and adds each one as a child in index
		/// order.
		/// </summary>
		protected override void OnChildrenCountChanged() {
			base.OnChildrenCountChanged();
			if (Controller != null) {
				rulers = new RangeControlAccessibleRuler[Controller.RulerCount];
				for (int i = 0; i < Controller.RulerCount; i++)
					AddChild(rulers[i] = new RangeControlAccessibleRuler(Client, i));
			}
		}
		public override Rectangle ClientBounds {
			get { return RangeControlAccessibleClient?.ViewInfo.RulerAreaBounds ?? Rectangle.Empty; }
		}
		protected override string GetName() {
			return "Scales";
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Pane;
		}
	}
	#endregion 

	#region RangeControlAccessibleRuler

	/// <summary>
	/// One time-scale ruler, whose children are the header cells of the ruler view info at
	/// RulerIndex.
	/// </summary>
	public class RangeControlAccessibleRuler : ScaleBasedRangeControlAccessibleBase {
		#region Properties
		int RulerIndex { get; }
		#endregion

		public RangeControlAccessibleRuler(SchedulerControl client, int rulerIdx)
			: base(client) {
			this.RulerIndex = rulerIdx;
		}
		public override Rectangle ClientBounds {
			get { return RangeControlAccessibleClient?.ViewInfo.RulersBounds[RulerIndex] ?? Rectangle.Empty; }
		}
		/// <summary>
		/// Reports the header count of this ruler. The info stays empty when there is no client or
		/// no ruler view infos.
		/// </summary>
		protected override ChildrenInfo GetChildrenInfo() {
			ChildrenInfo childrenInfo = new ChildrenInfo();
			if (RangeControlAccessibleClient != null && RangeControlAccessibleClient.ViewInfo.RulerViewInfos != null) {
				RangeControlRulerViewInfo rvi = RangeControlAccessibleClient.ViewInfo.RulerViewInfos[RulerIndex];
				childrenInfo["Headers"] = rvi.HeaderIntervals.Count;
			}
			return childrenInfo;
		}
		/// <summary>
		/// Passes the same ruler view info to each header, so that header i reads entry i of its
		/// captions, rectangles and intervals.
		/// </summary>
		protected override void OnChildrenCountChanged() {
			base.OnChildrenCountChanged();
			if (RangeControlAccessibleClient != null) {
				RangeControlRulerViewInfo rvi = RangeControlAccessibleClient.ViewInfo.RulerViewInfos[RulerIndex];
				for (int i = 0; i < rvi.HeaderIntervals.Count; i++)
					AddChild(new RangeControlAccessibleScaleHeader(RangeControlAccessibleClient, rvi, i));
			}
		}
		protected override string GetName() {
			return "TimeScale";
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Pane;
		}
		protected override AutomationControlType? GetAutomationControlType() {
			return AutomationControlType.Header;
		}
	}
	#endregion 

	#region RangeControlAccessibleScaleHeader

	/// <summary>
	/// A single header cell of a ruler. Its caption is the name, its interval text is the value,
	/// and clicking it targets its interval.
	/// </summary>
	public class RangeControlAccessibleScaleHeader : BaseAccessible {
		#region Properties
		RangeControlRulerViewInfo ViewInfo { get; set; }
		protected ScaleBasedRangeControlClient Client { get; private set; }
		int HeaderIndex { get; }
		#endregion
		public RangeControlAccessibleScaleHeader(ScaleBasedRangeControlClient rangeControlAccessibleClient, RangeControlRulerViewInfo vi, int headerIdx) {
			this.ViewInfo = vi;
			this.HeaderIndex = headerIdx;
			this.Client = rangeControlAccessibleClient;
		}
		public override Rectangle ClientBounds {
			// Returns an empty rectangle when the index is past the available header rectangles.
			get { return ViewInfo != null && ViewInfo.HeaderRects.Count > HeaderIndex ? ViewInfo.HeaderRects[HeaderIndex] : Rectangle.Empty; }
		}
		protected override string GetName() {
			return ViewInfo?.HeaderCaptions[HeaderIndex];
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.ColumnHeader;
		}
		public override string Value {
			get {
				return ViewInfo?.HeaderIntervals[HeaderIndex].ToString();
			}
		}
		/// <summary>
		/// Sends the header's interval to the controller as the hit interval.
		/// </summary>
		protected override void DoDefaultAction() {
			if (ViewInfo != null)
				Client.Controller.SetHitInterval(ViewInfo.HeaderIntervals[HeaderIndex]);
		}
		protected override string GetDefaultAction() {
			return "Click";
		}
		/// <summary>
		/// Clears the client and view info so that later calls see a null ViewInfo.
		/// </summary>
		public override void Dispose() {
			this.Client = null;
			this.ViewInfo = null;
			base.Dispose();
		}
	}
	#endregion 
}
