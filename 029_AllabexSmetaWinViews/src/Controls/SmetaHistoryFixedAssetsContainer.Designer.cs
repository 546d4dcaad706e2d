using System.ComponentModel;
using Allabex.Core.Views.Controls;
using Allabex.Core.WinViews.Abstract.WinHostContainer;
using Allabex.Core.WinViews.KSControls;

namespace Allabex.Smeta.WinViews.Controls
{
    partial class SmetaHistoryFixedAssetsContainer
    {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.WinHostContainer = new Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer();
            this.SuspendLayout();
            // 
            // WinHostContainer
            // 
            appearance1.AlphaLevel = ((short)(100));
            appearance1.BackColor = System.Drawing.Color.WhiteSmoke;
            appearance1.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance1.BorderColor = System.Drawing.Color.DarkGray;
            appearance1.ForegroundAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance1.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.WinHostContainer.Appearance = appearance1;
            appearance2.BackColor = System.Drawing.SystemColors.Control;
            appearance2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.WinHostContainer.ButtonAppearance = appearance2;
            appearance3.BackColor = System.Drawing.SystemColors.Control;
            appearance3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.WinHostContainer.ButtonHotTrackAppearance = appearance3;
            appearance4.BackColor = System.Drawing.SystemColors.Control;
            appearance4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.WinHostContainer.ButtonPressedAppearance = appearance4;
            this.WinHostContainer.ButtonsVisible = false;
            this.WinHostContainer.CaptionVisible = false;
            this.WinHostContainer.ControlBoxBackgroundColor = System.Drawing.Color.Transparent;
            this.WinHostContainer.ControlBoxBackgroundGradientMode = Allabex.Core.WinViews.Abstract.BaseControls.RoundedGroupBox.GroupBoxGradientMode.Flat;
            this.WinHostContainer.ControlBoxBorderVisible = false;
            this.WinHostContainer.ControlBoxDropShadowVisible = false;
            this.WinHostContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WinHostContainer.FogAlphaLevel = ((short)(100));
            this.WinHostContainer.ImageAutoSize = false;
            this.WinHostContainer.ImageLayout = Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer.ImageLayoutEnum.NoImage;
            this.WinHostContainer.Location = new System.Drawing.Point(0, 0);
            this.WinHostContainer.Name = "WinHostContainer";
            this.WinHostContainer.ParentContainer = null;
            this.WinHostContainer.Size = new System.Drawing.Size(602, 303);
            this.WinHostContainer.TabIndex = 0;
            this.WinHostContainer.TextColor = System.Drawing.SystemColors.ControlText;
            this.WinHostContainer.TextFont = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Italic);
            // 
            // SmetaHistoryFixedAssetsContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.WinHostContainer);
            this.Name = "SmetaHistoryFixedAssetsContainer";
            this.Size = new System.Drawing.Size(602, 303);
            this.ResumeLayout(false);

        }
        public WinHostContainer WinHostContainer;
        #endregion

        #region Implementation of IKSControl

        [Browsable(false)]
        public bool IsEmpty
        {
            get { return false; }
        }

        [Description("Профиль разрешен"), DefaultValue(true)]
        public bool ProfileEnabled { get; set; }

        public void LoadProfile()
        {
        }

        public void SaveProfile()
        {
        }

        public void ClearProfile()
        {
        }

        public void DeleteProfile()
        {
        }

        [Description("Ключ профиля"), DefaultValue("")]
        public string ProfileKey { get; set; }


        [Browsable(false)]
        public Allabex.Core.DomainObjects.ControlSchema2 Schema { get; set; }

        /// <summary>
        /// Модель контроллера
        /// </summary>
        [Browsable(false)]
        public Core.DomainModels.Documents.IDocumentEditModel DocumentEditModel { get; private set; }

        /// <summary>
        /// Представление контроллера
        /// </summary>
        [Browsable(false)]
        public Core.Views.IBaseDocumentEditView View { get; private set; }

        /// <summary>
        /// Установка модели и преставления для контроллера
        /// </summary>
        /// <param name="model"></param>
        /// <param name="view"></param>
        public void SetModelAndView(Core.DomainModels.Documents.IDocumentEditModel model,
                                    Core.Views.IBaseDocumentEditView view)
        {
            DocumentEditModel = model;
            View = view;
        }

        [Browsable(false)]
        public KSControlsCollection KSControls { get; set; }

        [Browsable(false)]
        public IKSControl LabelControl { get; set; }

        [Description("Разрешена привязка к данным"), DefaultValue(true)]
        public bool IsBindable { get; set; }

        [Browsable(false)]
        public string BindingPropertyName { get; set; }

        [Browsable(false)]
        public bool AllowEmpty { get; set; }

        [Description("Только для чтения"), DefaultValue(false)]
        public bool ReadOnly { get; set; }

        [Browsable(false)]
        public string ObjectCode
        {
            get
            {
                return Schema?.ObjectCode;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsClassicStyle { get; set; }

        public void Initialize()
        {
        }

        public void AdditionalTune()
        {
        }

        public void BindData()
        {
        }

        public bool AltVisible { get; set; }

        public bool DictionaryEnabled { get; set; }


        public System.Collections.IList Controls
        {
            get { return base.Controls; }
        }

        public Core.Views.Controls.KSAnchorStyles Anchor
        {
            get { return (Core.Views.Controls.KSAnchorStyles)base.Anchor; }
            set { base.Anchor = (System.Windows.Forms.AnchorStyles)value; }
        }

        public Core.Views.Controls.KSDockStyle Dock
        {
            get { return KSControlUtils.ToKSDockStyles(base.Dock); }
            set { base.Dock = KSControlUtils.ToDockStyles(value); }
        }

        public void BindData(string bindingPropertyName, System.Data.DataSet dataset, string path,
                             int defaultBindingPosition)
        {
            Core.WinViews.Utils.ControlUtils.BindData(this, bindingPropertyName, dataset, path,
                                                       defaultBindingPosition);
        }

        public void BindData2(string bindingPropertyName, System.Data.DataSet dataset, string path,
                              int defaultBindingPosition)
        {
            Core.WinViews.Utils.ControlUtils.BindData2(this, bindingPropertyName, dataset, path,
                                                        defaultBindingPosition);
        }

        #endregion
    }
}
