/*
 * Reuses the percent-value tooltip converter unchanged, passing the series straight to it.
 */
namespace CYMENEX.Charts.Native
{
    public class ToolTipSimpleDiagramValueToStringConverter : ToolTipPercentValueToStringConverter
    {
        public ToolTipSimpleDiagramValueToStringConverter(ISeries series) : base(series)
        {
        }
    }
}
