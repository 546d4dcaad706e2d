/*
 * Extends the horizontal alignment contract with a settable AutoSizeItem flag.
 */
using CYMENEX.Utils;
namespace CYMENEX.XtraEditors.Repository
{
    public interface IHorzAlignmentProviderEx : IHorzAlignmentProvider
    {
        bool AutoSizeItem { get; set; }
    }
}
