/*
 * Supplies the default labels for error bar indicator points: the value text shows Bottom and Top
 * on two lines, and the legend shows the single C placeholder.
 */
namespace CYMENEX.Charts.Native;

public class ErrorBarIndicatorPointToStringConverter : MultiValuesIndicatorPointToStringConverter
{
	public ErrorBarIndicatorPointToStringConverter(ISeries series, bool isTextInLegend) : base(series, isTextInLegend)
	{
	}

	protected override string DefaultValuePart => "Bottom : {B" + GetDefaultValueFormat() + "}" + "\n" + "Top : {T" + GetDefaultValueFormat() + "}";

	protected override string DefaultLegendValuePart => "{C" + GetDefaultValueFormat() + "}";
}
