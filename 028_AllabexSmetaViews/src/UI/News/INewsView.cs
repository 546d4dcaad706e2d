using System.Diagnostics.CodeAnalysis;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.UI.Abstract;

namespace Allabex.Smeta.Views.UI.News
{
    /// <summary>
    /// Интерфейс представления новостей.
    /// </summary>
    public interface INewsView : IView
    {
        /// <summary>
        /// Актуальная новость изменена.
        /// </summary>
        event ViewEventHandler<INewsView, ActualNewsChangedEventArgs> ActualNewsChanged;
        /// <summary>
        /// Нужны данные вложеннного файла.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        event ViewEventHandler<INewsView, AttachedFileDataRequestedEventArgs> AttachedFileDataRequested;

        /// <summary>
        /// Данные из БД для вложения получены.
        /// </summary>
        /// <param name="newsLink">Линк новости.</param>
        /// <param name="fileLink">Линк вложения.</param>
        /// <param name="action">Действие над вложением.</param>
        void OnAttachedFileDataLoaded(int newsLink, int fileLink, int action);
    }
}
