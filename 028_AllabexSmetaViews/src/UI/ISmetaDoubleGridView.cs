using System;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.UI.Abstract;

namespace Allabex.Smeta.Views.UI
{
    /// <summary>
    /// Интерфейс представления грида с двойной бухгалтерией.
    /// </summary>
    public interface ISmetaDoubleGridView : IView
    {
        /// <summary>
        /// Событие выполнения макроса.
        /// </summary>
        event ViewEventHandler<ISmetaDoubleGridView, ExecuteMacroEventArgs>
            ExecuteMacro;

        /// <summary>
        /// Событие сохранения визуальной схемы.
        /// </summary>
        event ViewEventHandler<ISmetaDoubleGridView, EventArgs>
            SaveVisualSchema;

        /// <summary>
        /// Изменение данных документа.
        /// </summary>
        event ViewEventHandler<ISmetaDoubleGridView, EventArgs>
            DocumentChanged;

        /// <summary>
        /// Событие получения остатков по счету.
        /// </summary>
        event ViewEventHandler<ISmetaDoubleGridView, LoadDblAnalyticsEventArgs> LoadRestsByAccount;


        /// <summary>
        /// Событие обновления данных документа.
        /// </summary>
        event ViewEventHandler<ISmetaDoubleGridView, LoadDblAnalyticsEventArgs> RefreshDocuments;


        /// <summary>
        /// Событие печати списка документов.
        /// </summary>
        event ViewEventHandler<ISmetaDoubleGridView, LoadDblAnalyticsEventArgs> PrintList;


        /// <summary>
        /// Событие формирования документа по остатку.
        /// </summary>
        event ViewEventHandler<ISmetaDoubleGridView, DocumentFormingByRestEventArgs> CreateDocumentByTemplate;

        /// <summary>
        /// Событие обновления данных родительского документа.
        /// </summary>
        event ViewEventHandler<ISmetaDoubleGridView, EventArgs> RefreshParentDocument;
        /// <summary>
        /// Событие закрытия родительской вкладки.
        /// </summary>
        event ViewEventHandler<ISmetaDoubleGridView, EventArgs> CloseParent;


        /// <summary>
        /// Принудительное закрытие.
        /// </summary>
        bool CloseAnyway { get; set; }

        /// <summary>
        /// Получить настройки для вкладки "Свод".
        /// </summary>
        /// <param name="depLink">Линк подразделения.</param>
        /// <param name="date">Дата документа.</param>
        /// <param name="account">Линк счета.</param>
        void DblGridSettings(int depLink, DateTime date, int account);

        /// <summary>
        /// Вывод документов в грид.
        /// </summary>
        void DblGridBinding();

        /// <summary>
        /// Принять изменения в таблицы.
        /// </summary>
        void AcceptDataChanges();

        /// <summary>
        /// Пересчитать грид.
        /// </summary>
        void CalculateGrid();

        /// <summary>
        /// Установка маркера для обновления первого "Нач.ост"
        /// </summary>
        void SetUpdTableFirstRest();
    }
}
