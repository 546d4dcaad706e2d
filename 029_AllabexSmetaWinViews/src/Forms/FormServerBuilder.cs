/*
 * A modal dialog edits one build file entry: a file name plus an ordered list of parts, each of
 * which is a picked file path, free SQL text, a stored procedure result or object scripting. The
 * second constructor fills the name box and the list from a BuildServerFileInfo and stores each
 * part's SubFilesInfo in its list item's Tag. The add and edit buttons open sub-dialogs and write
 * their result back into Tag and the visible text, and the toolbar moves the active item up or
 * down. Closing with OK is blocked until the file name passes validation, after which the caller
 * reads the result through GetFileInfo, in list order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Allabex.Core.DomainObjects;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;
using Allabex.Smeta.DomainObjects;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.WinViews.Utils;
using Allabex.Core.Utils;
using Allabex.Smeta.WinViews.Utils;
using Allabex.Utilities;
using Infragistics.Win.UltraWinToolbars;

namespace Allabex.Smeta.WinViews.Forms
{
    /// <summary>
    /// Форма-редактор файла сборки для cmd серверной части
    /// </summary>
    public class FormServerBuilder : Form
    {
        /// <summary>
        /// подсказка
        /// </summary>
        private readonly Infragistics.Win.ToolTip m_tooltip;

        /// <summary>
        /// Путь компоненты
        /// </summary>
        private readonly string m_path;

        /// <summary>
        /// Управление панелью
        /// </summary>
        private UltraToolbarsManager m_toolbar;

        /// <summary>
        /// Путь исходников сервера
        /// </summary>
        private readonly string m_pathSource;

        /// <summary>
        /// Тикет SVN
        /// </summary>
        private string m_ticket;

        /// <summary>
        /// Designer-made controls; the second constructor wires ultraButton1 to free text,
        /// ultraButton2 to file, ultraButton3 to edit, ultraButton4 to remove, ultraButton5 to
        /// stored procedure result and ultraButton6 to object scripting.
        /// </summary>
        private IContainer components;
        private KSPanel ksPanel1;
        private UltraButton ultraButton4;
        private UltraButton ultraButton3;
        private UltraButton ultraButton2;
        private UltraButton ultraButton1;
        private UltraListView ultraListView1;
        private UltraTextEditor ultraTextEditor1;
        private UltraLabel ultraLabel1;
        private UltraButton ButtonCancel;
        public UltraButton ButtonOK;
        private UltraButton ultraButton5;
        private KSPanel ksPanel2;
        private UltraButton ultraButton6;

        /// <summary>
        /// Панель инструментов
        /// </summary>
        private UltraToolbarsManager Toolbar
        {
            // Created on first access because the toolbar is attached to ksPanel2, which exists
            // only after InitializeComponent has run.
            get
            {
                if (m_toolbar == null)
                {
                    // The toolbar lives on ksPanel2, the panel that also holds the list view.
                    m_toolbar = ToolbarUtils.CreateToolbarsManager(ksPanel2, true, "");
                    // Adds the move tools, which toolbar_ToolClick handles by the keys "UP" and
                    // "DOWN".
                    ToolbarUtils2.CreateUpDownTools(m_toolbar, true);
                }
                return m_toolbar;
            }
        }

        /// <summary>
        /// Builds only the visual part; the paths, m_tooltip and the button handlers are set by the
        /// other constructor, which chains here first.
        /// </summary>
        public FormServerBuilder()
        {
            // Must come first, since the Toolbar getter and every control used below need the
            // designer-made controls.
            InitializeComponent();

            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;

            ToolbarUtils.Configure(Toolbar, "Панель инструментов", false);
            // Moving items relies on this handler; it is removed again in OnFormClosed.
            Toolbar.ToolClick += new ToolClickEventHandler(toolbar_ToolClick);

            ListViewUtils.Configure(ultraListView1);
            ultraListView1.ItemDoubleClick += new ItemDoubleClickEventHandler(listView_ItemDoubleClick);

            //Кнопки OK и Отмена
            ButtonOK.DialogResult = DialogResult.OK;
            // With these results, clicking OK or Cancel closes the modal dialog without a Click
            // handler, and OnFormClosing then sees the chosen DialogResult.
            ButtonCancel.DialogResult = DialogResult.Cancel;
            // Enter acts as OK and Esc as Cancel, so both go through the same validation in
            // OnFormClosing.
            this.AcceptButton = ButtonOK;
            this.CancelButton = ButtonCancel;

            FormUtils.SetPlatformSpecificFont(this);

            FormUtils.ScaleForm(this);
            // Restores the saved window layout under this key; OnFormClosed saves under the same
            // key, so the two must stay equal.
            FormUtils.LoadProfile(this, "FILE_IN_SERVER_BUILD");
        }

        #region обработчики

        /// <summary>
        /// Делаем двойной клик на элменте списка
        /// </summary>
        private void listView_ItemDoubleClick(object sender, ItemDoubleClickEventArgs e)
        {
            // Activating first lets buttonEdit_Click, buttonRemove_Click and the move tools then
            // work on the double-clicked item.
            ListViewUtils.ActivateItem(ultraListView1, e.Item);
            // Does the same as the Edit button.
            EditFile(e.Item);
        }

        /// <summary>
        /// Редактировать файл
        /// </summary>
        private void EditFile(UltraListViewItem item)
        {
            // Nothing is active when Edit is clicked on an empty selection.
            if (item == null)
                return;

            // Every list item is expected to carry a SubFilesInfo in Tag, set by the constructor
            // or by one of the add handlers.
            var fileInfo = (SubFilesInfo)item.Tag;
            // Each kind of part is reopened in the editor that created it; a type with no case
            // here is left untouched.
            switch (fileInfo.Type)
            {
                    //Редактируем объекты
                case ScriptType.File:
                    // Picking a file replaces the path of this item rather than adding a new one.
                    var openFileDialog = new OpenFileDialog
                                              {
                                                  Filter = "Все файлы (*.*)|*.*",
                                                  InitialDirectory = m_path
                                              };

                    // The dialog is disposed when the branch ends, including the early break
                    // below.
                    using (openFileDialog)
                    {
                        //ставим режим, чтобы при возвращении диалога в него можно было вернутся по нажатию кнопок
                        if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                        {
                            // Both prefixes are compared upper-cased, so the case of the drive or
                            // folder names in the chosen path does not matter.
                            if ((!openFileDialog.FileName.ToUpper().StartsWith(m_path.ToUpper())) &&
                                (!openFileDialog.FileName.ToUpper().StartsWith(m_pathSource.ToUpper())))
                            {
                                // The item keeps its old path when the chosen file is outside both
                                // folders.
                                ChooseBox.Show(
                                    "Файлы разрешено указывать только из рабочей папки и папки с исходниками",
                                    "Внимание", ChooseIcons.Warning);
                                // Leaves the switch, and with it the method, without changing the
                                // item.
                                break;
                            }

                            // A new SubFilesInfo replaces the old Tag instead of changing the old
                            // one in place.
                            SubFilesInfo newFileInfo = new SubFilesInfo()
                            {
                                Type = ScriptType.File,
                                Text = openFileDialog.FileName,
                                ScriptText = null
                            };

                            // Checked before the source folder, so a file that lies under both is
                            // stored relative to the working folder.
                            if (newFileInfo.Text.ToUpper().StartsWith(m_path.ToUpper()))
                            {
                                //Удаляем начало пути
                                newFileInfo.Text = newFileInfo.Text.Substring(m_path.Length).Trim('\\');

                                //Удаляем Ticket SVN если сборка из репозитория
                                if ((!string.IsNullOrEmpty(m_ticket)) && (newFileInfo.Text.StartsWith(m_ticket)))
                                {
                                    // Example: m_path "C:\Work", m_ticket "T1", chosen file
                                    // "C:\Work\T1\sql\a.sql"; the first cut gives "T1\sql\a.sql"
                                    // and this one gives "sql\a.sql".
                                    newFileInfo.Text = newFileInfo.Text.Substring(m_ticket.Length).Trim('\\');
                                }
                            }
                            else if (newFileInfo.Text.ToUpper().StartsWith(m_pathSource.ToUpper()))
                            {
                                //Удаляем начало пути
                                newFileInfo.Text = newFileInfo.Text.Substring(m_pathSource.Length).Trim('\\');
                            }

                            // Value is the text shown in the list, and Tag is what GetFileInfo
                            // returns.
                            item.Value = newFileInfo.Text;
                            item.Tag = newFileInfo;
                        }
                    }
                    break;
                // Object scripting is edited with the same form and tooltip as
                // buttonAddScriptObject_Click uses.
                case ScriptType.ScriptObjects:
                    // The existing SubFilesInfo is passed in so the form opens with its current
                    // settings.
                    using (FormBuilderScript form = new FormBuilderScript(fileInfo, m_tooltip))
                    {
                        //ставим режим, чтобы при возвращении диалога в него можно было вернутся по нажатию кнопок
                        if (form.ShowDialog(this) == DialogResult.OK)
                        {
                            // Only an OK result replaces the item; Cancel leaves both Value and
                            // Tag as they were.
                            SubFilesInfo newFileInfo = form.GetFileInfo();
                            item.Value = newFileInfo.Text;
                            item.Tag = newFileInfo;
                        }
                    }
                    break;
                //Редактируем SQL скрипты
                case ScriptType.SQLBatch:
                    // Free SQL text is reopened in the same form type that buttonAddText_Click
                    // uses.
                    using (FormServerBuilderScript2 form = new FormServerBuilderScript2(fileInfo))
                    {
                        //ставим режим, чтобы при возвращении диалога в него можно было вернутся по нажатию кнопок
                        if (form.ShowDialog(this) == DialogResult.OK)
                        {
                            SubFilesInfo newFileInfo = form.GetFileInfo();
                            item.Value = newFileInfo.Text;
                            item.Tag = newFileInfo;
                        }
                    }
                    break;
                // These parts are reopened in the same form type that buttonSP_Click uses to add
                // them.
                case ScriptType.SQLCLR:
                    using (FormServerBuilderScript form = new FormServerBuilderScript(fileInfo))
                    {
                        //ставим режим, чтобы при возвращении диалога в него можно было вернутся по нажатию кнопок
                        if (form.ShowDialog(this) == DialogResult.OK)
                        {
                            SubFilesInfo newFileInfo = form.GetFileInfo();
                            item.Value = newFileInfo.Text;
                            item.Tag = newFileInfo;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Создание формы
        /// </summary>
        /// <param name="fileInfo">Свойства файла</param>
        /// <param name="toolTip">Окно подсказки</param>
        /// <param name="path">Путь рабочей папки</param>
        /// <param name="pathSource">Путь исходников</param>
        /// <param name="ticket">Билет SVN</param>
        public FormServerBuilder(BuildServerFileInfo fileInfo, Infragistics.Win.ToolTip toolTip, string path, string pathSource, string ticket)
            : this()
        {
            // Readonly fields can be set here because this is still a constructor, after this()
            // has built the UI.
            m_pathSource = pathSource;
            m_path = path;
            m_tooltip = toolTip;
            m_ticket = ticket;

            //Инициализируем форму
            if (fileInfo != null)
            {
                // Without fileInfo the form starts with an empty name and an empty list, which is
                // how a new entry is created.
                ultraTextEditor1.Text = fileInfo.FileName;

                foreach (var item in fileInfo.Files)
                {
                    // The original SubFilesInfo objects go into Tag, so a part that is never
                    // edited is returned by GetFileInfo as the same object.
                    UltraListViewItem newItem = ultraListView1.Items.Add(null, item.Text);
                    newItem.Tag = item;
                }
            }

            // The buttons are wired only in this constructor; a form made with the parameterless
            // one has buttons that do nothing.
            ultraButton1.Click += new EventHandler(buttonAddText_Click);
            ultraButton2.Click += new EventHandler(buttonAddFile_Click);
            ultraButton3.Click += new EventHandler(buttonEdit_Click);
            ultraButton4.Click += new EventHandler(buttonRemove_Click);
            ultraButton5.Click += new EventHandler(buttonSP_Click);
            ultraButton6.Click += new EventHandler(buttonAddScriptObject_Click);
        }

        /// <summary>
        /// Удаляем выделенныц выбранный окунт со списка
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs arg)
        {
            // Removal acts on the active item only, and does nothing when none is active.
            if (ultraListView1.ActiveItem != null)
                ultraListView1.Items.Remove(ultraListView1.ActiveItem);
        }

        /// <summary>
        /// Редактируем элемент списка
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            // EditFile ignores a null ActiveItem.
            EditFile(ultraListView1.ActiveItem);
        }

        /// <summary>
        /// Добавляем новый файл
        /// </summary>
        private void buttonAddFile_Click(object sender, EventArgs e)
        {
            // Does the same path check and shortening as the File case of EditFile, but adds a new
            // item instead of replacing one.
            var openFileDialog = new OpenFileDialog
                                     {
                                         Filter = "Все файлы (*.*)|*.*",
                                         InitialDirectory = m_path
                                     };
            // This dialog is not wrapped in using, unlike the one in EditFile.
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                if ((!openFileDialog.FileName.ToUpper().StartsWith(m_path.ToUpper())) &&
                    (!openFileDialog.FileName.ToUpper().StartsWith(m_pathSource.ToUpper())))
                {
                    ChooseBox.Show(
                        "Файлы разрешено указывать только из рабочей папки и папки с исходниками",
                        "Внимание", ChooseIcons.Warning);
                    // Nothing is added when the file lies outside both folders.
                    return;
                }

                SubFilesInfo newFileInfo = new SubFilesInfo()
                {
                    Type = ScriptType.File,
                    Text = openFileDialog.FileName,
                    ScriptText = null
                };

                // Example: m_pathSource "D:\Src" and file "D:\Src\lib\x.dll" give "lib\x.dll" when
                // the path is not under m_path.
                if (newFileInfo.Text.ToUpper().StartsWith(m_path.ToUpper()))
                {
                    //Удаляем начало пути
                    newFileInfo.Text = newFileInfo.Text.Substring(m_path.Length).Trim('\\');

                    //Удаляем Ticket SVN если сборка из репозитория
                    if ((!string.IsNullOrEmpty(m_ticket)) && (newFileInfo.Text.StartsWith(m_ticket)))
                    {
                        newFileInfo.Text = newFileInfo.Text.Substring(m_ticket.Length).Trim('\\');
                    }
                }
                else if (newFileInfo.Text.ToUpper().StartsWith(m_pathSource.ToUpper()))
                {
                    //Удаляем начало пути
                    newFileInfo.Text = newFileInfo.Text.Substring(m_pathSource.Length).Trim('\\');
                }

                // New parts are appended at the end; the move tools change their place later.
                var item = ultraListView1.Items.Add(null, newFileInfo.Text);
                item.Tag = newFileInfo;
                // The new item becomes active so Edit, Remove and the move tools act on it right
                // away.
                ListViewUtils.ActivateItem(ultraListView1, item);
            }
        }

        /// <summary>
        /// Добавляем новый SQL скрипт
        /// </summary>
        private void buttonAddText_Click(object sender, EventArgs e)
        {
            // Passing null opens the form for a new part.
            using (FormServerBuilderScript2 form = new FormServerBuilderScript2(null))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    SubFilesInfo fileInfo = form.GetFileInfo();
                    var item = ultraListView1.Items.Add(null, fileInfo.Text);
                    item.Tag = fileInfo;
                    ListViewUtils.ActivateItem(ultraListView1, item);
                }
            }
        }

        /// <summary>
        /// Runs for every kind of close, but only an OK result is validated, so Cancel or the close
        /// box always close.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // CheckForInvalidChars shows its error next to the name box before returning false.
            if ((DialogResult == DialogResult.OK) && (!CheckForInvalidChars()))
            {
                // Reset so a later Cancel or close box is not treated as OK.
                this.DialogResult = DialogResult.None;

                // Keeps the dialog open so the user can correct the name.
                e.Cancel = true;
            }

            base.OnFormClosing(e);
        }

        /// <summary>
        /// Runs once the form has really closed, after OnFormClosing has let it go.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Removing a delegate that was never added, as after the parameterless constructor,
            // does nothing.
            ultraButton1.Click -= new EventHandler(buttonAddText_Click);
            ultraButton2.Click -= new EventHandler(buttonAddFile_Click);
            ultraButton3.Click -= new EventHandler(buttonEdit_Click);
            ultraButton4.Click -= new EventHandler(buttonRemove_Click);
            ultraButton5.Click -= new EventHandler(buttonSP_Click);
            ultraButton6.Click -= new EventHandler(buttonAddScriptObject_Click);
            ultraListView1.ItemDoubleClick -= new ItemDoubleClickEventHandler(listView_ItemDoubleClick);
            Toolbar.ToolClick -= new ToolClickEventHandler(toolbar_ToolClick);

            // Stores the window layout that the parameterless constructor loads.
            FormUtils.SaveProfile(this, "FILE_IN_SERVER_BUILD");

            base.OnFormClosed(e);
        }

        /// <summary>
        /// Кнопка добавление скриптования объектов
        /// </summary>
        private void buttonAddScriptObject_Click(object sender, EventArgs e)
        {
            // Passing null opens the form for a new object scripting part.
            using (FormBuilderScript form = new FormBuilderScript(null, m_tooltip))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    SubFilesInfo fileInfo = form.GetFileInfo();
                    var item = ultraListView1.Items.Add(null, fileInfo.Text);
                    item.Tag = fileInfo;
                    ListViewUtils.ActivateItem(ultraListView1, item);
                }
            }
        }

        /// <summary>
        /// Собитие панели иуструментов
        /// </summary>
        private void toolbar_ToolClick(object sender, ToolClickEventArgs e)
        {
            // The move tools need an active item; with none, a click does nothing.
            if (ultraListView1.ActiveItem == null)
                return;

            int index = ultraListView1.ActiveItem.Index;
            // The same item object is taken out and put back, so its Tag and text stay with it.
            UltraListViewItem item = ultraListView1.Items[index];
            switch (e.Tool.Key)
            {
                    //Увеличение позиции
                case "UP":
                    // Example: with three items and the first one active, UP returns here; with
                    // the third one active it moves to index 1.
                    if (index <= 0)
                        return;
                    // Removed first, then inserted at the new index, which moves it by one place.
                    ultraListView1.Items.RemoveAt(index);
                    ultraListView1.Items.Insert(index - 1, item);
                    // Activated again so repeated clicks keep moving the same item.
                    ListViewUtils.ActivateItem(ultraListView1, item);
                    break;
                    //Уменьшение позиции
                case "DOWN":
                    // Example: with three items and index 2 active, 2 + 1 >= 3 and DOWN does
                    // nothing.
                    if (index + 1 >= ultraListView1.Items.Count)
                        return;
                    ultraListView1.Items.RemoveAt(index);
                    ultraListView1.Items.Insert(index + 1, item);
                    ListViewUtils.ActivateItem(ultraListView1, item);
                    break;
            }
        }

        /// <summary>
        /// Добавить SQL
        /// </summary>
        private void buttonSP_Click(object sender, EventArgs e)
        {
            // Adds a new part with the form that EditFile uses again for the SQLCLR type.
            using (FormServerBuilderScript form = new FormServerBuilderScript(null))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    SubFilesInfo fileInfo = form.GetFileInfo();
                    var item = ultraListView1.Items.Add(null, fileInfo.Text);
                    item.Tag = fileInfo;
                    ListViewUtils.ActivateItem(ultraListView1, item);
                }
            }
        }
        #endregion

        #region методы

        /// <summary>
        /// получить информацию о файле 
        /// </summary>
        public BuildServerFileInfo GetFileInfo()
        {
            // The name is trimmed here, matching the trimmed empty check in CheckForInvalidChars.
            var retVal = new BuildServerFileInfo()
                             {
                                 FileName = ultraTextEditor1.Text.Trim(),
                                 Files = new List<SubFilesInfo>()
                             };

            // The order of Files is the order of the list view, as set by adding and by the UP and
            // DOWN tools.
            foreach (UltraListViewItem item in ultraListView1.Items)
            {
                // Each Tag is cast back to SubFilesInfo, so every item must have been given one.
                retVal.Files.Add((SubFilesInfo)item.Tag);
            }
            return retVal;
        }

        #region закрытие

        /// <summary>
        /// Returns true only when the trimmed name is not empty and PathHelper finds no forbidden
        /// characters in it.
        /// </summary>
        private bool CheckForInvalidChars()
        {
            // A name made only of spaces counts as empty.
            if (string.IsNullOrEmpty(ultraTextEditor1.Text.Trim()))
            {
                ControlUtils.ShowError(ultraTextEditor1, "Введите имя файла", m_tooltip);
                return false;
            }

            // The forbidden-character check runs on the untrimmed text.
            if (PathHelper.CheckInvalidFileNameChars(ultraTextEditor1.Text).Any())
            {
                // The message lists every forbidden character, separated by spaces.
                string chShow = PathHelper.FILE_INVALID_CHARS.ToString(" ");
                ControlUtils.ShowError(ultraTextEditor1,
                               String.Format("Путь к файлу не должен содержать запрещенные символы:\r\n {0}", chShow),
                               m_tooltip);
                return false;
            }
            return true;
        }

        #endregion
        #endregion

        /// <summary>
        /// Disposes the designer container as well as the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the name box across the top, the list inside ksPanel2 on the left, and the
        /// action buttons in a column on the right with OK and Cancel at the bottom right.
        /// </summary>
        private void InitializeComponent()
        {
            this.ksPanel1 = new KSPanel();
            this.ksPanel2 = new KSPanel();
            this.ultraListView1 = new UltraListView();
            this.ultraButton5 = new UltraButton();
            this.ButtonCancel = new UltraButton();
            this.ultraButton4 = new UltraButton();
            this.ButtonOK = new UltraButton();
            this.ultraButton3 = new UltraButton();
            this.ultraButton2 = new UltraButton();
            this.ultraButton1 = new UltraButton();
            this.ultraTextEditor1 = new UltraTextEditor();
            this.ultraLabel1 = new UltraLabel();
            this.ultraButton6 = new UltraButton();
            this.ksPanel1.SuspendLayout();
            this.ksPanel2.SuspendLayout();
            ((ISupportInitialize)(this.ultraListView1)).BeginInit();
            ((ISupportInitialize)(this.ultraTextEditor1)).BeginInit();
            this.SuspendLayout();
            // 
            // ksPanel1
            // 
            this.ksPanel1.AutoScroll = false;
            this.ksPanel1.Controls.Add(this.ultraButton6);
            this.ksPanel1.Controls.Add(this.ksPanel2);
            this.ksPanel1.Controls.Add(this.ultraButton5);
            this.ksPanel1.Controls.Add(this.ButtonCancel);
            this.ksPanel1.Controls.Add(this.ultraButton4);
            this.ksPanel1.Controls.Add(this.ButtonOK);
            this.ksPanel1.Controls.Add(this.ultraButton3);
            this.ksPanel1.Controls.Add(this.ultraButton2);
            this.ksPanel1.Controls.Add(this.ultraButton1);
            this.ksPanel1.Controls.Add(this.ultraTextEditor1);
            this.ksPanel1.Controls.Add(this.ultraLabel1);
            this.ksPanel1.Dock = DockStyle.Fill;
            this.ksPanel1.Location = new Point(0, 0);
            this.ksPanel1.Name = "ksPanel1";
            this.ksPanel1.Size = new Size(546, 316);
            this.ksPanel1.TabIndex = 0;
            // 
            // ksPanel2
            // 
            this.ksPanel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ksPanel2.AutoScroll = false;
            this.ksPanel2.Controls.Add(this.ultraListView1);
            this.ksPanel2.Location = new Point(12, 35);
            this.ksPanel2.Name = "ksPanel2";
            this.ksPanel2.Size = new Size(272, 262);
            this.ksPanel2.TabIndex = 11;
            // 
            // ultraListView1
            // 
            this.ultraListView1.Dock = DockStyle.Fill;
            this.ultraListView1.Location = new Point(0, 0);
            this.ultraListView1.Name = "ultraListView1";
            this.ultraListView1.Size = new Size(272, 262);
            this.ultraListView1.TabIndex = 2;
            this.ultraListView1.Text = "ultraListView1";
            this.ultraListView1.View = UltraListViewStyle.List;
            this.ultraListView1.ViewSettingsList.ImageSize = new Size(0, 0);
            this.ultraListView1.ViewSettingsList.MultiColumn = false;
            // 
            // ultraButton5
            // 
            this.ultraButton5.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ultraButton5.Location = new Point(294, 64);
            this.ultraButton5.Name = "ultraButton5";
            this.ultraButton5.Size = new Size(243, 23);
            this.ultraButton5.TabIndex = 10;
            this.ultraButton5.Text = "Добавить результат хранимой процедуры";
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ButtonCancel.Location = new Point(462, 281);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.ShowFocusRect = false;
            this.ButtonCancel.Size = new Size(75, 23);
            this.ButtonCancel.TabIndex = 9;
            this.ButtonCancel.Text = "Отмена";
            // 
            // ultraButton4
            // 
            this.ultraButton4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ultraButton4.Location = new Point(294, 180);
            this.ultraButton4.Name = "ultraButton4";
            this.ultraButton4.Size = new Size(243, 23);
            this.ultraButton4.TabIndex = 6;
            this.ultraButton4.Text = "Удалить";
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ButtonOK.Location = new Point(381, 281);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.ShowFocusRect = false;
            this.ButtonOK.Size = new Size(75, 23);
            this.ButtonOK.TabIndex = 8;
            this.ButtonOK.Text = "OK";
            // 
            // ultraButton3
            // 
            this.ultraButton3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ultraButton3.Location = new Point(294, 151);
            this.ultraButton3.Name = "ultraButton3";
            this.ultraButton3.Size = new Size(243, 23);
            this.ultraButton3.TabIndex = 5;
            this.ultraButton3.Text = "Редактировать";
            // 
            // ultraButton2
            // 
            this.ultraButton2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ultraButton2.Location = new Point(294, 122);
            this.ultraButton2.Name = "ultraButton2";
            this.ultraButton2.Size = new Size(243, 23);
            this.ultraButton2.TabIndex = 4;
            this.ultraButton2.Text = "Добавить произвольный файл";
            // 
            // ultraButton1
            // 
            this.ultraButton1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ultraButton1.Location = new Point(294, 93);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new Size(243, 23);
            this.ultraButton1.TabIndex = 3;
            this.ultraButton1.Text = "Добавить произвольный текст";
            // 
            // ultraTextEditor1
            // 
            this.ultraTextEditor1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ultraTextEditor1.Location = new Point(82, 8);
            this.ultraTextEditor1.Name = "ultraTextEditor1";
            this.ultraTextEditor1.Size = new Size(453, 21);
            this.ultraTextEditor1.TabIndex = 1;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new Point(12, 12);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new Size(64, 14);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Имя файла";
            // 
            // ultraButton6
            // 
            this.ultraButton6.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ultraButton6.Location = new Point(294, 35);
            this.ultraButton6.Name = "ultraButton6";
            this.ultraButton6.Size = new Size(243, 23);
            this.ultraButton6.TabIndex = 12;
            this.ultraButton6.Text = "Добавить скриптование объектов";
            // 
            // FormServerBuilder
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(546, 316);
            this.Controls.Add(this.ksPanel1);
            this.Name = "FormServerBuilder";
            this.Text = "Свойства файла";
            this.ksPanel1.ResumeLayout(false);
            this.ksPanel1.PerformLayout();
            this.ksPanel2.ResumeLayout(false);
            ((ISupportInitialize)(this.ultraListView1)).EndInit();
            ((ISupportInitialize)(this.ultraTextEditor1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
