/*
 * Contract that reports automatic height and carries a settable maximum height and width.
 */
namespace CYMENEX.XtraEditors.Repository
{
    public interface ISupportAutoHeight
    {
        bool AutoHeight { get; }
        int MaxHeight { get; set; }
        int MaxWidth { get; set; }
    }
}
