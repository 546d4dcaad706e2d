/*
 * Drives UI verification of the application's dictionaries. DictionariesAllTest walks a fixed list
 * of navigator paths and hands each one to either the simple or the composite routine. Each
 * routine runs five scenarios per path in a fixed order: create, copy, delete, print, merge. Every
 * scenario stands alone: it builds a fresh navigator view titled with the operation and path,
 * opens the path, constructs the matching view test object, acts only if each Opened check passes,
 * then calls TestingUtils.Reset. The scenarios share no objects, so one passes to the next only
 * what state the application itself retains.
 */
using System.ComponentModel;
using Allabex.Smeta.Testing.WinViews;

namespace Allabex.Smeta.Testing.TestSuite
{
    /// <summary>
    /// The Description texts are captions attached to the class and its entry method; nothing in
    /// this class reads them.
    /// </summary>
    [Description("Верификация справочников")]
    public static class DictionariesTest
    {
        /// <summary>
        /// DictionariesAllTest is public, static and takes no arguments, the shape that HandTest's
        /// reflection loop calls with Invoke(null, null). The private helpers below cannot be
        /// reached that way, because GetMethod with only a name searches public members.
        /// </summary>
        [Description("Проверка справочников")]
        public static void DictionariesAllTest()
        {
            // There are 95 paths, 17 of them checked through the composite routine. The routine is
            // chosen here per path, so moving a dictionary between simple and composite means
            // switching the call, not the string. In source each separator is written ' \\ ',
            // which becomes one backslash with spaces around it at run time. The text is passed
            // unchanged to TestingUtils.Open and into every scenario title.
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КАДРОВЫЕ СПРАВОЧНИКИ \\ Банковские карты");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КАДРОВЫЕ СПРАВОЧНИКИ \\ Виды банковских карт");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КАДРОВЫЕ СПРАВОЧНИКИ \\ Виды документов");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КАДРОВЫЕ СПРАВОЧНИКИ \\ Группы сотрудников");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КАДРОВЫЕ СПРАВОЧНИКИ \\ Должности");
            RunVerificationComositeDictionary("СПРАВОЧНИКИ \\ КАДРОВЫЕ СПРАВОЧНИКИ \\ Сотрудники по группам");
            RunVerificationComositeDictionary("СПРАВОЧНИКИ \\ КАДРОВЫЕ СПРАВОЧНИКИ \\ Сотрудники по подразделениям");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Бюджетная классификация");
            RunVerificationComositeDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Бюджетная классификация по группам");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Ведомства");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Виды доходов");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Виды операций по НДС");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Виды расходов");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Виды финансового обеспечения");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Группы бюджетной классификации");
            RunVerificationComositeDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Дополнительная классификация");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Источники финансирования");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Коды аналитического учета (КАУ)");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Коды ОКАТО");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Коды ОКТМО");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ ОКВЭД");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Операции сектора госуправления (ОСГУ)");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Программы");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Разделы/подразделы");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Региональная классификация");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Символы кассового плана");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Соответствие Вида расхода и ЭКР");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Соответствия КБК-КАУ-Вид ФО");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Страны мира");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Тема КАУ");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Уровни бюджета");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КЛАССИФИКАТОРЫ \\ Целевые статьи расходов");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КРЕДИТЫ \\ Виды кредитов");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ КРЕДИТЫ \\ Ставки по кредитам");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ НЕФИНАНСОВЫЕ АКТИВЫ \\ Амортизационные группы");
            // In this section the composite entries come first and the simple ones follow from
            // Группы основных фондов on. The order only changes run sequence, since the calls
            // share nothing but application state.
            RunVerificationComositeDictionary("СПРАВОЧНИКИ \\ НЕФИНАНСОВЫЕ АКТИВЫ \\ Денежные документы");
            RunVerificationComositeDictionary("СПРАВОЧНИКИ \\ НЕФИНАНСОВЫЕ АКТИВЫ \\ Драгоценные материалы");
            RunVerificationComositeDictionary("СПРАВОЧНИКИ \\ НЕФИНАНСОВЫЕ АКТИВЫ \\ Материальные запасы");
            RunVerificationComositeDictionary("СПРАВОЧНИКИ \\ НЕФИНАНСОВЫЕ АКТИВЫ \\ Местонахождения НФА");
            RunVerificationComositeDictionary("СПРАВОЧНИКИ \\ НЕФИНАНСОВЫЕ АКТИВЫ \\ Номенклатура");
            RunVerificationComositeDictionary("СПРАВОЧНИКИ \\ НЕФИНАНСОВЫЕ АКТИВЫ \\ Основные средства");
            RunVerificationComositeDictionary("СПРАВОЧНИКИ \\ НЕФИНАНСОВЫЕ АКТИВЫ \\ ТМЦ");
            RunVerificationComositeDictionary("СПРАВОЧНИКИ \\ НЕФИНАНСОВЫЕ АКТИВЫ \\ Услуги");
            RunVerificationComositeDictionary("СПРАВОЧНИКИ \\ НЕФИНАНСОВЫЕ АКТИВЫ \\ Фактичеcкие местонахождения НФА");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ НЕФИНАНСОВЫЕ АКТИВЫ \\ Группы основных фондов");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ НЕФИНАНСОВЫЕ АКТИВЫ \\ Единицы измерения");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ НЕФИНАНСОВЫЕ АКТИВЫ \\ Комиссии");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ НЕФИНАНСОВЫЕ АКТИВЫ \\ Коэффициенты переоценки ОС");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ НЕФИНАНСОВЫЕ АКТИВЫ \\ Нормы амортизации");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ НЕФИНАНСОВЫЕ АКТИВЫ \\ ОКОФ по группам основных фондов");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ НЕФИНАНСОВЫЕ АКТИВЫ \\ Перечень основных средств");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ НЕФИНАНСОВЫЕ АКТИВЫ \\ Перечень характеристик");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ОРГАНИЗАЦИИ \\ Банки");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ОРГАНИЗАЦИИ \\ Группы учреждений и организаций");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ОРГАНИЗАЦИИ \\ Казначейства");
            RunVerificationComositeDictionary("СПРАВОЧНИКИ \\ ОРГАНИЗАЦИИ \\ Корреспонденты");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ОРГАНИЗАЦИИ \\ Учреждения");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ОРГАНИЗАЦИИ \\ Финансовые органы");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Виды кассовых книг");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Интервалы по дням");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Коды видов транспортных средств");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Коды налоговых льгот");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Направление выбытия");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Направление расхода");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Подписываемые данные");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Подтверждение расходов А/О");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Праздничные дни");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Причины забраковки");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Причины списания");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Регулярные выражения (примитивы)");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Справочник журналов документов");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Тип имущества");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Уровни ЭЦП");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Форматы выгрузки");
            // This leaf name contains its own backslash with no spaces around it, unlike the ' \\
            // ' separators, and it reaches Open exactly as written.
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Шаблоны вносителей\\получателей");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Шаблоны источников поступлений");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Шаблоны назначений платежей");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Шаблоны настроек документов для обработки");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Шаблоны оснований кассовых ордеров");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Шаблоны указания НДС");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Экологический класс");
            RunVerificationComositeDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Основание для уведомления");
            RunVerificationComositeDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Отметки А/О");
            RunVerificationComositeDictionary("СПРАВОЧНИКИ \\ ПРОЧИЕ СПРАВОЧНИКИ \\ Распоряжение А/О");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ УЧЕТ ОПЕРАЦИЙ \\ Виды документов для прочих операций");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ УЧЕТ ОПЕРАЦИЙ \\ Виды хозяйственных операций");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ УЧЕТ ОПЕРАЦИЙ \\ Журналы операций");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ УЧЕТ ОПЕРАЦИЙ \\ Налоговые платежи");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ УЧЕТ РОДИТЕЛЬСКОЙ ПЛАТЫ \\ Виды графиков");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ УЧЕТ РОДИТЕЛЬСКОЙ ПЛАТЫ \\ Виды компенсации");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ УЧЕТ РОДИТЕЛЬСКОЙ ПЛАТЫ \\ Виды льгот");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ УЧЕТ РОДИТЕЛЬСКОЙ ПЛАТЫ \\ Графики предоставления услуг");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ УЧЕТ РОДИТЕЛЬСКОЙ ПЛАТЫ \\ Группы получателей услуг");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ УЧЕТ РОДИТЕЛЬСКОЙ ПЛАТЫ \\ Контрагенты РП");
            RunVerificationSimpleDictionary("СПРАВОЧНИКИ \\ УЧЕТ РОДИТЕЛЬСКОЙ ПЛАТЫ \\ Получатели услуг");
        }

        /// <summary>
        /// Runs the five scenarios for a dictionary handled through list and edit forms, in fixed
        /// order. Each helper opens and resets the UI on its own, so a view that fails to open in
        /// one step only skips that step's action; the next step still runs.
        /// </summary>
        private static void RunVerificationSimpleDictionary(string path)
        {
            CreateDictionary(path);
            CopyDictionary(path);
            DeleteDictionary(path);
            PrintDictionary(path);
            MergeDictionaries(path);
        }

        /// <summary>
        /// Composite counterpart of the routine above, with the same five operations in the same
        /// order. Here each step hands the whole action to one CompositeDictionaryViewUITest call
        /// instead of driving list and edit forms itself.
        /// </summary>
        private static void RunVerificationComositeDictionary(string path)
        {
            CreateCompositeDictionary(path);
            CopyCompositeDictionary(path);
            DeleteCompositeDictionary(path);
            PrintCompositeDictionary(path);
            MergeCompositeDictionary(path);
        }

        /// <summary>
        /// All ten helpers follow this template. The navigator title names the operation and quotes
        /// the path, and Open goes to that path. The view test object is constructed only after
        /// that, and if either Opened check is false the action is skipped.
        /// </summary>
        private static void CreateCompositeDictionary(string path)
        {
            var navigator = new NavigatorViewTest($@"Верификация процедуры создания справочника ""{path}""");
            if (navigator.Opened)
            {
                TestingUtils.Open(navigator, path);
                var dictionary = new CompositeDictionaryViewUITest();
                if (dictionary.Opened)
                {
                    dictionary.Create();
                }
            }
            // Reset sits outside both ifs, so it runs whether or not the navigator or dictionary
            // opened. Every helper ends this way, and the next scenario starts from a newly built
            // navigator.
            TestingUtils.Reset();
        }

        private static void CopyCompositeDictionary(string path)
        {
            var navigator = new NavigatorViewTest($@"Верификация процедуры копирования справочника ""{path}""");
            if (navigator.Opened)
            {
                TestingUtils.Open(navigator, path);
                var dictionary = new CompositeDictionaryViewUITest();
                if (dictionary.Opened)
                {
                    dictionary.Copy();
                }
            }
            TestingUtils.Reset();
        }

        /// <summary>
        /// Unlike DeleteDictionary, this step answers no follow-up form itself; the whole delete is
        /// the single Delete call.
        /// </summary>
        private static void DeleteCompositeDictionary(string path)
        {
            var navigator = new NavigatorViewTest($@"Верификация процедуры удаления справочника ""{path}""");
            if (navigator.Opened)
            {
                TestingUtils.Open(navigator, path);
                var dictionary = new CompositeDictionaryViewUITest();
                if (dictionary.Opened)
                {
                    dictionary.Delete();
                }
            }
            TestingUtils.Reset();
        }

        /// <summary>
        /// Unlike PrintDictionary, no Excel process is killed after printing here.
        /// </summary>
        private static void PrintCompositeDictionary(string path)
        {
            var navigator = new NavigatorViewTest($@"Верификация процедуры печати справочника ""{path}""");
            if (navigator.Opened)
            {
                TestingUtils.Open(navigator, path);
                var dictionary = new CompositeDictionaryViewUITest();
                if (dictionary.Opened)
                {
                    dictionary.Print();
                }
            }
            TestingUtils.Reset();
        }

        /// <summary>
        /// No row-count or selection precondition is checked here, in contrast to
        /// MergeDictionaries; Merge is called as soon as the view has opened.
        /// </summary>
        private static void MergeCompositeDictionary(string path)
        {
            var navigator = new NavigatorViewTest($@"Верификация процедуры слияния справочников ""{path}""");
            if (navigator.Opened)
            {
                TestingUtils.Open(navigator, path);
                var dictionary = new CompositeDictionaryViewUITest();
                if (dictionary.Opened)
                {
                    dictionary.Merge();
                }
            }
            TestingUtils.Reset();
        }

        /// <summary>
        /// Creates a record through the short create command, then fills the edit form with
        /// TestingUtils.Complete and saves it. Complete runs before Save, so the form is saved with
        /// its fields filled. If the edit form does not open, nothing is saved, but Reset still
        /// runs.
        /// </summary>
        private static void CreateDictionary(string path)
        {
            var navigator = new NavigatorViewTest($@"Верификация процедуры создания справочника ""{path}""");
            if (navigator.Opened)
            {
                TestingUtils.Open(navigator, path);
                var dictionary = new DocumentListViewTest();
                if (dictionary.Opened)
                {
                    dictionary.CreateShort();
                    // Built after CreateShort, so its Opened check is made once the command has
                    // run.
                    var dictionaryDocument = new DocumentEditViewTest();
                    if (dictionaryDocument.Opened)
                    {
                        TestingUtils.Complete(dictionaryDocument);
                        dictionaryDocument.Save();
                    }
                }
            }
            TestingUtils.Reset();
        }

        /// <summary>
        /// Same flow as CreateDictionary but starting from Copy, so the copied record goes through
        /// the same Complete and Save steps before it is stored.
        /// </summary>
        private static void CopyDictionary(string path)
        {
            var navigator = new NavigatorViewTest($@"Верификация процедуры копирования справочника ""{path}""");
            if (navigator.Opened)
            {
                TestingUtils.Open(navigator, path);
                var dictionary = new DocumentListViewTest();
                if (dictionary.Opened)
                {
                    dictionary.Copy();
                    var dictionaryDocument = new DocumentEditViewTest();
                    if (dictionaryDocument.Opened)
                    {
                        TestingUtils.Complete(dictionaryDocument);
                        dictionaryDocument.Save();
                    }
                }
            }
            TestingUtils.Reset();
        }

        /// <summary>
        /// After Delete, up to two modal forms are handled in sequence: the first is answered Yes
        /// and the next is closed with NoOrOkOrCancel. Each check is independent, so when only one
        /// form appears it gets Yes, and the second check is skipped because its Opened is false.
        /// </summary>
        private static void DeleteDictionary(string path)
        {
            var navigator = new NavigatorViewTest($@"Верификация процедуры удаления справочника ""{path}""");
            if (navigator.Opened)
            {
                TestingUtils.Open(navigator, path);
                var dictionary = new DocumentListViewTest();
                if (dictionary.Opened)
                {
                    dictionary.Delete();
                    AnyFormTest dictionaryCurrentDocumentView = new AnyFormTest();
                    if (dictionaryCurrentDocumentView.Opened)
                    {
                        dictionaryCurrentDocumentView.Close(AnyFormTest.ChooseButtonsTest.Yes);
                    }
                    // A new AnyFormTest is built for the second form; reusing the variable only
                    // replaces the reference to the first one.
                    dictionaryCurrentDocumentView = new AnyFormTest();
                    if (dictionaryCurrentDocumentView.Opened)
                    {
                        dictionaryCurrentDocumentView.Close(AnyFormTest.ChooseButtonsTest.NoOrOkOrCancel);
                    }
                }
            }
            TestingUtils.Reset();
        }

        /// <summary>
        /// Prints the list, then calls KillExcelProcess inside the same guard, so no process is
        /// killed when the list view never opened.
        /// </summary>
        private static void PrintDictionary(string path)
        {
            var navigator = new NavigatorViewTest($@"Верификация процедуры печати справочника ""{path}""");
            if (navigator.Opened)
            {
                TestingUtils.Open(navigator, path);
                var dictionary = new DocumentListViewTest();
                if (dictionary.Opened)
                {
                    dictionary.PrintList();
                    TestingUtils.KillExcelProcess();
                }
            }
            TestingUtils.Reset();
        }

        /// <summary>
        /// Merge needs a non-empty grid and a successful selection before anything is clicked. The
        /// selection form's OK button is then pressed only if it is visible and enabled, and one
        /// follow-up form is closed with NoOrOkOrCancel.
        /// </summary>
        private static void MergeDictionaries(string path)
        {
            var navigator = new NavigatorViewTest($@"Верификация процедуры слияния справочников ""{path}""");
            if (navigator.Opened)
            {
                TestingUtils.Open(navigator, path);
                var dictionary = new DocumentListViewTest();
                // The && chain short-circuits left to right. SelectDocuments runs only when the
                // view opened and the grid has rows, and the collection it returns must be
                // non-empty for Merge to run. With an empty dictionary, the merge scenario just
                // resets.
                if (dictionary.Opened && dictionary.Grid.UltraGrid.Rows.Count > 0 && TestingUtils.SelectDocuments(dictionary, 0, 2).Count > 0)
                {
                    dictionary.Merge();
                    var selectDocumentsForm = new FormSelectTest();
                    // Visible and Enabled are both checked, so Clicking is never sent to a hidden
                    // or disabled OK button. If either is false, the form is left open and Reset
                    // follows.
                    if (selectDocumentsForm.Opened && selectDocumentsForm.ButtonOk.Visible && selectDocumentsForm.ButtonOk.Enabled)
                    {
                        TestingUtils.Clicking(selectDocumentsForm.ButtonOk);
                        AnyFormTest dictionaryCurrentDocumentView = new AnyFormTest();
                        if (dictionaryCurrentDocumentView.Opened)
                        {
                            dictionaryCurrentDocumentView.Close(AnyFormTest.ChooseButtonsTest.NoOrOkOrCancel);
                        }
                    }
                }
            }
            TestingUtils.Reset();
        }
    }
}
