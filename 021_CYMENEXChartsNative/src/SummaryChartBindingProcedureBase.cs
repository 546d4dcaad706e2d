/*
 * Shared base for summary binding. Its container list is the argument followed by the provider's
 * summary members. Each read row yields a summary argument and a value set, which go to the
 * abstract SummarizeRow. AddPoints asks the summary provider to build points from an accumulated
 * item.
 */
namespace CYMENEX.Charts.Native;

using System.Collections.Generic;
using CYMENEX.Data.Browsing;

public abstract class SummaryChartBindingProcedureBase : ChartBindingProcedure
{
	protected SummaryChartBindingProcedureBase(string seriesDataMember, ISeriesFactory seriesTemplate, ISummaryBindingProvider summaryBindingProvider)
		: base(seriesDataMember, seriesTemplate)
	{
		this.summaryBindingProvider = summaryBindingProvider;
		// The summary members are resolved against DataMember once, here, and reused for every
		// AddPoints call.
		this.summaryDataMembers = SummaryBindingHelper.GetSummaryDataMembers(summaryBindingProvider, base.DataMember);
	}

	/// <summary>
	/// A null array from the provider adds nothing. Each point gets the item's tooltip hint before
	/// it is added to the series.
	/// </summary>
	protected void AddPoints(ISeries series, BoundDataItem boundItem)
	{
		IDataPoint[] array = this.summaryBindingProvider.CreatePoints(series, boundItem.Argument, this.summaryDataMembers, boundItem.Values.ToArray(), boundItem.ColorKeys.ToArray());
		if (array != null)
		{
			foreach (IDataPoint dataPoint in array)
			{
				dataPoint.Apply(series, boundItem.ToolTipHint);
				series.AddSeriesPoint(dataPoint);
			}
		}
	}

	/// <summary>
	/// Rows are skipped silently when there are no containers or when the argument maps to null.
	/// The argument is taken from the first container, which CreateDataMemberContainers puts first.
	/// </summary>
	protected override void OnRowWasRead(ISeries series, object dataRow, RowDataReader dataReader)
	{
		if (dataReader.DataMemberContainers.Count == 0)
		{
			return;
		}
		object summaryArgument = SummaryBindingHelper.GetSummaryArgument(dataReader.DataMemberContainers[0].BoxedValue, this.SeriesFactory.SeriesTemplate, this.summaryBindingProvider);
		if (summaryArgument == null)
		{
			return;
		}
		var summaryValues = SummaryBindingHelper.GetSummaryValues(this.summaryBindingProvider, dataReader.DataMemberContainers, dataRow);
		this.SummarizeRow(series, summaryArgument, summaryValues, dataReader);
	}

	protected abstract void SummarizeRow(ISeries series, object argument, DataSourceValuesCore values, RowDataReader dataReader);

	protected override List<IDataMemberContainer> CreateDataMemberContainers()
	{
		var list = new List<IDataMemberContainer>();
		// Passes true where the simple procedure passes the template's ProcessMissingArguments.
		// Each summary member then gets an object container resolved against DataMember.
		this.AddArgumentContainer(list, this.SeriesTemplate.ArgumentScaleType, this.DataAdapter.ArgumentDataMember, true);
		IList<string> summaryDataMembers = BindingHelperCore.GetSummaryDataMembers(this.summaryBindingProvider);
		foreach (string dataMember in summaryDataMembers)
		{
			list.Add(new ObjectDataMemberContainer(CYMENEX.Charts.Native.BindingHelperCore.ConvertToActualDataMember(base.DataMember, dataMember), false));
		}
		return list;
	}

	readonly ISummaryBindingProvider summaryBindingProvider;

	readonly string[] summaryDataMembers;
}
