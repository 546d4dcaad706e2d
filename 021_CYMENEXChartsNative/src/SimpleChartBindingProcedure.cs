/*
 * Binds each accepted data row to exactly one point in its series. Argument and value containers
 * are built from the series template, and OnRowWasRead adds a point as each row is read, so
 * OnDataWereRead has nothing left to do. AddBoundPoint binds a single later row into an existing
 * series matched by tag, without creating new series.
 */
namespace CYMENEX.Charts.Native;

using System.Collections.Generic;
using CYMENEX.Data.Browsing;

public class SimpleChartBindingProcedure : ChartBindingProcedure
{
	/// <summary>
	/// The order is first argument, then second argument for two-argument series, then values. The
	/// base binding reads the first container as the row member, so the first argument must stay
	/// first.
	/// </summary>
	protected override List<IDataMemberContainer> CreateDataMemberContainers()
	{
		var list = new List<IDataMemberContainer>();
		this.AddArgumentContainer(list, this.SeriesTemplate.ArgumentScaleType, this.DataAdapter.ArgumentDataMember, this.SeriesTemplate.ProcessMissingArguments);
		if (this.SeriesTemplate.IsTwoArgumentsSeries)
		{
			this.AddArgumentContainer(list, this.SeriesTemplate.ArgumentScaleType2, this.DataAdapter.ArgumentDataMember2, this.SeriesTemplate.ProcessMissingArguments);
		}
		IList<string> list2 = this.DataAdapter.GetSeriesValueDataMembers();
		this.AddValueContainers(list, this.SeriesTemplate.ValueScaleType, list2, this.SeriesTemplate.ProcessMissingValues);
		return list;
	}

	/// <summary>
	/// The series must implement ISeriesPointFactory, or the cast throws. Every point uses the one
	/// template container built in the constructor.
	/// </summary>
	void AddPoint(ISeries series, object dataRow, RowDataReader dataReader)
	{
		IDataPoint dataPoint = ((ISeriesPointFactory)series).CreateSeriesPoint(series, dataRow, this.templateContainer, dataReader);
		series.AddSeriesPoint(dataPoint);
	}

	/// <summary>
	/// Returns the first series whose Tag equals tag, or null. The caller has already checked that
	/// tag is not null.
	/// </summary>
	ISeries GetSeries(IList<ISeries> autocreatedSeries, object tag)
	{
		foreach (ISeries series in autocreatedSeries)
		{
			if (tag.Equals(series.Tag))
			{
				return series;
			}
		}
		return null;
	}

	protected override void OnRowWasRead(ISeries series, object dataRow, RowDataReader dataReader)
	{
		this.AddPoint(series, dataRow, dataReader);
	}

	protected override void OnDataWereRead()
	{
	}

	public ISeries AddBoundPoint(IList<ISeries> autocreatedSeries, int index)
	{
		ISeries series = null;
		string actualSeriesDataMember = this.ActualSeriesDataMember;
		DataBrowser listBrowser = BindingHelperCore.CreateListBrowser(base.BindingEnvironment, actualSeriesDataMember);
		// Without cached updates only the last row is accepted, as for an append. With cached
		// updates any index from 1 to Count minus 1 is accepted, but 0 is not. Example, Count 5:
		// uncached accepts 4 only, cached accepts 1 to 4.
		bool flag = this.allowCachedUpdates ? index > 0 && index <= listBrowser.Count - 1 : index == listBrowser.Count - 1;
		if (flag)
		{
			DataBrowser dataBrowser = base.BindingEnvironment.GetDataBrowser(actualSeriesDataMember, true);
			RowDataReader rowDataReader = this.CreateDataReader();
			if (rowDataReader != null && listBrowser != null && dataBrowser != null && rowDataReader.CreateBrowsers(base.BindingEnvironment))
			{
				// The position is restored after the single row is read.
				int position = listBrowser.Position;
				listBrowser.Position = index;
				object current = dataBrowser.Current;
				object current2 = listBrowser.Current;
				if (BindingHelperCore.IsFit(this.DataAdapter, current2) && current != null && rowDataReader.Read())
				{
					// Returns null when no existing series has this key, because no series is
					// created here.
					series = this.GetSeries(autocreatedSeries, current);
					if (series != null)
					{
						this.AddPoint(series, current2, rowDataReader);
					}
				}
				listBrowser.Position = position;
			}
		}
		return series;
	}

	public SimpleChartBindingProcedure(string seriesDataMember, ISeriesFactory seriesTemplate, bool allowCachedUpdates)
		: base(seriesDataMember, seriesTemplate)
	{
		this.allowCachedUpdates = allowCachedUpdates;
		this.templateContainer = seriesTemplate.CreateTemplateContainer();
	}

	readonly bool allowCachedUpdates;

	readonly SeriesPointDataContainer templateContainer;
}
