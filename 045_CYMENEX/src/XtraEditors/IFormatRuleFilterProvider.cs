/*
 * Exposes the format rule filter that an object supplies.
 */
namespace CYMENEX.XtraEditors
{
    public interface IFormatRuleFilterProvider
    {
        IFormatRuleFilter Filter { get; }
    }
}
