using System;
using System.Data;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.UI.Abstract;

namespace Allabex.Smeta.Views.UI
{
    /// <summary>
    /// Интерфейс представления операции в смете.
    /// </summary>
    public interface ISmetaOperationView : IView
    {
        /// <summary>
        /// Событие загрузки дополнительных аналитик.
        /// </summary>
        event ViewEventHandler<ISmetaOperationView, LoadAnalyticsEventArgs>
            LoadAnalytics;
        /// <summary>
        /// Событие изменения суммы.
        /// </summary>
        event ViewEventHandler<ISmetaOperationView, EventArgs>
            SummaChanged;
        /// <summary>
        /// Событие выбора типа операции
        /// </summary>
        event ViewEventHandler<ISmetaOperationView, EventArgs>
            TypeOperationSelectedEH;

        /// <summary>
        /// DocumentChanged and CloseParent carry plain EventArgs, so handlers get no data about
        /// what changed.
        /// </summary>
        event ViewEventHandler<ISmetaOperationView, EventArgs> DocumentChanged;

        event ViewEventHandler<ISmetaOperationView, EventArgs> CloseParent;

        event ViewEventHandler<ISmetaOperationView, ExecuteMacroEventArgs> ExecuteMacro;

        event ViewEventHandler<ISmetaOperationView, LoadAnalyticsEventArgs> LoadDocInclude;

        /// <summary>
        /// SearchAccount and SearchSgu share SearchAccountEventArgs; their results come back
        /// through SearchAccountByEkr and SearchSguByDep.
        /// </summary>
        event ViewEventHandler<ISmetaOperationView, SearchAccountEventArgs> SearchAccount;
        event ViewEventHandler<ISmetaOperationView, SearchAccountEventArgs> SearchSgu;

        event ViewEventHandler<ISmetaOperationView, EventArgs> SaveDocument;

        /// <summary>
        /// GetDate pairs with GetDateRow, which receives the date as a string, not a DateTime.
        /// </summary>
        event ViewEventHandler<ISmetaOperationView, EventArgs> GetDate;

        /// <summary>
        /// Выбор для конкретной операции.
        /// </summary>
        /// <param name="link">Его линк.</param>
        /// <param name="isKt">Признак выбрана ли кредитовая операция</param>
        /// <param name="linkProvod">Линк в документе</param>
        /// <param name="copyAnalytic">Копировать аналитики</param>
        void Select(int link, bool isKt, int linkProvod, bool copyAnalytic);

        /// <summary>
        /// Получить выбранную операцию.
        /// </summary>
        /// <returns>Выбранная операция.</returns>
        object GetActiveRow();

        void GetDateRow(string date);

        /// <summary>
        /// Установка активной операции.
        /// </summary>
        /// <param name="row">Строка документа.</param>
        /// <param name="linkOperation">Линк операции.</param>
        /// <param name="showRightPart">Отображать правую часть.</param>
        /// <param name="expandChild">Раскрыть подчиненные узлы.</param>
        void SetActiveRow(object row, int linkOperation, bool showRightPart, bool expandChild);

        /// <summary>
        /// Выбор результата для выбранного счета.
        /// </summary>
        /// <param name="setActiveRow">Да - если необходимо установить набор операций в состояние "не изменено".</param>
        /// <param name="updateDepLinks">Обновлять ли значения подв. для дт и кт</param>
        void ShowAccountSettings(bool setActiveRow, bool updateDepLinks);
        /// <summary>
        /// Дозагрузка пользовательских аналитик.
        /// </summary>
        void DocIncludeLoaded(DataTable[] table);

        /// <summary>
        /// Загрузка аналитик.
        /// </summary>
        /// <param name="isKt">Признак загрузки аналитик кредита или дебита</param>
        /// <param name="linkProvod">Линк проводки</param>
        void AnalyticLoaded(bool isKt, int linkProvod);

        /// <summary>
        /// Проверить, можно ли активировать аналитику
        /// </summary>
        /// <param name="analyticRow">Аналитика</param>
        bool AllowChangeAnalyticRow(DataRow analyticRow);

        /// <summary>
        /// Выбор типа операции
        /// </summary>
        void TypeOperationSelected();

        /// <summary>
        /// provodRow is the posting row the result goes into; isKt picks the credit side when true
        /// and the debit side when false.
        /// </summary>
        void SearchAccountByEkr(string source, string synth, int ekrLink, DataRow provodRow, bool isKt);

        /// <summary>
        /// analiticRow is the analytics row of provodRow that is being filled.
        /// </summary>
        void SearchSguByDep(int account, int depLink, DataRow provodRow, DataRow analiticRow, bool isKt);
        /// <summary>
        /// The bool result tells the caller whether focus moved.
        /// </summary>
        bool MoveNextControl2();
        /// <summary>
        /// Returns false when the posting cannot be activated; it is located by both the operation
        /// link and the posting link.
        /// </summary>
        bool ActivateProvod(int operationLink, int provodLink);

        bool IsManualControl { get; }
    }
}
