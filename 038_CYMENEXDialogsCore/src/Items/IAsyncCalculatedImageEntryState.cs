/*
 * State of an image computed in the background: the pending task plus a placeholder entry.
 */
using System.Threading.Tasks;
using CYMENEX.Dialogs.Core.Base;

namespace CYMENEX.Dialogs.Core.Items
{
    internal interface IAsyncCalculatedImageEntryState
    {
        Task<IImageEntry> ImageEntryCalcTask { get; }

        IImageEntry Placeholder { get; }
    }
}
