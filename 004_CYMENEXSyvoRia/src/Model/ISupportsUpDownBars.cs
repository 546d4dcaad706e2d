/*
 * Chart up-down bars toggle and the bars object itself.
 */
namespace CYMENEX.SyvoRia.Model
{
    #region ISupportsUpDownBars
    public interface ISupportsUpDownBars
    {
        bool ShowUpDownBars { get; set; }
        ChartUpDownBars UpDownBars { get; }
    }
    #endregion
}
