/*
 * Preprocesses a batch of sort infos and releases the resources it holds.
 */
using CYMENEX.Dialogs.Core.Collections;
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.Dialogs.Core.ViewModel
{
    internal interface ISortHelper
    {
        void PreProcessItem(PreprocessSortInfo[] infos);
        void ReleaseResources();
    }
}
