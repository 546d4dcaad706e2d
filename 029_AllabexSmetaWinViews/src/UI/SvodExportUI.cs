/*
 * Shows the stages of the model's import script as a stack of labels in a left panel, and raises
 * the events that drive an export. Draw builds one label per child element of the script root,
 * tagging each label with its element, then hooks Shown. When the form appears, ExportStart passes
 * the host container and the identifier links to its handlers. The two ShowCurrentStep overloads
 * then bold the label for the active stage, matched either by element name or by the model's
 * CurrentStep.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Allabex.Core.Configuration;
using Allabex.Core.Views.Events;
using Allabex.Core.WinViews.Abstract.WinHostContainer;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.WinViews.UI;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.DomainControllers.Models;
using Allabex.Smeta.DomainObjects;
using Allabex.Smeta.DomainObjects.OutcomeIdentifiers;
using Allabex.Smeta.Views.UI;
using Allabex.Utilities;

namespace Allabex.Smeta.WinViews.UI
{
    public class SvodExportUI : BaseDocumentView, ISvodExportView
    {
        /// <summary>
        /// Bottom edge of the last label placed. Draw resets it to 0 and each InitControl call
        /// moves it down, so labels stack in the order they are created.
        /// </summary>
        private int m_topControl;

        private const int CONTROL_LEFT = 10;

        private const int CONTROL_SPACING = 10;

        private readonly string m_outputDir;

        private IContainer components;

        private KSPanel ksPanel1;

        private WinHostContainer MainHostContainer;

        private KSPanel ksPanel2;

        public SvodExportUI()
        {
            InitializeComponent();
            // OutputDir returns this temp path, fixed once per view instance.
            m_outputDir = Path.GetTempPath();
        }

        private ISvodEodModel OutcomeInfoData
        {
            get { return (ISvodEodModel) Model; }
        }

        /// <summary>
        /// Событие для запроса листов экспорта
        /// </summary>
        public event ViewEventHandler<ISvodExportView, ExportStartEventArgs> ExportStart;

        /// <summary>
        /// Событие для запроса обработки очередного бланка
        /// </summary>
        public event ViewEventHandler<ISvodExportView, ProcessBrickEventArgs> ProcessBrick;

        /// <summary>
        /// Показывает, какой этап в данный момент выполняется
        /// </summary>
        /// <param name="stage">Название этапа</param>
        public void ShowCurrentStep(string stage)
        {
            // Only ControlBase controls tagged with an XElement are checked, which are the labels
            // from InitControl. Each one is set to bold or not bold, so the previous stage's
            // bolding is cleared.
            foreach (ControlBase control in ksPanel2.Controls.OfType<ControlBase>().Where(c => c.Tag is XElement))
            {
                // The stage string is compared with the local name of the tagged XElement.
                control.Appearance.FontData.Bold = ((XElement) control.Tag).Name.LocalName == stage ? DefaultableBoolean.True : DefaultableBoolean.False;
            }
        }

        /// <summary>
        /// Получить Идентификатор выгрузки свода доходов ЭОД.
        /// </summary>
        private SvodExportIdentifier Identifier
        {
            get { return (SvodExportIdentifier) Model.OutcomeIdentifier; }
        }
        
        private void Configure()
        {
            Shown += this_Shown;
            MainHostContainer.DefaultText = MainHostContainer.Text = string.Empty;
        }

        /// <summary>
        /// Вызывает событие для пользователей
        /// </summary>
        public void OnProcessBrick(ProcessBrickEventArgs args)
        {
            if (null != ProcessBrick)
            {
                ProcessBrick(this, args);
            }
        }

        private void this_Shown(object sender, EventArgs e)
        {
            if (null != ExportStart)
            {
                // MainHostContainer is handed out so handlers can place their own export content
                // in the right-hand area.
                ExportStart(this, new ExportStartEventArgs(MainHostContainer, Identifier.Links));
            }
        }

        public override void Draw(Allabex.Core.Views.ViewStates.IViewState viewState)
        {
            Configure();
            // A script with no root element gets no labels, and the stage panel stays empty.
            if (OutcomeInfoData.ImportScript.Root != null)
            {
                // Reset so a redraw starts stacking from the top again.
                m_topControl = 0;
                foreach (XElement xElement in OutcomeInfoData.ImportScript.Root.Elements())
                {
                    var control = new UltraLabel();
                    InitControl(control, xElement);
                }
            }
            base.Draw(viewState);
        }

        private void InitControl(Control control, XElement xElement)
        {
            // Each label sits CONTROL_SPACING below the previous one, using the height read before
            // AutoSize and the font are applied. With a height of h, the first label gets Top 10
            // and the next gets Top 10+h+10.
            control.Top = m_topControl + CONTROL_SPACING;
            m_topControl = control.Top + control.Height;
            control.Left = CONTROL_LEFT;
            control.AutoSize = true;
            control.Font = CustomSettings<SystemSettings, PlatformConfigSection>.Config.Font;
            control.Tag = xElement;
            XAttribute xAttribute = xElement.Attribute("title");
            // A title attribute gives the label text, and without one the element's local name is
            // shown.
            control.Text = xAttribute!=null ? xAttribute.Value : xElement.Name.LocalName;
            ksPanel2.Controls.Add(control);
        }

        public string OutputDir
        {
            get { return m_outputDir; }
        }

        public void ShowCurrentStep()
        {
            foreach (ControlBase control in ksPanel2.Controls.OfType<ControlBase>().Where(c => c.Tag is XElement))
            {
                // XElement keeps reference equality, so only the very element instance from
                // ImportScript that CurrentStep holds is bolded.
                control.Appearance.FontData.Bold = control.Tag.Equals(OutcomeInfoData.CurrentStep)
                                                       ? DefaultableBoolean.True
                                                       : DefaultableBoolean.False;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The left panel ksPanel2, 194 wide, holds the stage labels and MainHostContainer fills
        /// the rest of ksPanel1.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.ksPanel1 = new KSPanel();
            this.MainHostContainer = new WinHostContainer();
            this.ksPanel2 = new KSPanel();
            this.ksPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ksPanel1
            // 
            this.ksPanel1.AutoScroll = false;
            this.ksPanel1.Controls.Add(this.MainHostContainer);
            this.ksPanel1.Controls.Add(this.ksPanel2);
            this.ksPanel1.Dock = DockStyle.Fill;
            this.ksPanel1.Location = new System.Drawing.Point(0, 0);
            this.ksPanel1.Name = "ksPanel1";
            this.ksPanel1.Size = new System.Drawing.Size(766, 410);
            this.ksPanel1.TabIndex = 0;
            // 
            // MainHostContainer
            // 
            appearance1.AlphaLevel = ((short)(100));
            appearance1.BackColor = System.Drawing.Color.WhiteSmoke;
            appearance1.BackColorAlpha = Alpha.Opaque;
            appearance1.BorderColor = System.Drawing.Color.DarkGray;
            appearance1.ForegroundAlpha = Alpha.Opaque;
            appearance1.ImageBackgroundStyle = ImageBackgroundStyle.Stretched;
            appearance1.ImageHAlign = HAlign.Center;
            appearance1.ImageVAlign = VAlign.Middle;
            this.MainHostContainer.Appearance = appearance1;
            appearance2.BackColor = System.Drawing.SystemColors.Control;
            appearance2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MainHostContainer.ButtonAppearance = appearance2;
            appearance3.BackColor = System.Drawing.SystemColors.Control;
            appearance3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MainHostContainer.ButtonHotTrackAppearance = appearance3;
            appearance4.BackColor = System.Drawing.SystemColors.Control;
            appearance4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MainHostContainer.ButtonPressedAppearance = appearance4;
            this.MainHostContainer.ButtonsVisible = false;
            this.MainHostContainer.CaptionVisible = false;
            this.MainHostContainer.ControlBoxBackgroundColor = System.Drawing.Color.Transparent;
            this.MainHostContainer.ControlBoxBackgroundGradientMode = Allabex.Core.WinViews.Abstract.BaseControls.RoundedGroupBox.GroupBoxGradientMode.NoGradient;
            this.MainHostContainer.ControlBoxBorderVisible = false;
            this.MainHostContainer.ControlBoxDropShadowVisible = false;
            this.MainHostContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainHostContainer.ImageAutoSize = false;
            this.MainHostContainer.ImageLayout = WinHostContainer.ImageLayoutEnum.CenterImage;
            this.MainHostContainer.Location = new System.Drawing.Point(194, 0);
            this.MainHostContainer.Name = "MainHostContainer";
            this.MainHostContainer.ParentContainer = null;
            this.MainHostContainer.Size = new System.Drawing.Size(572, 410);
            this.MainHostContainer.TabIndex = 1;
            this.MainHostContainer.TextColor = System.Drawing.SystemColors.ControlText;
            this.MainHostContainer.TextFont = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // ksPanel2
            // 
            this.ksPanel2.AutoScroll = false;
            this.ksPanel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.ksPanel2.Location = new System.Drawing.Point(0, 0);
            this.ksPanel2.Name = "ksPanel2";
            this.ksPanel2.Size = new System.Drawing.Size(194, 410);
            this.ksPanel2.TabIndex = 0;
            // 
            // ExportViewUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Caption = "Экспорт";
            this.ClientSize = new System.Drawing.Size(766, 410);
            this.Controls.Add(this.ksPanel1);
            this.Name = "ExportViewUI";
            this.Text = "Экспорт";
            this.ksPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
