/*
 * Connects a chart model to an inner hierarchical control for rendering. The constructor asks the
 * subclass for the control and then for a configurator built around it, so both exist before any
 * model change. Each model change reconfigures the control, and RenderChart draws it into the
 * graphics of a matching render context. ModelContainer is a host that reports no client size,
 * services or events and ignores change and invalidate notices.
 */
using System;
using CYMENEX.Charts.Model;
using CYMENEX.TreeMap.Data;

namespace CYMENEX.XtraTreeMap.Native
{
	class ModelContainer : ITreeMapContainer
	{
		#region ITreeMapContainer Members
		ITreeMapEventsListener ITreeMapContainer.EventsListener
		{
			get { return null; }
		}

		bool ITreeMapContainer.DesignMode
		{
			get { return false;}
		}

		System.Drawing.Size ITreeMapContainer.ClientSize
		{
			get { return System.Drawing.Size.Empty; }
		}

		IServiceProvider ITreeMapContainer.ServiceProvider
		{
			get { return null; }
		}

		public IDefaultStyleProvider GetStyleProvider()
		{
			return new TreeMapItemStyleProvider();
		}

		void ITreeMapContainer.Changed()
		{
		}

		void ITreeMapContainer.Changing()
		{
		}

		CYMENEX.XtraPrinting.ComponentExporter ITreeMapContainer.CreateComponentExporter()
		{
			return null;
		}

		void ITreeMapContainer.Invalidate()
		{
		}
		#endregion
	}			

	public abstract class HierarchicalChartController: Controller 
	{
		protected abstract InnerHierarchicalControlBase CreateHierarchicalChart();
		protected abstract HierarchicalChartConfigurator CreateConfigurator(InnerHierarchicalControlBase innerHierarchicalControlBase);

		internal HierarchicalChartConfigurator Configurator { get; }
		internal InnerHierarchicalControlBase HierarchicalChart { get; }
		public HierarchicalChartController()
		{
			HierarchicalChart = CreateHierarchicalChart();
			Configurator = CreateConfigurator(HierarchicalChart);
		}

		#region Controller Members
		protected override void OnModelChanged()
		{
			// ChartModel is cast to HierarchicalChart, so a model of another type throws here.
			Configurator.Configure((HierarchicalChart)ChartModel);
		}

		/// <summary>
		/// Render contexts of other types are ignored. Bounds are truncated to integers, and the
		/// DPI provider is updated before drawing so that the drawing uses it.
		/// </summary>
		public override void RenderChart(IChartRenderContext renderContext)
		{
			var treeMapRenderContext = renderContext as HierarchicalChartRenderContext;
			if (treeMapRenderContext != null)
			{
				var destBounds = treeMapRenderContext.Bounds;
				var destRect = new System.Drawing.Rectangle((int)(destBounds.Left), (int)(destBounds.Top), (int)(destBounds.Width), (int)(destBounds.Height));
				HierarchicalChart.UpdateDpiProvider(treeMapRenderContext.DpiProvider);
				HierarchicalChart.DrawContent(treeMapRenderContext.Graphics, destRect, true);
			}
		}
		#endregion
	}
}
