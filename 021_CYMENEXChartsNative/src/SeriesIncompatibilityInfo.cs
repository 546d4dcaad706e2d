/*
 * Maps each incompatibility type to a master series and keeps the first master recorded for each
 * type.
 */
namespace CYMENEX.Charts.Native;

public class SeriesIncompatibilityInfo : Dictionary<SeriesIncompatibilityType, ISeries>
{
	public void AddIncompatibility(SeriesIncompatibilityType type, ISeries masterSeries)
	{
		if (!ContainsKey(type))
		{
			Add(type, masterSeries);
		}
	}
}
