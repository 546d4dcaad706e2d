/*
 * Lists three levels of value requirement: none, optional or required.
 */
namespace Allabex.RemoveOld
{
    public enum OptionValueType
    {
        None,
        Optional,
        Required,
    }
}
