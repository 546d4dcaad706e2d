/*
 * Internal contract exposing a navigatable control through a read-only property.
 */
namespace CYMENEX.XtraEditors
{
    internal interface IGetNavigatableControl
    {
        INavigatableControl Control { get; }
    }
}
