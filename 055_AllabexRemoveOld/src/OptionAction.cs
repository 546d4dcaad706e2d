/*
 * Declares a callback type that takes one key and one value.
 */
namespace Allabex.RemoveOld
{
    public delegate void OptionAction<TKey, TValue>(TKey key, TValue value);
}
