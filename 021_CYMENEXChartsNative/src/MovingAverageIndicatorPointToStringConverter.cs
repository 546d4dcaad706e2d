/*
 * Builds the default labels for moving average indicator points, choosing placeholders by the kind
 * given to the constructor. The plain moving average shows only the average, Envelope shows lower
 * and upper values, and every other kind shows average, lower and upper on three lines.
 */
namespace CYMENEX.Charts.Native;

public class MovingAverageIndicatorPointToStringConverter : MultiValuesIndicatorPointToStringConverter
{
	private const string average = "Average";
	private const string upperEnveloper = "Upper";
	private const string lowerEnveloper = "Lower";
	private readonly MovingAverageKindInternal kind;

	/// <summary>
	/// Only the plain moving average kind is shown as a single value; every other kind uses the
	/// base class's multi-value path.
	/// </summary>
	protected override bool UseMultiValues => kind != MovingAverageKindInternal.MovingAverage;

	public MovingAverageIndicatorPointToStringConverter(ISeries series, bool isTextInLegend, MovingAverageKindInternal kind) : base(series, isTextInLegend)
	{
		this.kind = kind;
	}

	protected override string DefaultValuePart
	{
		get
		{
			string defaultValueFormat = GetDefaultValueFormat();
			return kind switch
			{
				MovingAverageKindInternal.MovingAverage => "{AV" + defaultValueFormat + "}", 
				MovingAverageKindInternal.Envelope => "Lower : {LV" + defaultValueFormat + "}" + "\n" + "Upper : {UV" + defaultValueFormat + "}", 
				_ => "Average : {AV" + defaultValueFormat + "}" + "\n" + "Lower : {LV" + defaultValueFormat + "}" + "\n" + "Upper : {UV" + defaultValueFormat + "}", 
			};
		}
	}

	protected override string DefaultLegendValuePart
	{
		get
		{
			// The legend shows one value: the upper placeholder for Envelope and the average
			// placeholder for every other kind.
			return "{" + (kind == MovingAverageKindInternal.Envelope ? "UV" : "AV") + GetDefaultValueFormat() + "}";
		}
	}
}
