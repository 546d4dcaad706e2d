/*
 * A Windows Forms view that lets the user pick a script file, checks it, and hands its text to
 * whoever listens to SqlQueryExecuteEvent; the output comes back through UpdateResult. The
 * constructor builds the designer layout and then adds a folder button to the path editor that
 * fills the path from a file dialog. On Start, the file must exist, must be readable as code page
 * 1251 text, and must begin with a marker comment built from the Code of the model's
 * ExecuteScriptIdentifer. Any failed check writes a message into the read-only result box and
 * stops. UpdateResult clears that box and appends the first item of each console output entry.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Allabex.Core.Views.Events;
using Allabex.Smeta.WinViews.Events;
using Allabex.Smeta.WinViews.UI.Abstract;
using Allabex.Smeta.Views.UI;
using Allabex.DbAdmin.Views.Events;
using Allabex.Core.DomainObjects;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.DomainObjects.OutcomeIdentifiers;

namespace Allabex.Smeta.WinViews.UI
{
    /// <summary>
    /// Вид формы для выполнения скрипта
    /// </summary>
    public class ExecuteScriptViewUI : BaseSmetaViewUI, IExecuteScriptView
    {
        private IContainer components;

        #region Конструктор

        public ExecuteScriptViewUI()
        {
            this.InitializeComponent();
            this.Icon = Core.ResourceProvider.ResourceProvider.LoadImage("import").ToIcon();

            // The button is added after InitializeComponent, because ScriptPathEditor only exists
            // once the designer code has created it.
            var OpenFile = new Infragistics.Win.UltraWinEditors.EditorButton("FILE");
            OpenFile.Appearance.Image = Core.ResourceProvider.ResourceProvider.LoadImage("folder");
            OpenFile.Click += OpenFile_Clicked;

            ScriptPathEditor.ButtonsRight.Add(OpenFile);
        }

        /// <summary>
        /// Нажатие кнопки для выбора файла
        /// Открываем диалоговое окно выбора файла
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenFile_Clicked(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            using (var OpenFileDialog = new OpenFileDialog())
            {
                if (OpenFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Cancelling the dialog leaves the current path text unchanged.
                    this.ScriptPathEditor.Text = OpenFileDialog.FileName;
                }
            }
        }

        #endregion

        #region IExecuteScriptView Members

        /// <summary>
        /// Событие выполнения скрипта
        /// </summary>
        public event Core.Views.Events.ViewEventHandler<IExecuteScriptView, SqlQueryExecuteEventArgs> SqlQueryExecuteEvent;

        /// <summary>
        /// Метод обновления вывода
        /// </summary>
        public void UpdateResult(SqlQueryExecuteResult result)
        {
            // The previous run's text is cleared first; entries are then joined with no separator,
            // so any line breaks must come from the entries themselves.
            this.ResultEditor.ResetText();
            foreach(var output in result.ConsoleOutput)
            {
                ResultEditor.AppendText(output.Item1);
            }
        }
        #endregion

        #region Обработчики событий

        /// <summary>
        /// Старт выполнения скрипта
        /// </summary>
        private void StartButton_Click(object sender, EventArgs e)
        {
            // An empty or missing path fails here, before any read is attempted.
            if (!File.Exists(ScriptPathEditor.Text))
            {
                this.ResultEditor.Text = "Файл не найден";
                return;
            }

            string script = null;

            try
            {
                // The text is decoded with the single-byte Windows Cyrillic code page 1251, not
                // the default encoding.
                script = File.ReadAllText(ScriptPathEditor.Text, Encoding.GetEncoding(1251));
            }
            catch (Exception ex)
            {
                // Unlike the other failures, this appends to the result box, so earlier output
                // stays above the error message.
                this.ResultEditor.AppendText($"Ошибка при открытии файла:\n");
                this.ResultEditor.AppendText(ex.Message);
                return;
            }

            // The cast requires the model's outcome identifier to be an ExecuteScriptIdentifer;
            // any other type throws InvalidCastException here.
            var executeScriptIdentifer = (ExecuteScriptIdentifer)this.Model.OutcomeIdentifier;

            // в начале файла должна находится строка вида
            // /*ArticleCreate*/
            if (!script.StartsWith($"/*{executeScriptIdentifer.Code}*/"))
            {
                this.ResultEditor.Text = "Выбран не верный файл";
                return;
            }

            // The whole file text, marker line included, is sent as SqlQuery; this view runs
            // nothing itself and only shows what UpdateResult later passes back.
            ViewEventUtils.Fire(this.SqlQueryExecuteEvent, this,
                    new SqlQueryExecuteEventArgs
                    {
                        SqlQuery = script,
                    });
        }
        #endregion

        #region Методы

        /// <summary>
        /// Метод для освобождения памяти
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent

        /// <summary>
        /// Designer layout: every control is placed inside ksPanel1, which fills the form and is
        /// anchored on all sides so the result box grows with the window.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ScriptPathEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.StartButton = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ResultEditor = new System.Windows.Forms.RichTextBox();
            this.ksPanel1 = new Allabex.Core.WinViews.Controls.KSPanel();
            ((System.ComponentModel.ISupportInitialize)(this.ScriptPathEditor)).BeginInit();
            this.ksPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraLabel1
            // 
            appearance3.TextVAlignAsString = "Middle";
            this.ultraLabel1.Appearance = appearance3;
            this.ultraLabel1.Location = new System.Drawing.Point(11, 14);
            this.ultraLabel1.Margin = new System.Windows.Forms.Padding(4);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(83, 28);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Файл";
            // 
            // ScriptPathEditor
            // 
            this.ScriptPathEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ScriptPathEditor.Location = new System.Drawing.Point(64, 18);
            this.ScriptPathEditor.Margin = new System.Windows.Forms.Padding(4);
            this.ScriptPathEditor.Name = "ScriptPathEditor";
            this.ScriptPathEditor.Size = new System.Drawing.Size(752, 24);
            this.ScriptPathEditor.TabIndex = 1;
            // 
            // StartButton
            // 
            this.StartButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.StartButton.Location = new System.Drawing.Point(834, 17);
            this.StartButton.Margin = new System.Windows.Forms.Padding(4);
            this.StartButton.Name = "StartButton";
            this.StartButton.Size = new System.Drawing.Size(111, 28);
            this.StartButton.TabIndex = 2;
            this.StartButton.Text = "Выполнить";
            this.StartButton.Click += new System.EventHandler(this.StartButton_Click);
            // 
            // ultraLabel2
            // 
            appearance4.TextVAlignAsString = "Middle";
            this.ultraLabel2.Appearance = appearance4;
            this.ultraLabel2.Location = new System.Drawing.Point(11, 60);
            this.ultraLabel2.Margin = new System.Windows.Forms.Padding(4);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(133, 28);
            this.ultraLabel2.TabIndex = 4;
            this.ultraLabel2.Text = "Результат";
            // 
            // ResultEditor
            // 
            this.ResultEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ResultEditor.Location = new System.Drawing.Point(11, 96);
            this.ResultEditor.Margin = new System.Windows.Forms.Padding(4);
            this.ResultEditor.Name = "ResultEditor";
            this.ResultEditor.ReadOnly = true;
            this.ResultEditor.Size = new System.Drawing.Size(934, 544);
            this.ResultEditor.TabIndex = 5;
            this.ResultEditor.Text = "";
            // 
            // ksPanel1
            // 
            this.ksPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ksPanel1.AutoScroll = false;
            this.ksPanel1.Controls.Add(this.ResultEditor);
            this.ksPanel1.Controls.Add(this.StartButton);
            this.ksPanel1.Controls.Add(this.ultraLabel2);
            this.ksPanel1.Controls.Add(this.ScriptPathEditor);
            this.ksPanel1.Controls.Add(this.ultraLabel1);
            this.ksPanel1.Location = new System.Drawing.Point(2, -1);
            this.ksPanel1.Name = "ksPanel1";
            this.ksPanel1.Size = new System.Drawing.Size(956, 657);
            this.ksPanel1.TabIndex = 6;
            // 
            // ExecuteScriptViewUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(960, 652);
            this.Controls.Add(this.ksPanel1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ExecuteScriptViewUI";
            this.Text = "Импорт";
            ((System.ComponentModel.ISupportInitialize)(this.ScriptPathEditor)).EndInit();
            this.ksPanel1.ResumeLayout(false);
            this.ksPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ScriptPathEditor;
        private Infragistics.Win.Misc.UltraButton StartButton;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private System.Windows.Forms.RichTextBox ResultEditor;
        private Core.WinViews.Controls.KSPanel ksPanel1;
    }
}
