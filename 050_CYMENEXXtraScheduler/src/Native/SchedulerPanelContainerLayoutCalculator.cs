using System.Drawing;

namespace CYMENEX.XtraScheduler.Native
{
	#region SchedulerPanelContainerLayoutCalculator

	/// <summary>
	/// Splits the scheduler's client area among the view, the date-time scroll bar and the resource
	/// navigator. CreateCalculator always gives the two bars opposite orientations: a vertical
	/// scroll bar pairs with a horizontal navigator container, and the other way round. View bounds
	/// are the client bounds with the scroll bar strip removed first and the navigator strip
	/// removed next. Where the two strips meet, a container that is not IsInFront receives the
	/// other container's CornerSize, while one in front receives 0.
	/// </summary>
	public class SchedulerPanelContainerLayoutCalculator
	{
		readonly SchedulerPanelContainer dateTimeScrollContainer;
		readonly SchedulerPanelContainer resourceNavigatorContainer;

		#region Static Methods

		/// <summary>
		/// A vertical scroll bar gets a vertical container and the navigator a horizontal one; any
		/// other scroll bar type swaps the two.
		/// </summary>
		public static SchedulerPanelContainerLayoutCalculator CreateCalculator(CYMENEX.XtraScheduler.SchedulerControl control)
		{
			if (control.DateTimeScrollBar.ScrollBarType == CYMENEX.XtraEditors.ScrollBarType.Vertical)
				return new SchedulerPanelContainerLayoutCalculator(
					CreateVerticalPanelContainer(control, control.DateTimeScrollBarObject),
					CreateHorizontalPanelContainer(control, control.ResourceNavigator));
			else
				return new SchedulerPanelContainerLayoutCalculator(
					CreateHorizontalPanelContainer(control, control.DateTimeScrollBarObject),
					CreateVerticalPanelContainer(control, control.ResourceNavigator));
		}

		/// <summary>
		/// Strip thickness is the scroll bar's width; the scroll bar containers pass false and the
		/// navigator ones pass true as the third argument.
		/// </summary>
		static SchedulerVerticalPanelContainer CreateVerticalPanelContainer(CYMENEX.XtraScheduler.SchedulerControl control, DateTimeScrollBar dateTimeScrollBar)
		{
			return new SchedulerVerticalPanelContainer(control, dateTimeScrollBar.Visible, false, dateTimeScrollBar.ScrollBar.Width);
		}
		/// <summary>
		/// Thickness is the width of the navigator's calculated minimal size, not its current size.
		/// </summary>
		static SchedulerVerticalPanelContainer CreateVerticalPanelContainer(CYMENEX.XtraScheduler.SchedulerControl control, CYMENEX.XtraScheduler.ResourceNavigator resourceNavigator)
		{
			return new SchedulerVerticalPanelContainer(control, resourceNavigator.Visible, true, resourceNavigator.NavigatorControl.CalcMinimalSize().Width);
		}
		static SchedulerHorizontalPanelContainer CreateHorizontalPanelContainer(CYMENEX.XtraScheduler.SchedulerControl control, DateTimeScrollBar dateTimeScrollBar)
		{
			return new SchedulerHorizontalPanelContainer(control, dateTimeScrollBar.Visible, false, dateTimeScrollBar.ScrollBar.Height);
		}
		static SchedulerHorizontalPanelContainer CreateHorizontalPanelContainer(CYMENEX.XtraScheduler.SchedulerControl control, CYMENEX.XtraScheduler.ResourceNavigator resourceNavigator)
		{
			return new SchedulerHorizontalPanelContainer(control, resourceNavigator.Visible, true, resourceNavigator.NavigatorControl.CalcMinimalSize().Height);
		}

		#endregion

		/// <summary>
		/// Private, so instances come only from CreateCalculator; both containers are fixed for the
		/// calculator's lifetime.
		/// </summary>
		SchedulerPanelContainerLayoutCalculator(SchedulerPanelContainer dateTimeScrollContainer, SchedulerPanelContainer resourceNavigatorContainer)
		{
			this.dateTimeScrollContainer = dateTimeScrollContainer;
			this.resourceNavigatorContainer = resourceNavigatorContainer;
		}

		public Rectangle CalculateViewBounds(Rectangle clientBounds)
		{
			// The scroll bar strip is removed first, and the navigator strip is then removed from
			// what remains.
			return resourceNavigatorContainer.ExcludeBoundsFromClientBounds(dateTimeScrollContainer.ExcludeBoundsFromClientBounds(clientBounds));
		}

		/// <summary>
		/// When the scroll bar container is not in front, the navigator's CornerSize is passed in
		/// as the corner where the two strips meet.
		/// </summary>
		public Rectangle CalculateDateTimeScrollBarBounds(Rectangle clientBounds)
		{
			if (!dateTimeScrollContainer.IsInFront)
				return dateTimeScrollContainer.CalculateBounds(clientBounds, resourceNavigatorContainer.CornerSize);
			else
				return dateTimeScrollContainer.CalculateBounds(clientBounds, 0);
		}

		/// <summary>
		/// Mirrors the scroll bar case with the containers' roles swapped.
		/// </summary>
		public Rectangle CalculateResourceNavigatorBounds(Rectangle clientBounds)
		{
			if (!resourceNavigatorContainer.IsInFront)
				return resourceNavigatorContainer.CalculateBounds(clientBounds, dateTimeScrollContainer.CornerSize);
			else
				return resourceNavigatorContainer.CalculateBounds(clientBounds, 0);
		}

		/// <summary>
		/// Separator bounds are measured against the view bounds, using the same in-front corner
		/// rule.
		/// </summary>
		public Rectangle CalculateViewAndDateTimeScrollBarSeparatorBounds(Rectangle viewBounds)
		{
			if (!dateTimeScrollContainer.IsInFront)
				return dateTimeScrollContainer.CalculateViewAndContainerSeparatorBounds(viewBounds, resourceNavigatorContainer.CornerSize);
			else
				return dateTimeScrollContainer.CalculateViewAndContainerSeparatorBounds(viewBounds, 0);
		}

		public Rectangle CalculateViewAndResourceNavigatorSeparatorBounds(Rectangle viewBounds)
		{
			if(!resourceNavigatorContainer.IsInFront)
				return resourceNavigatorContainer.CalculateViewAndContainerSeparatorBounds(viewBounds, dateTimeScrollContainer.CornerSize);
			else
				return resourceNavigatorContainer.CalculateViewAndContainerSeparatorBounds(viewBounds, 0);
		}

		/// <summary>
		/// Returns the date-time scroll container's CornerSize.
		/// </summary>
		public int CalculateResourceNavigatorCornerSize()
		{
			return dateTimeScrollContainer.CornerSize;
		}
	}

	#endregion
}
