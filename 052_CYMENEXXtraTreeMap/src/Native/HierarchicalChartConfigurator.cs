/*
 * Copies a chart model's settings onto an inner hierarchical control: palette, label formatter,
 * data adapter, plot appearance, titles and legend. Configure is the single entry point. It does
 * nothing for a null model and skips the colorizer when the model has no palette. Subclasses
 * supply the data adapter, the colorizer and the final configuration; ConfigureCore runs last,
 * after every other setting has been applied.
 */
using CYMENEX.Charts;
using CYMENEX.Charts.Model;
using CYMENEX.Charts.Model.Helpers;

namespace CYMENEX.XtraTreeMap.Native
{
	public abstract class HierarchicalChartConfigurator
	{
		public InnerHierarchicalControlBase HierarchicalChart { get; }

		public HierarchicalChartConfigurator(InnerHierarchicalControlBase hierarchicalChart)
		{
			HierarchicalChart = hierarchicalChart;
		}

		/// <summary>
		/// Builds a palette from the model's entry colors in order. It also passes whether the data
		/// adapter has group data, so the subclass can choose its colorizer from both.
		/// </summary>
		void ConfigColorizer(HierarchicalChart hierarchicalChartModel)
		{
			var palette = new Palette();
			foreach (var paletteEntry in hierarchicalChartModel.Palette.Entries)
				palette.Add(paletteEntry.Color.ToColor());
			SetColorizer(hierarchicalChartModel, palette, hierarchicalChartModel.DataAdapter.HasGroupData);
		}

		/// <summary>
		/// Rebuilds the title collection from scratch. Lines are joined with newline separators,
		/// and a null Lines array gives empty text. The font falls back to the title's default when
		/// the helper returns null. Text color and indent are copied only when an appearance is
		/// given.
		/// </summary>
		void ConfigureTitles(TitleCollection titles, ChartTitleCollection model, ChartTitleAppearance appearance)
		{
			titles.Clear();
			foreach (ChartTitle ctitle in model)
			{
				CYMENEX.XtraTreeMap.Title title = new CYMENEX.XtraTreeMap.Title();

				string text = string.Empty;
				string[] titleLines = ctitle.Lines;
				if (titleLines != null)
				{
					foreach (string line in titleLines)
					{
						text += line;
						if (line != titleLines[titleLines.Length - 1])
							text += "\n";
					}
				}
				title.Text = text;
				title.IsOverlay = ctitle.IsOverlay;
				title.DXFont = FontConfiguratorHelper.ConfigureDXFont(ctitle.Font, title.DXFont.Name) ?? title.DXFont;
				if (appearance != null)
				{
				   title.TextColor = appearance.TextColor.ToColor();
				   title.Indent = appearance.Indent;
				}
				titles.Add(title);
			}
		}
		public void Configure(HierarchicalChart model)
		{
			if (model == null)
				return;

			if (model.Palette != null)
				ConfigColorizer(model);

			HierarchicalChart.LabelFormatter = new ModelSupportLabelFormatter(model.LabelFormatter);
			SetDataAdapter(model);
			ApplyPlotAppearance(model.PlotAppearance);
			ConfigureTitles(HierarchicalChart.Titles, model.Titles, model.PlotAppearance?.TitleAppearance);
			ConfigureLegend(model.Legend, model.LegendAppearance);
			// Selection is set to None here regardless of the model.
			HierarchicalChart.SelectionMode = ElementSelectionMode.None;
			ConfigureCore(model);
		}
		/// <summary>
		/// A null appearance leaves the chart untouched. Otherwise the border is shown exactly when
		/// the model has a border object, and its thickness and color are copied only then.
		/// </summary>
		void ApplyPlotAppearance(ChartAppearance plotAppearance)
		{
			if (plotAppearance == null)
				return;
            HierarchicalChart.BackColor = plotAppearance.BackColor.ToColor();

            bool borderIsNotNull = plotAppearance.Border != null;       
            HierarchicalChart.BorderOptions.Visible = borderIsNotNull;
            if(borderIsNotNull)
            {
                HierarchicalChart.BorderOptions.Thickness = plotAppearance.Border.Thickness;
                HierarchicalChart.BorderOptions.Color = plotAppearance.Border.Color.ToColor();
            }
        }

		/// <summary>
		/// Legends are cleared first, so a null legend model leaves the chart with no legend.
		/// Otherwise one ColorListLegend is added with its title hidden. Horizontal orientation
		/// maps to left-to-right, and any other orientation to top-to-bottom. Border width resets
		/// to 0, and an empty model border color keeps the legend's own color.
		/// </summary>
		void ConfigureLegend(CYMENEX.Charts.Model.Legend legendModel, LegendAppearance appearance)
		{
			HierarchicalChart.Legends.Clear();
			if (legendModel != null)
			{
				LegendBase legend = new ColorListLegend();
				legend.Visible = true;
				legend.HorizontalAlignment = LegendPositionConverter.ConverterToHorizontalAlignment(legendModel.LegendPosition, legendModel.Overlay);
				legend.VerticalAlignment = LegendPositionConverter.ConverterToVerticalAlignment(legendModel.LegendPosition, legendModel.Overlay);
				legend.Direction = legendModel.Orientation == LegendOrientation.Horizontal ? LegendDirection.LeftToRight : LegendDirection.TopToBottom;

				Border border = legendModel.Border;
				
				legend.BorderWidth = 0;
				if(border != null)
				{
					if (border.Color != ColorARGB.Empty)
						legend.BorderColor = border.Color.ToColor();
					legend.BorderWidth = border.Thickness;
				}
				if(appearance != null)
				{
					legend.BackColor = appearance.BackColor.ToColor();
					legend.TextColor = appearance.TextColor.ToColor();
				}
				legend.Title.Visible = false;
				CYMENEX.Drawing.DXFont dxFont = FontConfiguratorHelper.ConfigureDXFont(legendModel.Font, legend.DXFont.Name);
				if(dxFont != null)
					legend.DXFont = dxFont; 
				HierarchicalChart.Legends.Add(legend);
			}
		}
		protected abstract void SetDataAdapter(HierarchicalChart model);
		protected abstract void SetColorizer(HierarchicalChart treeMapModel, Palette palette, bool hasGroupData);
		protected abstract void ConfigureCore(HierarchicalChart model);
	}
}
