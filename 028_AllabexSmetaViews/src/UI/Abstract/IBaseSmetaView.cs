using Allabex.Core.Utils;

namespace Allabex.Smeta.Views.UI.Abstract
{
    /// <summary>
    /// Common save contract: AskForSave is asked first, then SaveChanges is called and SetEditState
    /// clears the changed flag.
    /// </summary>
    public interface IBaseSmetaView
    {
        /// <summary>
        /// Спросить как все сохранить
        /// </summary>
        ChooseBoxDialogResult AskForSave();

        /// <summary>
        /// Установить признак "Изменено" для контрола
        /// </summary>
        void SetEditState(bool edited);

        /// <summary>
        /// Сохранить изменения
        /// </summary>
        void SaveChanges();
    }
}
