/*
 * Splits the rows of a bound source into chart series, keyed by the value each row has in the
 * series data member, and creates or reuses one series per distinct key. CreateBindingSeries walks
 * the list browser row by row and reads each row through a RowDataReader. It hands every accepted
 * row and its series to the abstract OnRowWasRead, then calls OnDataWereRead once after the walk.
 * Optional colour, tooltip, indicator and colorizer members get their own containers through
 * CreateAdditionalDataMemberContainers. A colorizer given earlier through SetSeriesColorizer
 * records a key-to-colour mapping each time a new series appears.
 */
namespace CYMENEX.Charts.Native;

using System;
using System.Collections.Generic;
using CYMENEX.Data.Browsing;

public abstract class ChartBindingProcedure : BindingProcedure
{
	/// <summary>
	/// CreateBindingSeries appends the series of each run to this list and returns the list itself
	/// rather than a copy.
	/// </summary>
	protected List<ISeries> AutoCreatedSeries { get; private set; }

	protected ISeriesDataAdapter DataAdapter
	{
		get
		{
			return this.SeriesFactory.DataAdapter;
		}
	}

	protected ISeriesFactory SeriesFactory { get; private set; }

	protected ISeriesBase SeriesTemplate
	{
		get
		{
			return this.SeriesFactory.SeriesTemplate;
		}
	}

	/// <summary>
	/// Joins the procedure's DataMember with the raw series member. The result is the path for both
	/// the row list browser and the browser whose current value is each row's series key.
	/// </summary>
	protected string ActualSeriesDataMember
	{
		get
		{
			return BindingHelperCore.ConvertToActualDataMember(base.DataMember, this.seriesDataMember);
		}
	}

	/// <summary>
	/// The data context, source, member and calculated fields all come from the factory's
	/// DataAdapter, so the factory must already carry an adapter when this runs. The parameter
	/// named seriesTemplate is the series factory.
	/// </summary>
	protected ChartBindingProcedure(string seriesDataMember, ISeriesFactory seriesTemplate)
		: base(seriesTemplate.DataAdapter.DataContext, seriesTemplate.DataAdapter.DataSource, seriesTemplate.DataAdapter.DataMember, seriesTemplate.DataAdapter.CalculatedFields)
	{
		this.seriesDataMember = seriesDataMember;
		this.SeriesFactory = seriesTemplate;
		this.AutoCreatedSeries = new List<ISeries>();
	}

	/// <summary>
	/// Needs a non-null colorizer, which the caller checks. The colour comes from the colorizer's
	/// SeriesColorMember if set, else from the adapter's ColorDataMember, and stays null when no
	/// container exists for that member. The colour key is the series value unless a
	/// SeriesKeyMember container exists. Example: series "A" with key value 5 maps A to 5, and the
	/// colour of the first row with key 5 is kept for that key.
	/// </summary>
	void UpdateSeriesColorizer(RowDataReader dataReader, object seriesValue)
	{
		string text = !string.IsNullOrEmpty(this.seriesColorizer.SeriesColorMember) ? this.seriesColorizer.SeriesColorMember : this.DataAdapter.ColorDataMember;
		object boxedValue = null;
		if (dataReader.AdditionalContainers.ContainsKey(text))
		{
			boxedValue = dataReader.AdditionalContainers[text].BoxedValue;
		}
		object obj = seriesValue;
		if (!string.IsNullOrEmpty(this.seriesColorizer.SeriesKeyMember) && dataReader.AdditionalContainers.ContainsKey(this.seriesColorizer.SeriesKeyMember))
		{
			obj = dataReader.AdditionalContainers[this.seriesColorizer.SeriesKeyMember].BoxedValue;
		}
		if (!this.seriesColorizer.IsColorMappingContainsKey(obj))
		{
			this.seriesColorizer.AddColorMappingElement(obj, boxedValue);
		}
		// This mapping is overwritten on every call, unlike the colour entry above, which is added
		// only once per key.
		this.seriesColorizer.SeriesValueToColorKeyMapping[seriesValue] = obj;
	}

	/// <summary>
	/// Sorts the keys ascending with BindingHelperCore.CompareValues and reverses them only for
	/// Descending, so any other mode yields ascending order. Each sorted key is then mapped back to
	/// its series.
	/// </summary>
	IEnumerable<ISeries> CreateSortedSeriesList(Dictionary<object, ISeries> seriesList, SortMode sorting)
	{
		var list = new List<ISeries>();
		var list2 = new List<object>();
		list2.AddRange(seriesList.Keys);
		list2.Sort(BindingHelperCore.CompareValues);
		if (sorting == SortMode.Descending)
		{
			list2.Reverse();
		}
		foreach (object key in list2)
		{
			ISeries item = seriesList[key];
			list.Add(item);
		}
		return list;
	}

	/// <summary>
	/// Colour and tooltip containers are always attempted. Indicator members are added only for a
	/// numerical value scale. Colorizer members are added only when a colorizer is set, and the key
	/// member is skipped when it is the series member itself.
	/// </summary>
	protected override Dictionary<string, IDataMemberContainer> CreateAdditionalDataMemberContainers()
	{
		var dictionary = new Dictionary<string, IDataMemberContainer>();
		this.AddObjectContainer(dictionary, this.DataAdapter.ColorDataMember);
		this.AddObjectContainer(dictionary, this.DataAdapter.ToolTipHintDataMember);
		if (this.SeriesTemplate.Indicators != null && this.SeriesTemplate.ValueScaleType == Scale.Numerical)
		{
			foreach (IDataSourceIndicator dataSourceIndicator in this.SeriesTemplate.Indicators)
			{
				foreach (string dataMember in dataSourceIndicator.ValueDataMembers)
				{
					this.AddIndicatorContainer(dictionary, dataMember);
				}
			}
		}
		if (this.seriesColorizer != null)
		{
			this.AddObjectContainer(dictionary, this.seriesColorizer.SeriesColorMember);
			if (this.seriesColorizer.SeriesKeyMember != this.seriesDataMember)
			{
				this.AddObjectContainer(dictionary, this.seriesColorizer.SeriesKeyMember);
			}
		}
		// Null rather than an empty dictionary signals that there are no extra containers, and
		// RowDataReader and UpdateSeriesColorizer's caller both test for null.
		if (dictionary.Count != 0)
		{
			return dictionary;
		}
		return null;
	}

	public IList<ISeries> CreateBindingSeries(SortMode sorting, IList<ISeries> autoCreatedSeries)
	{
		Dictionary<object, ISeries> newSeries = new Dictionary<object, ISeries>();
		Dictionary<object, ISeries> oldSeries = new Dictionary<object, ISeries>();
		// Earlier series are indexed by Tag so they can be reused. A series is left out when its
		// tag is null or repeats an earlier one, or when its view type differs from the template's
		// type.
		if (autoCreatedSeries != null)
		{
			foreach(var series in autoCreatedSeries) {
				if(series.Tag != null && !oldSeries.ContainsKey(series.Tag) && series?.SeriesView?.GetType() == this.SeriesFactory?.SeriesTemplate?.GetType())
					oldSeries.Add(series.Tag, series);
			}
		}
		string actualSeriesDataMember = this.ActualSeriesDataMember;
		var listBrowser = BindingHelperCore.CreateListBrowser(base.BindingEnvironment, actualSeriesDataMember);
		DataBrowser dataBrowser = base.BindingEnvironment.GetDataBrowser(actualSeriesDataMember, true);
		RowDataReader rowDataReader = this.CreateDataReader();
		// If any browser or the reader is missing, or a main container's browser fails, nothing is
		// bound and AutoCreatedSeries is returned as it was.
		if (rowDataReader != null && listBrowser != null && dataBrowser != null && rowDataReader.CreateBrowsers(base.BindingEnvironment))
		{
			// A second browser on the first main container's member is moved in step with
			// listBrowser, so current is the row object. This needs at least one main container.
			var changeMember = BindingHelperCore.CreateListBrowser(base.BindingEnvironment, rowDataReader.DataMemberContainers[0].DataMember);
			if (changeMember != null)
			{
				// The start position is restored after the walk so that binding leaves the list
				// browser where it was.
				int position = listBrowser.Position;
				for (var i = 0; i < listBrowser.Count; i++)
				{
					listBrowser.Position = i;
					changeMember.Position = i;
					object current = changeMember.Current;
					object current2 = dataBrowser.Current;
					// A row is skipped when its series key is null, when IsFit rejects it, or when
					// Read fails because a required container is empty.
					if (current2 != null && BindingHelperCore.IsFit(this.DataAdapter, current) && rowDataReader.Read())
					{
						newSeries.TryGetValue(current2, out ISeries s);
						// The first row with a new key creates its series. A matching earlier
						// series is cleared and handed to the factory for reuse, then removed from
						// oldSeries so it can't be reused twice.
						if (s == null || oldSeries.ContainsKey(current2))
						{
							// Example: begin text "Region: ", key "East" and empty end text give
							// the name "Region: East".
							string seriesNameText = $"{SeriesFactory.SeriesNameBeginText}{current2.ToString()}{SeriesFactory.SeriesNameEndText}";
							oldSeries.TryGetValue(current2, out s);
							if (s != null) {
								(s as ISeriesBindingProvider)?.BindingClear(true);
								s = SeriesFactory.CreateSeriesForBinding(seriesNameText, current2, s);
								oldSeries.Remove(s.Tag);
							} else {
								s = SeriesFactory.CreateSeriesForBinding(seriesNameText, current2, null);
							}
							newSeries.Add(current2, s);
							if (this.seriesColorizer != null && rowDataReader.AdditionalContainers != null)
								UpdateSeriesColorizer(rowDataReader, current2);
						}
						// Every accepted row reaches the hook, including rows whose key already
						// has a series.
						this.OnRowWasRead(s, current, rowDataReader);
					}
				}
				this.OnDataWereRead();
				listBrowser.Position = position;
				IEnumerable<ISeries> autocreatedSeries;
				// Without sorting, the series keep newSeries' enumeration order.
				if (SortMode.None == sorting)
				{
					IEnumerable<ISeries> values = newSeries.Values;
					autocreatedSeries = values;
				}
				else
					autocreatedSeries = this.CreateSortedSeriesList(newSeries, sorting);
				this.AutoCreatedSeries.AddRange(autocreatedSeries);
			}
		}
		return this.AutoCreatedSeries;
	}

	/// <summary>
	/// Ignored when the colorizer has its own DataSource; any colorizer set earlier then stays in
	/// place.
	/// </summary>
	public void SetSeriesColorizer(IDataSourceColorizer colorizer)
	{
		if (colorizer.DataSource == null)
			this.seriesColorizer = colorizer;
	}

	/// <summary>
	/// Called once after all rows are read and before the series are sorted.
	/// </summary>
	protected abstract void OnDataWereRead();

	/// <summary>
	/// Called for each accepted row in source order, with that row's series and row object.
	/// </summary>
	protected abstract void OnRowWasRead(ISeries series, object dataRow, RowDataReader dataReader);

	readonly string seriesDataMember;

	IDataSourceColorizer seriesColorizer;
}
