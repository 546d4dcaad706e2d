/*
 * Records, for each series, which incompatibility types apply and which master series caused each
 * one; a series counts as incompatible once any type has been added for it.
 */
namespace CYMENEX.Charts.Native;

public class SeriesIncompatibilityStatistics
{
	private readonly Dictionary<ISeries, SeriesIncompatibilityInfo> dictionary = new Dictionary<ISeries, SeriesIncompatibilityInfo>();

	public SeriesIncompatibilityInfo this[ISeries series]
	{
		get
		{
			if (dictionary.TryGetValue(series, out var value))
			{
				return value;
			}
			return null;
		}
	}

	public bool IsSeriesIncompatible(ISeries series)
	{
		return dictionary.ContainsKey(series);
	}

	public void Add(ISeries series, SeriesIncompatibilityType type, ISeries masterSeries)
	{
		ChartDebug.Assert(series != null);
		// The indexer returns null for an unknown series, so the first Add creates its info; a
		// later Add for a type already recorded keeps the first master.
		SeriesIncompatibilityInfo seriesIncompatibilityInfo = this[series];
		if (seriesIncompatibilityInfo == null)
		{
			seriesIncompatibilityInfo = new SeriesIncompatibilityInfo();
			dictionary.Add(series, seriesIncompatibilityInfo);
		}
		seriesIncompatibilityInfo.AddIncompatibility(type, masterSeries);
	}

	public void Clear()
	{
		dictionary.Clear();
	}
}
