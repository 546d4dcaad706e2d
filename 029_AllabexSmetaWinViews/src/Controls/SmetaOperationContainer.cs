/*
 * Wraps a single WinHostContainer, docked to fill and shown without caption or buttons, as a
 * framework control that forms and binders can place. Most IKSControl and profile members are
 * plain stored properties or empty methods, so the control carries schema, model and view
 * references without acting on them. Explicit IWinMonoControl members forward to the matching
 * Control members. Anchor and Dock translate between the framework's enums and the WinForms ones,
 * and the BindData overloads with arguments hand the work to ControlUtils.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Allabex.Core;
using Allabex.Core.Views.Controls;
using Allabex.Core.WinViews.KSControls;
using Allabex.Core.WinViews.Utils;
using Allabex.Core.DomainModels.Documents;
using Allabex.Core.DomainObjects;
using System.ComponentModel;
using IDocumentEditModel = Allabex.Core.DomainModels.Documents.IDocumentEditModel;
using IBaseDocumentEditView = Allabex.Core.Views.IBaseDocumentEditView;
using Allabex.Core.Views.Abstract.ViewContext;
using Allabex.Core.Views.Abstract;
using Allabex.Core.Views;
using System.Drawing;
using Allabex.Core.WinViews.Abstract.WinHostContainer;
using Infragistics.Win;

namespace Allabex.Smeta.WinViews.Controls
{
	public class SmetaOperationContainer : UserControl, IKSControl, IProfileControl, IDisposable, IWinMonoControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Public so that owners can place hosted content in it; it is the only child control that
        /// InitializeComponent adds.
        /// </summary>
        public Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer WinHostContainer;

        #region Конструктор
        public SmetaOperationContainer()
        {
            InitializeComponent();
        }
		#endregion

        #region Профиль
        /// <summary>
        /// Always false, so callers never treat this container as empty.
        /// </summary>
        [Browsable(false)]
        public bool IsEmpty
        {
            get
            {
                return false;
            }
        }
        [DefaultValue(true), Description("Профиль разрешен")]
        public bool ProfileEnabled { get; set; }
		/// <summary>
		/// The profile methods do nothing; ProfileKey and ProfileEnabled are only stored.
		/// </summary>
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
        [DefaultValue(""), Description("Ключ профиля")]
        public string ProfileKey { get; set; }
        #endregion

        #region IBaseControl Members
        [Browsable(false)]
        public ControlSchema2 Schema { get; set; }
        
        #endregion

        #region IBaseControl Members

        [Browsable(false)]
        public IDocumentEditModel DocumentEditModel { get; private set; }
        [Browsable(false)]
        public IBaseDocumentEditView View { get; private set; }

        /// <summary>
        /// Stores both references as given; nothing in this class reads them, and null is accepted.
        /// </summary>
        public void SetModelAndView(IDocumentEditModel model, IBaseDocumentEditView view)
        {
            DocumentEditModel = model;
            View = view;
        }

        #endregion

        #region IKSControl Members

        [Description("Разрешена привязка к данным"),DefaultValue(true)]
        public bool IsBindable { get; set; }
		[Browsable(false)]
		public string BindingPropertyName { get; set; }
		[Browsable(false)]
		public bool AllowEmpty { get; set; }
		[DefaultValue(false),Description("Только для чтения")]
		public bool ReadOnly { get; set; }
		
		[Browsable(false)]
		public string ObjectCode
		{
			// Null when no Schema is assigned.
			get { return Schema != null ? Schema.ObjectCode : null; }
		}

	    [Browsable(false)]
	    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	    public bool IsClassicStyle { get; set; }

		/// <summary>
		/// Initialize, AdditionalTune and the parameterless BindData do nothing here.
		/// </summary>
		public void Initialize()
		{
		}
		public void AdditionalTune()
		{
		}
		public void BindData()
		{
		}
        
        #endregion

        #region IBaseKSControl Members
        /// <summary>
        /// Hides Control.Controls to expose the same collection through a non-generic IList.
        /// </summary>
        public new System.Collections.IList Controls
        {
            get { return base.Controls; }
        }
        public new KSAnchorStyles Anchor
        {
            // A plain cast keeps the numeric flag value, so each KSAnchorStyles value maps to the
            // AnchorStyles value with the same number.
            get { return (KSAnchorStyles)base.Anchor; }
            set { base.Anchor = (AnchorStyles)value; }
        }
        public new KSDockStyle Dock
        {
            // Unlike Anchor, Dock is converted through KSControlUtils in both directions.
            get{return KSControlUtils.ToKSDockStyles(base.Dock);}
            set { base.Dock = KSControlUtils.ToDockStyles(value); }
        }

        [Browsable(false)]
        public KSControlsCollection KSControls { get; set; }

        #endregion

        #region IKSControlNoBinding Members
        [Browsable(false)]
        public IKSControl LabelControl { get; set; }
        #endregion

        #region IKSControl Members

        /// <summary>
        /// Explicit implementation that reads and writes Control.Name.
        /// </summary>
        string IKSControl.Name
        {
            get { return Name; }
            set { this.Name = value; }
        }

        #endregion

        #region IWinMonoControl Members

        /// <summary>
        /// Each explicit member from here on forwards to the Control member of the same name; Right
        /// is read-only, as it is on Control.
        /// </summary>
        int Allabex.Core.Views.Controls.IWinMonoControl.TabIndex
        {
            get { return this.TabIndex; }
            set { this.TabIndex = value; }
        }

        bool Allabex.Core.Views.Controls.IWinMonoControl.TabStop
        {
            get { return this.TabStop; }
            set { this.TabStop = value; }
        }

        int Allabex.Core.Views.Controls.IWinMonoControl.Top
        {
            get { return this.Top; }
            set { this.Top = value; }
        }

        int Allabex.Core.Views.Controls.IWinMonoControl.Left
        {
            get { return this.Left; }
            set { this.Left = value; }
        }

        int Allabex.Core.Views.Controls.IWinMonoControl.Right
        {
            get { return this.Right; }
        }

        int Allabex.Core.Views.Controls.IWinMonoControl.Width
        {
            get { return this.Width; }
            set { this.Width = value; }
        }

        int Allabex.Core.Views.Controls.IWinMonoControl.Height
        {
            get { return this.Height; }
            set { this.Height = value; }
        }

        System.Drawing.Point Allabex.Core.Views.Controls.IWinMonoControl.Location
        {
            get { return this.Location; }
            set { this.Location = value; }
        }

        System.Drawing.Size Allabex.Core.Views.Controls.IWinMonoControl.Size
        {
            get { return this.Size; }
            set { this.Size = value; }
        }

        bool Allabex.Core.Views.Controls.IWinMonoControl.Visible
        {
            get { return this.Visible; }
            set { this.Visible = value; }
        }

        bool Allabex.Core.Views.Controls.IWinMonoControl.Enabled
        {
            get { return this.Enabled; }
            set { this.Enabled = value; }
        }

        void Allabex.Core.Views.Controls.IWinMonoControl.BringToFront()
        {
            this.BringToFront();
        }

        Point Allabex.Core.Views.Controls.IWinMonoControl.PointToScreen(Point point)
        {
            return this.PointToScreen(point);
        }

        /// <summary>
        /// Only stored; nothing in this class reads them.
        /// </summary>
        public bool AltVisible { get; set; }
        public bool DictionaryEnabled { get; set; }

        #endregion

        /// <summary>
        /// Both overloads pass this control and their arguments straight to ControlUtils.
        /// </summary>
        public void BindData(string bindingPropertyName, DataSet dataset, string path, int defaultBindingPosition)
        {
            ControlUtils.BindData(this, bindingPropertyName, dataset, path, defaultBindingPosition);
        }
        public void BindData2(string bindingPropertyName, DataSet dataset, string path, int defaultBindingPosition)
        {
            ControlUtils.BindData2(this, bindingPropertyName, dataset, path, defaultBindingPosition);
        }

        /// <summary>
        /// Disposes the designer components and then the base control, which in WinForms also
        /// disposes child controls such as WinHostContainer.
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
        /// Creates only the WinHostContainer; all its button appearances use system control
        /// colours, and its buttons and caption are hidden, so only its body shows.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            WinHostContainer = new Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer();
            SuspendLayout();
            // 
            // WinHostContainer
            // 
            appearance1.AlphaLevel = 100;
            appearance1.BackColor = System.Drawing.Color.WhiteSmoke;
            appearance1.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            appearance1.BorderColor = System.Drawing.Color.DarkGray;
            appearance1.ForegroundAlpha = Infragistics.Win.Alpha.Transparent;
            appearance1.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
            WinHostContainer.Appearance = appearance1;
            appearance2.BackColor = System.Drawing.SystemColors.Control;
            appearance2.ForeColor = System.Drawing.SystemColors.ControlText;
            WinHostContainer.ButtonAppearance = appearance2;
            appearance3.BackColor = System.Drawing.SystemColors.Control;
            appearance3.ForeColor = System.Drawing.SystemColors.ControlText;
            WinHostContainer.ButtonHotTrackAppearance = appearance3;
            appearance4.BackColor = System.Drawing.SystemColors.Control;
            appearance4.ForeColor = System.Drawing.SystemColors.ControlText;
            WinHostContainer.ButtonPressedAppearance = appearance4;
            WinHostContainer.ButtonsVisible = false;
            WinHostContainer.CaptionVisible = false;
            WinHostContainer.ControlBoxBackgroundColor = System.Drawing.Color.Transparent;
            WinHostContainer.ControlBoxBackgroundGradientMode = Allabex.Core.WinViews.Abstract.BaseControls.RoundedGroupBox.GroupBoxGradientMode.None;
            WinHostContainer.ControlBoxBorderVisible = false;
            WinHostContainer.ControlBoxDropShadowVisible = false;
            ((System.Windows.Forms.Control)WinHostContainer).Dock = System.Windows.Forms.DockStyle.Fill;
            WinHostContainer.FogAlphaLevel = 100;
            WinHostContainer.ImageAutoSize = false;
            WinHostContainer.ImageLayout = Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer.ImageLayoutEnum.None;
            WinHostContainer.Location = new System.Drawing.Point(0, 0);
            WinHostContainer.Name = "WinHostContainer";
            WinHostContainer.ParentContainer = null;
            WinHostContainer.Size = new System.Drawing.Size(444, 347);
            WinHostContainer.TabIndex = 0;
            WinHostContainer.TextColor = System.Drawing.SystemColors.ControlText;
            WinHostContainer.TextFont = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Italic);
            // 
            // SmetaOperationContainer
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(WinHostContainer);
            Name = "SmetaOperionContainer";
            Size = new System.Drawing.Size(444, 347);
            ResumeLayout(false);
        }
    }
}
