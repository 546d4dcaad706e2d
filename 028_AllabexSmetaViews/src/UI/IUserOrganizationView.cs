using System;
using Allabex.Core.Views.UI.Abstract;
using Allabex.Smeta.Views.UI.Abstract;

namespace Allabex.Smeta.Views.UI
{
    /// <summary>
    /// Интерфейс представления организации пользователя.
    /// </summary>
    public interface IUserOrganizationView : IView, IOutcomeSavedView
    {
        /// <summary>
        /// Событие выбора наименования подразделения.
        /// </summary>
        event EventHandler<EventArgs> ChooseDepName;

        /// <summary>
        /// Обновить линк подразделения.
        /// </summary>
        /// <param name="link">Линк подразделения.</param>
        void UpdateLinkDep(int link);
    }
}
