/*
 * Declares a settable flag that excludes an object from layout.
 */
namespace CYMENEX.IxriVik.Model
{
    public interface ILayoutExcludable
    {
        bool ExcludeFromLayout { get; set; }
    }
}
