using Allabex.Core.Views.Events;
using Allabex.Core.Views.UI.Abstract;

namespace Allabex.Smeta.Views.UI
{
    /// <summary>
    /// Интерфейс для визуального представления отбора.
    /// </summary>
    public interface ISmetaOtborView : IView
    {
        /// <summary>
        /// All selection events share SmetaOtborEventArgs; SaveUserOtbor and SaveUserOtborOnly are
        /// separate, so the handler can tell which kind of save was asked for.
        /// </summary>
        event ViewEventHandler<ISmetaOtborView, SmetaOtborEventArgs> OpenNewOtbor;
        event ViewEventHandler<ISmetaOtborView, SmetaOtborEventArgs> OpenLoadUserOtbor;
        event ViewEventHandler<ISmetaOtborView, SmetaOtborEventArgs> CreateNewUserOtbor;
        event ViewEventHandler<ISmetaOtborView, SmetaOtborEventArgs> DeleteUserOtbor;
        event ViewEventHandler<ISmetaOtborView, SmetaOtborEventArgs> SaveUserOtbor;
        event ViewEventHandler<ISmetaOtborView, SmetaOtborEventArgs> SaveUserOtborOnly;

        event ViewEventHandler<ISmetaOtborView, SmetaOtborEventArgs> SaveUserOtborFieldsNastr;

        /// <summary>
        /// Запрос информации о новом отборе.
        /// </summary>
        /// <param name="link">Линк документа.</param>
        void GetNewOtbor(int link);

        /// <summary>
        /// Пришли данные отбора.
        /// </summary>
        void OtborLoaded();
        /// <summary>
        /// Пришли данные пользовательского отбора.
        /// </summary>
        void UserOtborLoaded();

        /// <summary>
        /// Загрузить пользовательский отбор.
        /// </summary>
        /// <param name="link">Линк пользовательского отбора.</param>
        void LoadUserOtbor(int link);

        /// Построен грид
        void BuildOtborCompleted(bool noError);

        /// сохранить отбор
        void SaveOtbor();

        /// <summary>
        /// allLoad and loadDict control how much of the dictionary data in args gets applied.
        /// </summary>
        void LoadedDictionary(ReportOtborEventArgs args, bool allLoad, bool loadDict);

        void FieldsSettingsLoaded(string mode);

        /// <summary>
        /// Uses the same int valueCb as LoadFilter and SvodCb on the document edit view.
        /// </summary>
        void ChangeSvodCb(int valueCb);
    }
}
