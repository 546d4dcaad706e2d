using System;
using System.Data;
using Allabex.Core.Views.Abstract.HostContainer;
using Allabex.Core.Views.Events;
using Allabex.Meta.Views;
using Allabex.Meta.Views.Controls;
using Allabex.Smeta.Views.ViewStates;

namespace Allabex.Smeta.Views.UI
{
    /// <summary>
    /// Edit view for a cost estimate document; presenters drive its tabs, toolbars and the summary
    /// grid through the events and methods below.
    /// </summary>
    public interface ISmetaDocumentEditView : IDocumentEditView
    {
        /// <summary>
        /// Запущена операция выбора типа операции.
        /// </summary>
        bool IsTypeOperSelecting { get; }
        /// <summary>
        /// Контейнер упр. элементов.
        /// </summary>
        IHostContainer ControlContainer { get; }

        /// <summary>
        /// Событие вызывается перед активацией вкладки с операциями
        /// </summary>
        event ViewEventHandler<ISmetaDocumentEditView, SmetaDocumentEventArgs>
            OpenSmetaOperations;

        /// <summary>
        /// Событие вызывается после успешного сохранения дополнительных операций и перед активацией вкладки с операциями
        /// </summary>
        event ViewEventHandler<ISmetaDocumentEditView, SmetaDocumentEventArgs>
            ActivateSmetaOperations;

        /// <summary>
        /// Событие экрана Сводный бюджет, вызывается перед изменением данных в шапке документа.
        /// </summary>
        event ViewEventHandler<ISmetaDocumentEditView, SmetaDocumentEventArgs>
            ChangeHeadData;


        /// <summary>
        /// Открыть операции модели "Сводная информация"
        /// </summary>
        event ViewEventHandler<ISmetaDocumentEditView, SmetaDocumentEventArgs>
            OpenDblGrid;
        /// <summary>
        /// Raised to open the statistical report for the current document; the handler receives the
        /// document through SmetaDocumentEventArgs.
        /// </summary>
        event ViewEventHandler<ISmetaDocumentEditView, SmetaDocumentEventArgs>
            OpenSmetaStatReport;
        event ViewEventHandler<ISmetaDocumentEditView, SmetaDocumentEventArgs>
            OpenOtbor;
        event ViewEventHandler<ISmetaDocumentEditView, SmetaDocumentEventArgs>
            OpenHistoryFixedAssets;
        /// <summary>
        /// A separate event from OpenOtbor, so the presenter can tell a request for a new selection
        /// from opening an existing one.
        /// </summary>
        event ViewEventHandler<ISmetaDocumentEditView, SmetaDocumentEventArgs>
            OpenNewOtbor;
        event ViewEventHandler<ISmetaDocumentEditView, SmetaDocumentEventArgs>
            ChangeSvodCb;
        event ViewEventHandler<ISmetaDocumentEditView, SmetaDocumentEventArgs>
            SaveUserOtbor;
        /// <summary>
        /// The only event here that carries ExecuteMacroEventArgs; the other document events pass
        /// SmetaDocumentEventArgs, EventArgs or MessageEventArgs.
        /// </summary>
        event ViewEventHandler<ISmetaDocumentEditView, ExecuteMacroEventArgs>
            ExecuteMacro;
        event ViewEventHandler<ISmetaDocumentEditView, EventArgs>
            DeleteProv;
        event ViewEventHandler<ISmetaDocumentEditView, MessageEventArgs>
            SaveMessage;


        /// <summary>
        /// The events ending in E pair with the parameterless methods SaveStatReport,
        /// GetStatCalcXml, ControlStatReport, RecalcRest and StartSqlProcess, which share their
        /// names without the suffix.
        /// </summary>
        event ViewEventHandler<ISmetaDocumentEditView, SmetaDocumentEventArgs>
            SaveStatReportE;
        event ViewEventHandler<ISmetaDocumentEditView, SmetaDocumentEventArgs>
            GetStatCalcXmlE;
        event ViewEventHandler<ISmetaDocumentEditView, SmetaDocumentEventArgs>
            ControlStatReportE;
        event ViewEventHandler<ISmetaDocumentEditView, SmetaDocumentEventArgs>
            RecalcRestE;
        event ViewEventHandler<ISmetaDocumentEditView, SmetaDocumentEventArgs>
            StartSqlProcessE;


        /// <summary>
        /// Настройки для вкладки "Свод".
        /// </summary>
        /// <param name="depLink">Линк подразделения.</param>
        /// <param name="date">Дата документа.</param>
        /// <param name="account">Линк счета.</param>
        void DblGridSettings(int depLink, DateTime date, int account);

        /// <summary>
        /// Отписка от событий.
        /// </summary>
        void UnsubscribeViewEvents();

        /// <summary>
        /// Настройка для отбора.
        /// </summary>
        void GetOtbor(int link);

        /// <summary>
        /// mode, objPrint and viewCode are passed as they are; StartMacros takes the same three
        /// values.
        /// </summary>
        void SaveOtbor(string mode, string objPrint, string viewCode);
        void StartMacros(string mode, string objPrint, string viewCode);
        /// <summary>
        /// valueCb is an int, the same type SvodCb and ChangeSvodCb use.
        /// </summary>
        void LoadFilter(int link, bool visible, string mode, int valueCb);

        /// <summary>
        /// Despite the name, the enable flag sets the button state in both directions; gridCode
        /// picks the grid whose toolbar holds buttonCode.
        /// </summary>
        void DisableGridToolbarButton(bool enable, string gridCode, string buttonCode, string mode);

        void DisableDocToolbarButton(bool enable, string buttonCode, string mode);

        /// <summary>
        /// Активировать вкладку
        /// </summary>
        /// <param name="tabControlCode">Код таблицы контрола</param>
        void ChangeSelectedTab(string tabControlCode);

        /// <summary>
        /// Takes the control as object, so any control type can be passed; SetSelectionStart takes
        /// the same kind of argument.
        /// </summary>
        int GetSelectionStart(object control);
        void SetSelectionStart(object control);
        void SetGridRowFontToBold();

        /// <summary>
        /// Установить группировку в таблице.
        /// </summary>
        /// <param name="grouping">Группировка.</param>
        /// <param name="cAllias">Алиас грида.</param>
        void SetGroupingGrid(string grouping, string cAllias, string tabCode, string gridCode);

        void SetUpdTableFirstRest();
        void ExpandAllRow(string allias, bool expand);

        void ReSortOsvColumn(string allias);

        void SvodCb(int svodCb);
        /// <summary>
        /// Returns the form result as an untyped object array; callers must know the order and
        /// types of its elements.
        /// </summary>
        object[] ShowProvodForm(DateTime date, DateTime documentDate, string formDateName,
            string optionSetDateName);

        /// <summary>
        /// Активировать вкладку операций.
        /// </summary>
        void ActivateOperationTab();

        /// <summary>
        /// Applies a whole SmetaDocListOperationViewState at once instead of setting tabs and
        /// buttons one by one.
        /// </summary>
        void SetViewState(SmetaDocListOperationViewState viewState);
        bool IsDocumentSetting();

        void DelProv();

        /// <summary>
        /// Закрыть контрол и отписаться от событий вью.
        /// </summary>
        /// <param name="control">Контрол.</param>
        void CloseControl(IKSControl control);

        void PaintGridMC(string gridCode, string field);

        /// <summary>
        /// Отобразить информацию по документу.
        /// </summary>
        void ShowDocumentInfo();

        void SaveMenuTreb();

        void SaveStatReport();
        void ControlStatReport();
        void GetStatCalcXml();
        /// <summary>
        /// Overload of the parameterless ShowDocumentInfo that takes the document link as a string
        /// together with its DataSet.
        /// </summary>
        void ShowDocumentInfo(string link, DataSet data);
        void FillBuilderExpression();
        void RecalcRest();
        void StartSqlProcess();
    }
}
