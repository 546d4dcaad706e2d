/*
 * Hosts two nested dictionary views side by side in a split container, and acts as a selection
 * dialog with OK and Cancel when drawn with a MacrosViewState. Draw stores that state and
 * collapses the right pane for one left dictionary code. It then calls Configure, which sets the
 * title, disables and shows or hides the button panel, and wires OK only in selecting mode. OnLoad
 * restores the splitter position and raises LoadDictionaries with both host containers so a
 * subscriber can fill them. AllLoaded enables the buttons once the model reports both sides
 * loaded. On close, the splitter position is saved under the same ObjectCode and the OK handler is
 * unhooked.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;

using Allabex.Core.ResourceProvider;
using Allabex.Core.WinViews;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.WinViews.Utils;
using Allabex.Core.WinViews.ViewProvider;
using Allabex.Core.Views;
using Allabex.Core.Views.Abstract.HostContainer;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.UI.Abstract;
using Allabex.Core.Views.ViewStates;
using Allabex.Smeta.DomainModels.Documents;
using Allabex.Smeta.Views.UI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Allabex.Core.WinViews.UI;


namespace Allabex.Smeta.WinViews.UI
{
    public class CompositeDictionaryViewUI : BaseDocumentEditView, ICompositeDictionaryView
    {
        /// <summary>
        /// Доступ к кнопке отмены для QA
        /// </summary>
        public UltraButton ubCancelQa
        {
            // Exposes the private designer field to outside code. The three properties below
            // follow the same pattern.
            get
            {
                return this.ubCancel;
            }
        }
        /// <summary>
        /// Доступ к кнопке ОК для QA
        /// </summary>
        public UltraButton ubOKQa
        {
            get
            {
                return this.ubOK;
            }
        }
        /// <summary>
        /// Доступ к левому внешнему контейнеру для QA
        /// </summary>
        public Core.WinViews.Abstract.WinHostContainer.WinHostContainer HostContainerLeftQa
        {
            get
            {
                return this.HostContainerLeft;
            }
        }
        /// <summary>
        /// Доступ к правому внешнему контейнеру для QA
        /// </summary>
        public Core.WinViews.Abstract.WinHostContainer.WinHostContainer HostContainerRightQa
        {
            get
            {
                return this.HostContainerRight;
            }
        }
        /// <summary>
        /// Событие загрузки в форму отображения словарей
        /// </summary>
        public event ViewEventHandler<ICompositeDictionaryView, LoadDictionariesEventArgs> LoadDictionaries;
        /// <summary>
        /// Модель для работы с данными
        /// </summary>
        private CompositeDictionaryModel OutcomeInfoData
        {
            get
            {
                // The model is cast on every access, so a model of another type throws
                // InvalidCastException.
                return (CompositeDictionaryModel) this.Model;
            }
        }

        public void AllLoaded()
        {
            // Both flags must be set before the panel is enabled, so a call made after only one
            // side has loaded does nothing. This method only ever enables the panel and never
            // disables it.
            if(OutcomeInfoData.LeftDictLoaded && OutcomeInfoData.RightDictLoaded)
            {
                panelSelectable.Enabled = true;
            }
        }

        public bool IsRightPartCollapsed
        {
            // Collapsing Panel2 hides the right host container and lets the left one take the full
            // width.
            get { return this.splitContainer1.Panel2Collapsed; }
            set { this.splitContainer1.Panel2Collapsed = value; }
        }


        /// <summary>
        /// Отображается ли форма для выбора объекта из словаря
        /// </summary>
        private bool IsSelecting
        {
            get
            {
                // True only when Draw received a MacrosViewState, because the `as` cast yields
                // null for any other state or for null.
                return m_viewState != null;
            }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public CompositeDictionaryViewUI()
        {
            InitializeComponent();

            this.Icon = Allabex.Core.WinViews.Utils.GdiImageUtils.ToIcon(ResourceProvider.LoadImage("copy"));

        }


        /// <summary>
        /// Действия перед закрытием формы
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFormViewClosed(FormClosedEventArgs e)
        {
            // The profile key is the same ObjectCode that OnLoad reads, so the saved splitter
            // position is restored the next time this dictionary opens.
            SplitterUtils.SaveProfile(this.splitContainer1, OutcomeInfoData.ObjectCode);

            // The same condition that subscribed the handler in Configure decides whether it is
            // removed here.
            if (IsSelecting)
            {
                this.ubOK.Click -= new EventHandler(ubOK_Click);
            }

            base.OnFormViewClosed(e);
        }

        /// <summary>
        /// Настройка
        /// </summary>
        private void Configure()
        {
            this.Text = Model.DocumentSettings.Title;
            Allabex.Core.WinViews.Utils.SplitContainerUtils.Configure(splitContainer1);

            // The buttons start disabled and stay that way until AllLoaded sees both dictionaries
            // loaded.
            panelSelectable.Enabled = false;
            // Outside selecting mode the OK/Cancel panel is hidden entirely.
            this.panelSelectable.Visible = IsSelecting;

            if (IsSelecting)
            {
                this.ubOK.Click += new EventHandler(ubOK_Click);
                this.MinimizeBox = false;
            }

            // The placeholder becomes both the current text and the default text of the right
            // container.
            HostContainerRight.DefaultText = HostContainerRight.Text = "Выберите запись";
        }

        /// <summary>
        /// Нажатие на кнопку ОК
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ubOK_Click(object sender, EventArgs e)
        {
            // The right container may have no nested form yet, for example if nothing has been
            // loaded into it.
            var dictionary = HostContainerRight.NestedForm;
            if (dictionary != null)
            {
                // Marking the nested form OK before closing means its DialogResult reads OK when
                // this view closes.
                dictionary.DialogResult = DialogResult.OK;
            }
            // The returned task is not awaited, so the click handler returns before the close
            // completes.
            CloseViewAsync ();
        }

        /// <summary>
        /// Отрисовать представление
        /// </summary>
        /// <param name="viewState"></param>
        public override void Draw(IViewState viewState)
        {
            // The state must be stored before Configure runs, because IsSelecting and therefore
            // Configure read it.
            m_viewState = viewState as MacrosViewState;
            // Only this exact left dictionary code collapses the right pane; every other code
            // shows both panes.
            IsRightPartCollapsed = OutcomeInfoData.ObjectCodeLeft == "REESTR_TASK_DOCS";

            Configure();

            base.Draw(viewState);
        }

        /// <summary>
        /// Загрузка представления
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // The base load runs first, then the splitter position is restored, then the
            // dictionaries are requested.
            base.OnLoad(e);

            SplitterUtils.LoadProfile(this.splitContainer1, OutcomeInfoData.ObjectCode);

            // The event is raised only when someone has subscribed to it.
            if (LoadDictionaries != null)
            {
                // Both host containers are passed in the event arguments so the handler can place
                // nested views into them.
                ViewEventUtils.Fire(LoadDictionaries, this, new LoadDictionariesEventArgs(HostContainerLeft, HostContainerRight));
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ksPanel1 = new Allabex.Core.WinViews.Controls.KSPanel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.HostContainerLeft = new Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer();
            this.HostContainerRight = new Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            this.panelSelectable = new Allabex.Core.WinViews.Controls.KSPanel();
            this.ubCancel = new Infragistics.Win.Misc.UltraButton();
            this.ubOK = new Infragistics.Win.Misc.UltraButton();
            this.ksPanel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelSelectable.SuspendLayout();
            this.SuspendLayout();
            // 
            // ksPanel1
            // 
            this.ksPanel1.AutoScroll = false;
            this.ksPanel1.Controls.Add(this.splitContainer1);
            this.ksPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ksPanel1.Location = new System.Drawing.Point(0, 0);
            this.ksPanel1.Name = "ksPanel1";
            this.ksPanel1.Size = new System.Drawing.Size(595, 314);
            this.ksPanel1.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.HostContainerLeft);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.HostContainerRight);
            this.splitContainer1.Size = new System.Drawing.Size(595, 314);
            this.splitContainer1.SplitterDistance = 184;
            this.splitContainer1.TabIndex = 0;
            // 
            // HostContainerLeft
            // 
            appearance2.AlphaLevel = ((short)(100));
            appearance2.BackColor = System.Drawing.Color.WhiteSmoke;
            appearance2.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            appearance2.BorderColor = System.Drawing.Color.DarkGray;
            appearance2.ForegroundAlpha = Infragistics.Win.Alpha.Transparent;
            appearance2.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance2.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.HostContainerLeft.Appearance = appearance2;
            appearance3.BackColor = System.Drawing.SystemColors.Control;
            appearance3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.HostContainerLeft.ButtonAppearance = appearance3;
            appearance4.BackColor = System.Drawing.SystemColors.Control;
            appearance4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.HostContainerLeft.ButtonHotTrackAppearance = appearance4;
            appearance5.BackColor = System.Drawing.SystemColors.Control;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.HostContainerLeft.ButtonPressedAppearance = appearance5;
            this.HostContainerLeft.ButtonsVisible = false;
            this.HostContainerLeft.CaptionVisible = false;
            this.HostContainerLeft.ControlBoxBackgroundColor = System.Drawing.Color.Transparent;
            this.HostContainerLeft.ControlBoxBackgroundGradientMode = Allabex.Core.WinViews.Abstract.BaseControls.RoundedGroupBox.GroupBoxGradientMode.None;
            this.HostContainerLeft.ControlBoxBorderVisible = false;
            this.HostContainerLeft.ControlBoxDropShadowVisible = false;
            this.HostContainerLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HostContainerLeft.FogAlphaLevel = ((short)(100));
            this.HostContainerLeft.ImageAutoSize = false;
            this.HostContainerLeft.ImageLayout = Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer.ImageLayoutEnum.None;
            this.HostContainerLeft.Location = new System.Drawing.Point(0, 0);
            this.HostContainerLeft.Name = "HostContainerLeft";
            this.HostContainerLeft.ParentContainer = null;
            this.HostContainerLeft.Size = new System.Drawing.Size(184, 314);
            this.HostContainerLeft.TabIndex = 0;
            this.HostContainerLeft.TextColor = System.Drawing.SystemColors.ControlText;
            this.HostContainerLeft.TextFont = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Italic);
            // 
            // HostContainerRight
            // 
            appearance6.AlphaLevel = ((short)(100));
            appearance6.BackColor = System.Drawing.Color.WhiteSmoke;
            appearance6.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            appearance6.BorderColor = System.Drawing.Color.DarkGray;
            appearance6.ForegroundAlpha = Infragistics.Win.Alpha.Transparent;
            appearance6.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            appearance6.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance6.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.HostContainerRight.Appearance = appearance6;
            appearance7.BackColor = System.Drawing.SystemColors.Control;
            appearance7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.HostContainerRight.ButtonAppearance = appearance7;
            appearance8.BackColor = System.Drawing.SystemColors.Control;
            appearance8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.HostContainerRight.ButtonHotTrackAppearance = appearance8;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.HostContainerRight.ButtonPressedAppearance = appearance9;
            this.HostContainerRight.ButtonsVisible = false;
            this.HostContainerRight.CaptionVisible = false;
            this.HostContainerRight.ControlBoxBackgroundColor = System.Drawing.Color.Transparent;
            this.HostContainerRight.ControlBoxBackgroundGradientMode = Allabex.Core.WinViews.Abstract.BaseControls.RoundedGroupBox.GroupBoxGradientMode.None;
            this.HostContainerRight.ControlBoxBorderVisible = false;
            this.HostContainerRight.ControlBoxDropShadowVisible = false;
            this.HostContainerRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HostContainerRight.FogAlphaLevel = ((short)(100));
            this.HostContainerRight.ImageAutoSize = false;
            this.HostContainerRight.ImageLayout = Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer.ImageLayoutEnum.None;
            this.HostContainerRight.Location = new System.Drawing.Point(0, 0);
            this.HostContainerRight.Name = "HostContainerRight";
            this.HostContainerRight.ParentContainer = null;
            this.HostContainerRight.Size = new System.Drawing.Size(407, 314);
            this.HostContainerRight.TabIndex = 0;
            this.HostContainerRight.TextColor = System.Drawing.SystemColors.ControlText;
            this.HostContainerRight.TextFont = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Italic);
            // 
            // panelSelectable
            // 
            this.panelSelectable.AutoScroll = false;
            this.panelSelectable.Controls.Add(this.ubCancel);
            this.panelSelectable.Controls.Add(this.ubOK);
            this.panelSelectable.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelSelectable.Location = new System.Drawing.Point(0, 280);
            this.panelSelectable.Name = "panelSelectable";
            this.panelSelectable.Size = new System.Drawing.Size(595, 34);
            this.panelSelectable.TabIndex = 19;
            // 
            // ubCancel
            // 
            this.ubCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ubCancel.Location = new System.Drawing.Point(512, 6);
            this.ubCancel.Name = "ubCancel";
            this.ubCancel.Size = new System.Drawing.Size(75, 23);
            this.ubCancel.TabIndex = 3;
            this.ubCancel.Text = "Отмена";
            this.ubCancel.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // ubOK
            // 
            this.ubOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubOK.Location = new System.Drawing.Point(431, 6);
            this.ubOK.Name = "ubOK";
            this.ubOK.Size = new System.Drawing.Size(75, 23);
            this.ubOK.TabIndex = 2;
            this.ubOK.Text = "ОК";
            this.ubOK.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // CompositeDictionaryViewUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Caption = "CompositeDictionaryViewUI";
            this.ClientSize = new System.Drawing.Size(595, 314);
            this.Controls.Add(this.ksPanel1);
            this.Controls.Add(this.panelSelectable);
            this.Name = "CompositeDictionaryViewUI";
            this.Text = "CompositeDictionaryViewUI";
            this.ksPanel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panelSelectable.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Null unless Draw received a MacrosViewState; this field drives IsSelecting.
        /// </summary>
        private Core.Views.ViewStates.MacrosViewState m_viewState;
        private System.ComponentModel.IContainer components;
        private Allabex.Core.WinViews.Controls.KSPanel ksPanel1;
        private Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer HostContainerLeft;
        private Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer HostContainerRight;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Allabex.Core.WinViews.Controls.KSPanel panelSelectable;
        private Infragistics.Win.Misc.UltraButton ubCancel;
        private Infragistics.Win.Misc.UltraButton ubOK;
    }
}
