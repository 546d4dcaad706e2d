/*
 * Contract for an object that reports a read-only horizontal alignment.
 */
using CYMENEX.Utils;
namespace CYMENEX.XtraEditors.Repository
{
    public interface IHorzAlignmentProvider
    {
        HorzAlignment Alignment { get; }
    }
}
