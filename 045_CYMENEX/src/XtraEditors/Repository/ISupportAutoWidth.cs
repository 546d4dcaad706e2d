/*
 * Contract for an object that reports whether its width is automatic.
 */
namespace CYMENEX.XtraEditors.Repository
{
    public interface ISupportAutoWidth
    {
        bool AutoWidth { get; }
    }
}
