/*
 * Supplies the default MACD point label, which shows the MACD value and the signal value on two
 * lines.
 */
namespace CYMENEX.Charts.Native;

public class MACDIndicatorPointToStringConverter : MultiValuesIndicatorPointToStringConverter
{
	public MACDIndicatorPointToStringConverter(ISeries series, bool isTextInLegend) : base(series, isTextInLegend)
	{
	}

	protected override string DefaultValuePart => "MACD : {V" + GetDefaultValueFormat() + "}" + "\n" + "Signal : {SV" + GetDefaultValueFormat() + "}";
}
