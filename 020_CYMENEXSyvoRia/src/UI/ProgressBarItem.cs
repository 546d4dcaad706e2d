/*
 * Shows a status bar progress bar that tracks long document operations and stays hidden the rest
 * of the time. After loading, it subscribes to the document model's start, progress and completion
 * events. Start makes it visible with the operation name and current value, progress updates the
 * value, and completion clears and hides it again.
 */
using CYMENEX.XtraBars;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
using System;
using CYMENEX.XtraBars.Ribbon;

namespace CYMENEX.SyvoRia.UI {
    public class ProgressBarItem : BarEditItem {
        public ProgressBarItem() {
            Edit = new RepositoryItemProgressBar();
            Alignment = BarItemLinkAlignment.Left;
            EditWidth = 150;
            (Edit as RepositoryItemProgressBar).Minimum = 0;
            (Edit as RepositoryItemProgressBar).Maximum = 100;
            Visibility = BarItemVisibility.Never;
        }
        public SpreadsheetControl Control { get; set; }
        protected override void AfterLoad() {
            base.AfterLoad();
            // Control must be assigned before loading completes, because it is dereferenced here
            // without a null check.
            DocumentModel documentModel = Control.InnerControl.DocumentModel;
            documentModel.OperationStarted += new OperationStartedEventHandler(OnOperationStarted);
            documentModel.ProgressTracking += new ProgressTrackingEventHandler(OnProgressTracking);
            documentModel.OperationCompleted += new OperationCompletedEventHandler(OnOperationCompleted);
        }
        private void OnOperationStarted(object sender, OperationStartedEventArgs e) {
            // Visibility, caption and value change inside one BeginUpdate/EndUpdate batch. The
            // finally block closes the batch even if an assignment throws.
            BeginUpdate();
            try {
                Visibility = BarItemVisibility.Always;
                Caption = e.DisplayName;
                EditValue = e.CurrentProgress; 
            }
            finally {  
                EndUpdate();  
            }
            Redraw();
            Control.UpdateCommandUI();
        }
        void Redraw() {
            // Under a ribbon, the status bar is invalidated and updated at once, so the newly
            // shown item paints before the operation continues. Without a ribbon, the item
            // refreshes itself.
            var ribbon = (base.Manager?.Form as RibbonControl);
            if (ribbon != null) {
                ribbon.StatusBar?.Invalidate();
                ribbon.StatusBar?.Update();
            } else {
                Refresh();
            }
        }
        void OnProgressTracking(object sender, ProgressTrackingEventArgs e) {
            EditValue = e.CurrentProgress;
            Refresh();
        }
        void OnOperationCompleted(object sender, EventArgs e) {
            Caption = String.Empty;
            EditValue = 0;
            Visibility = BarItemVisibility.Never;
            Refresh();
            Control.UpdateCommandUI();
        }
    }
}
