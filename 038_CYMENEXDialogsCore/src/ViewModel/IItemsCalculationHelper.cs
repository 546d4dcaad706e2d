using System;
using CYMENEX.Dialogs.Core.Collections;
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.Dialogs.Core.ViewModel
{
    /// <summary>
    /// Calculates sizes and counts in the background for one controller scope. Calculate skips work
    /// already done, and Refresh clears the cache.
    /// </summary>
    public interface IItemsCalculationHelper
    {
        /// <summary>
        /// <para>Начать вычисления.</para>
        /// <para>
        /// Если вычисления для выбранной области уже произведены они не начинаются снова.
        /// </para>
        /// </summary>
        void Calculate();
        /// <summary>
        /// Отменить вычисления.
        /// </summary>
        void Cancel();
        /// <summary>
        /// Обновить вычисления.
        /// Обнуляет все кэшированные вычисления.
        /// </summary>
        void Refresh();

        /// <summary>
        /// Scope of the controller the calculations run over.
        /// </summary>
        CalculationControllerScopeInfo ScopeInfo { get; }
        Func<ControllersInfo, IShellItemsCollectionController<ShellItem>> GetController { get; }
    }
}
