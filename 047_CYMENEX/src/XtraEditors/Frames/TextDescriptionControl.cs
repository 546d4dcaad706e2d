/*
 * Hosts a rule editor above a captioned multi-line description box, and passes format-rule reads
 * and writes on to that editor. Assigning RuleControl places the editor in the top panel.
 * GetFormatRule and SetFormatRule then look up their target through GetFormatConditionRuleControl,
 * while Description reads and writes the memo text directly.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraLayout;

namespace CYMENEX.XtraEditors.Frames {
    [ToolboxItem(false)]
    public class TextDescriptionControl : XtraUserControl, IControlRuleBase, IFormatConditionRule {
        XtraUserControl ruleControl;
        public XtraUserControl RuleControl {
            get {
                return this.ruleControl;
            }
            set {
                ruleControl = value;
                // Clearing before adding leaves only the newly assigned control in the panel, so
                // each assignment replaces the previous editor rather than stacking a second one.
                this.pnlRuleContainer.Controls.Clear();
                this.pnlRuleContainer.Controls.Add(RuleControl);
            }
        }
        public string Description {
            get {
                return this.medTextDescription.Text;
            }
            set {
                this.medTextDescription.Text = value;
            }
        }

        public TextDescriptionControl() {
            InitializeComponent();
            // This must follow InitializeComponent, because the caption item and memo editor exist
            // only after it runs. The visible caption gets a trailing colon, but the accessible
            // name keeps the bare text.
            var captionDescription = Localizer.Active.GetLocalizedString(StringId.ParamDescription);
            this.sliCaptionDescription.Text = captionDescription + ":";
            this.medTextDescription.Properties.AccessibleName = captionDescription;
        }

        PanelControl IControlRuleBase.PnlFormatSetting {
            get {
                return (this.RuleControl as IControlRuleBase)?.PnlFormatSetting;
            }
        }

        FormatRule IFormatConditionRule.GetFormatRule() {
            return GetFormatConditionRuleControl()?.GetFormatRule();
        }
        void IFormatConditionRule.SetFormatRule(FormatRule formatRule) {
            GetFormatConditionRuleControl()?.SetFormatRule(formatRule);
        }
        /// <summary>
        /// Uses the hosted control itself when it is a rule, and otherwise the first child of its
        /// format-setting panel. If neither is found, GetFormatRule returns null and SetFormatRule
        /// does nothing.
        /// </summary>
        IFormatConditionRule GetFormatConditionRuleControl() {
            var ruleControl = this.ruleControl as IFormatConditionRule;
            if (ruleControl == null)
                ruleControl = (this.ruleControl as IControlRuleBase)?.PnlFormatSetting.Controls[0] as IFormatConditionRule;
            return ruleControl;
        }

        #region ComponentDesigner generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        LayoutControlGroup layoutControlGroup1;
        LayoutControl lcDescription;
        PanelControl pnlRuleContainer;
        MemoEdit medTextDescription;
        LayoutControlGroup Root;
        LayoutControlItem lciRuleContainer;
        SimpleLabelItem sliCaptionDescription;
        LayoutControlItem lciTextDescription;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stacks three rows with no gaps: the rule panel from 0 to 63 pixels, the caption from 63
        /// to 80, and the description from 80 to 126, which fills the control's 126-pixel height.
        /// </summary>
        private void InitializeComponent() {
            this.lcDescription = new CYMENEX.XtraLayout.LayoutControl();
            this.pnlRuleContainer = new CYMENEX.XtraEditors.PanelControl();
            this.medTextDescription = new CYMENEX.XtraEditors.MemoEdit();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lciRuleContainer = new CYMENEX.XtraLayout.LayoutControlItem();
            this.sliCaptionDescription = new CYMENEX.XtraLayout.SimpleLabelItem();
            this.lciTextDescription = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlGroup1 = new CYMENEX.XtraLayout.LayoutControlGroup();
            ((System.ComponentModel.ISupportInitialize)(this.lcDescription)).BeginInit();
            this.lcDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlRuleContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.medTextDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRuleContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sliCaptionDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTextDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            this.SuspendLayout();
            // 
            // lcDescription
            // 
            this.lcDescription.AutoScroll = false;
            this.lcDescription.AllowCustomization = false;
            this.lcDescription.Controls.Add(this.pnlRuleContainer);
            this.lcDescription.Controls.Add(this.medTextDescription);
            this.lcDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcDescription.Location = new System.Drawing.Point(0, 0);
            this.lcDescription.Name = "lcDescription";
            this.lcDescription.Root = this.Root;
            this.lcDescription.Size = new System.Drawing.Size(470, 126);
            this.lcDescription.TabIndex = 0;
            this.lcDescription.Text = "layoutControl1";
            // 
            // pnlRuleContainer
            // 
            this.pnlRuleContainer.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlRuleContainer.Location = new System.Drawing.Point(0, 0);
            this.pnlRuleContainer.Margin = new System.Windows.Forms.Padding(0);
            this.pnlRuleContainer.Name = "pnlRuleContainer";
            this.pnlRuleContainer.Size = new System.Drawing.Size(470, 63);
            this.pnlRuleContainer.TabIndex = 4;
            // 
            // medTextDescription
            // 
            this.medTextDescription.Location = new System.Drawing.Point(9, 82);
            this.medTextDescription.MinimumSize = new System.Drawing.Size(0, 42);
            this.medTextDescription.Name = "medTextDescription";
            this.medTextDescription.Size = new System.Drawing.Size(452, 42);
            this.medTextDescription.StyleController = this.lcDescription;
            this.medTextDescription.TabIndex = 5;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lciRuleContainer,
            this.sliCaptionDescription,
            this.lciTextDescription});
            this.Root.Name = "Root";
            this.Root.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(470, 126);
            this.Root.TextVisible = false;
            // 
            // lciRuleContainer
            // 
            this.lciRuleContainer.Control = this.pnlRuleContainer;
            this.lciRuleContainer.Location = new System.Drawing.Point(0, 0);
            this.lciRuleContainer.Name = "lciRuleContainer";
            this.lciRuleContainer.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciRuleContainer.Size = new System.Drawing.Size(470, 63);
            this.lciRuleContainer.TextSize = new System.Drawing.Size(0, 0);
            this.lciRuleContainer.TextVisible = false;
            // 
            // sliCaptionDescription
            // 
            this.sliCaptionDescription.AllowHotTrack = false;
            this.sliCaptionDescription.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.sliCaptionDescription.AppearanceItemCaption.Options.UseFont = true;
            this.sliCaptionDescription.Location = new System.Drawing.Point(0, 63);
            this.sliCaptionDescription.Name = "sliCaptionDescription";
            this.sliCaptionDescription.Padding = new CYMENEX.XtraLayout.Utils.Padding(9, 9, 2, 2);
            this.sliCaptionDescription.Size = new System.Drawing.Size(470, 17);
            this.sliCaptionDescription.Text = "Description:";
            this.sliCaptionDescription.TextSize = new System.Drawing.Size(67, 13);
            // 
            // lciTextDescription
            // 
            this.lciTextDescription.Control = this.medTextDescription;
            this.lciTextDescription.Location = new System.Drawing.Point(0, 80);
            this.lciTextDescription.Name = "lciTextDescription";
            this.lciTextDescription.Padding = new CYMENEX.XtraLayout.Utils.Padding(9, 9, 2, 2);
            this.lciTextDescription.Size = new System.Drawing.Size(470, 46);
            this.lciTextDescription.TextSize = new System.Drawing.Size(0, 0);
            this.lciTextDescription.TextVisible = false;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 31);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(458, 56);
            // 
            // TextDescriptionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcDescription);
            this.Name = "TextDescriptionControl";
            this.Size = new System.Drawing.Size(470, 126);
            ((System.ComponentModel.ISupportInitialize)(this.lcDescription)).EndInit();
            this.lcDescription.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlRuleContainer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.medTextDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRuleContainer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sliCaptionDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTextDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
