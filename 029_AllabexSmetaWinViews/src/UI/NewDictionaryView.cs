/*
 * Shows a document edit form as a dialog with OK and Cancel buttons. Draw arranges the form so
 * that the data panel keeps only the visible bound controls and their labels. Pressing OK does not
 * close the form; it cancels the close and raises OpenRealDocument, and every other result closes
 * through the base logic.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Allabex.Core.DomainModels;
using Allabex.Core.DomainModels.Documents;
using Allabex.Core.DomainModels.Mvp;
using Allabex.Core.DomainObjects;
using Allabex.Core.DomainObjects.Macros;
using Allabex.Core.Utilities;
using Allabex.Core.ViewDebugging;
using Allabex.Core.ViewDebugging.WinTools.Debugger;
using Allabex.Core.ViewDebugging.WinTools.ViewAbout;
using Allabex.Core.Views;
using Allabex.Core.Views.Controls;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.UI;
using Allabex.Core.Views.UI.Simple;
using Allabex.Core.Views.ViewStates;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.WinViews.Personalization;
using Allabex.Core.WinViews.UI;
using Allabex.Core.WinViews.UltraExtenders;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.Views.UI;
using Allabex.Smeta.Views.ViewStates;
using System;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Allabex.Smeta.WinViews.UI {
    /// <summary>
    /// Uses the same DocumentEditView base as the other dictionary views. The closing and drawing
    /// steps differ, as described below.
    /// </summary>
    public class NewDictionaryView : DocumentEditView,INewDictionaryView {

        
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="ksWinControlBuilder"></param>
        public NewDictionaryView(KSWinControlBuilder ksWinControlBuilder) :
            base(ksWinControlBuilder) {
            // Puts panelSelectable inside ksPanel1. Draw later moves it next to DataPanel.
            InitializeComponent();
        }

        /// <summary>
        /// Событие перед закрытием окна, если вид был открыт как диалоговое
        /// </summary>
        public event ViewEventHandler<INewDictionaryView, EventArgs> OpenRealDocument;

        #region Обработчики событий
        /// <summary>
        /// When the result is OK, it is reset to None and the close is cancelled, so the form stays
        /// open while OpenRealDocument subscribers act. In that case the base closing logic is
        /// never called.
        /// </summary>
        protected override async System.Threading.Tasks.Task OnFormViewClosingAsync(FormClosingEventArgs e) {
            if (DialogResult == DialogResult.OK) {
                DialogResult = DialogResult.None;
                e.Cancel = true;
                ViewEventUtils.Fire(OpenRealDocument, this, null);
            } else {
                await base.OnFormViewClosingAsync(e);
            }
        }
        #endregion

        /// <summary>
        /// Перерисовать вид
        /// </summary>
        /// <param name="viewState"></param>
        public override void Draw(IViewState viewState) {
            // Removes DataPanel, the button panel and the status bar from their parents. They are
            // then added back to DataPanel's parent in a fixed order, which sets their order in
            // that collection and so the order WinForms uses for docking.
            var parent = DataPanel.Parent;
            parent.Controls.Remove(DataPanel);
            panelSelectable.Parent.Controls.Remove(panelSelectable);
            StatusBar.Parent.Controls.Remove(StatusBar);

            parent.Controls.Add(DataPanel);
            parent.Controls.Add(panelSelectable);
            parent.Controls.Add(StatusBar);

            base.Draw(viewState);

            // Searches the whole DataPanel tree for IKSControls whose AltVisible is set, and
            // collects their labels as well.
            var availableControls = ControlUtils.FindControls(DataPanel, c => c is IKSControl && ((IKSControl)c).AltVisible, true, true);
            var availableLabels = availableControls.Where(c => ((IKSControl)c).LabelControl != null).Select(c => (Control)((IKSControl)c).LabelControl);
            // Only direct children of DataPanel are removed. A container is removed unless it is
            // itself a listed control or label, and any visible controls nested inside it
            // disappear with it.
            var gridsAndGroupBoxes = DataPanel.Controls.OfType<Control>().Except(availableControls).Except(availableLabels).ToList();
            foreach (var control in gridsAndGroupBoxes) {
                DataPanel.Controls.Remove(control);
            }
        }

        #region Designer

        /// <summary>
        /// Disposed in Dispose when set. The designer code here does not create it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        public Allabex.Core.WinViews.Controls.KSPanel panelSelectable;
        private Infragistics.Win.Misc.UltraButton ubCancel;
        private Infragistics.Win.Misc.UltraButton ubOK;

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

        #region Код, automatically created by the Form Designer

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.panelSelectable = new Allabex.Core.WinViews.Controls.KSPanel();
            this.ubCancel = new Infragistics.Win.Misc.UltraButton();
            this.ubOK = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager)).BeginInit();
            this.ksPanel1.SuspendLayout();
            this.panelSelectable.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraToolbarsManager
            // 
            this.ultraToolbarsManager.MenuSettings.ForceSerialization = true;
            this.ultraToolbarsManager.ToolbarSettings.ForceSerialization = true;
            // 
            // ksPanel1
            // 
            this.ksPanel1.Controls.Add(this.panelSelectable);
            this.ksPanel1.Size = new System.Drawing.Size(842, 469);
            // 
            // panelSelectable
            // 
            this.panelSelectable.AutoScroll = false;
            this.panelSelectable.Controls.Add(this.ubCancel);
            this.panelSelectable.Controls.Add(this.ubOK);
            this.panelSelectable.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelSelectable.Location = new System.Drawing.Point(0, 435);
            this.panelSelectable.Name = "panelSelectable";
            this.panelSelectable.Size = new System.Drawing.Size(842, 34);
            this.panelSelectable.TabIndex = 997;
            this.panelSelectable.UseBeginInvokeOnSizeChanged = false;
            // 
            // ubCancel
            // 
            this.ubCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ubCancel.Location = new System.Drawing.Point(759, 6);
            this.ubCancel.Name = "ubCancel";
            this.ubCancel.Size = new System.Drawing.Size(75, 23);
            this.ubCancel.TabIndex = 999;
            this.ubCancel.Text = "Отмена";
            this.ubCancel.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // ubOK
            // 
            this.ubOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ubOK.Location = new System.Drawing.Point(678, 6);
            this.ubOK.Name = "ubOK";
            this.ubOK.Size = new System.Drawing.Size(75, 23);
            this.ubOK.TabIndex = 998;
            this.ubOK.Text = "ОК";
            this.ubOK.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // NewDictionaryView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(842, 492);
            this.Name = "NewDictionaryView";
            this.Text = "NewDictionaryView";
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager)).EndInit();
            this.ksPanel1.ResumeLayout(false);
            this.panelSelectable.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion


        #endregion
    }
}
