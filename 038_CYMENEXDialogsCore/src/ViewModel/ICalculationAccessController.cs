using System;
using CYMENEX.Dialogs.Core.Collections;

namespace CYMENEX.Dialogs.Core.ViewModel
{
    /// <summary>
    /// Hands out helpers that calculate item sizes and counts for a controller, and cancels all of
    /// them together.
    /// </summary>
    public interface ICalculationAccessController
    {
        /// <summary>
        /// Получить помощника по вычислению размера и количества элементов для контроллера.
        /// </summary>
        IItemsCalculationHelper GetHelper(Func<ControllersInfo, Collections.IShellItemsCollectionControllerWithExtraItems<Items.ShellItem>> getController);
        /// <summary>
        /// Отменить все вычислениия.
        /// </summary>
        void ReleaseAll();
    }
}
