/*
 * Exposes a single integer item index for shared items.
 */
namespace CYMENEX.SyvoRia.Model
{
    public interface ISharedItemIndex
    {
        int ItemIndex { get; }
    }
}
