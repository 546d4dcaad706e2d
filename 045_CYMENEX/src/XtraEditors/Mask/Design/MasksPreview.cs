/*
 * Shows a live preview of a list of masks: for each Mask in the view model's Masks collection, it
 * builds a label and a TextEdit set up with that mask, stacked in a one-column table panel. The
 * IItemsControlLayout and IItemsControl members implemented here are the hooks for the
 * items-source binding made in InitializeBindings. They clear the panel, add or remove each
 * container's rows and controls, and finish with a spacer row. Every MaskContainer listens to the
 * one MaskSettings object taken from the view model, so flag or mask-setting changes reach all
 * preview editors until the container is disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Forms;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Layout;
using CYMENEX.Utils.MVVM;

namespace CYMENEX.XtraEditors.Mask.Design
{
    public partial class MasksPreview : MaskSettingsForm.PropertyEditorBase, IItemsControlLayout<MasksPreview.MaskContainer>
    {
        public MasksPreview()
        {
            MaskContainers = new List<MaskContainer>();

            InitializeComponent();

            // Runs after InitializeComponent, which sets AutoScaleMode to Font; doing it later
            // lets this override win.
            EnsureAutoScaleMode();
        }

        private void EnsureAutoScaleMode()
        {
            // Only under per-monitor DPI awareness is scaling switched to Inherit; otherwise the
            // designer's Font mode stays.
            if (DpiAwarenessHelper.Default.IsPerMonitor())
                AutoScaleMode = AutoScaleMode.Inherit;
        }

        #region ViewModel properties

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MasksPreviewViewModel ViewModel
        {
            get
            {
                // Null until a view model exists, so CreateContainerForItem only works once the
                // setter below has run.
                return mvvmContext.IsViewModelCreated ? mvvmContext.GetViewModel<MasksPreviewViewModel>() : null;
            }
            set
            {
                // In design mode the setter does nothing, so no view model or bindings are
                // created.
                if (mvvmContext.IsDesignMode) return;
                
                // The view model must be set before the bindings, which attach to it.
                InitializeViewModel(value); 
                InitializeBindings();
            }
        }

        private void InitializeViewModel(MasksPreviewViewModel value)
        {
            mvvmContext.SetViewModel(typeof(MasksPreviewViewModel), value);
        }

        private void InitializeBindings()
        {
            mvvmContext.OfType<MasksPreviewViewModel>().SetItemsSourceBinding<
                MasksPreview, MaskContainer, CYMENEX.XtraEditors.Mask.Mask>(this,
                x => x.Masks, null);
        }

        #endregion

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<MaskContainer> MaskContainers { get; private set; }

        /// <summary>
        /// Gives the binding the list that MaskContainers exposes.
        /// </summary>
        Expression<Func<IEnumerable<MaskContainer>>> ISupportItemsSource<MaskContainer>.Selector => () => MaskContainers;

        void IItemsControlLayout<MaskContainer>.SuspendLayout()
        {
            // Rebuilding starts from an empty panel: all controls and rows are dropped here, and
            // layout stays suspended until ResumeLayout.
            maskEditorsPanel.SuspendLayout();
            maskEditorsPanel.Controls.Clear();
            maskEditorsPanel.Rows.Clear();
        }

        void IItemsControlLayout<MaskContainer>.ResumeLayout()
        {
            // Appends a trailing absolute row sized from the control count, e.g. 3 masks give 6
            // controls, so 6 * 2 + 25 = 37.
            maskEditorsPanel.Rows.Add(TablePanelEntityStyle.Absolute,
                maskEditorsPanel.Controls.Count * 2 + 25, true);
            maskEditorsPanel.ResumeLayout();
        }

        MaskContainer IItemsControl<MaskContainer>.CreateContainerForItem(object item)
        {
            // The item is cast to Mask, so any other item type throws; all containers share the
            // view model's MaskSettings.
            return new MaskContainer((Mask)item, ViewModel.MaskSettings);
        }

        bool IItemsControl<MaskContainer>.IsContainerForItem(MaskContainer container, object item)
        {
            // Always false, so no item is ever treated as its own container.
            return false;
        }

        void IItemsControl<MaskContainer>.PrepareContainerForItem(MaskContainer container, object item)
        {
            maskEditorsPanel.SuspendLayout();

            // Rows are added before the cells are set because SetCell needs their indexes; the
            // first item gets rows 0 and 1, the second 2 and 3, and so on.
            maskEditorsPanel.Rows.Add(container.LabelRow);
            maskEditorsPanel.Rows.Add(container.EditorRow);

            maskEditorsPanel.Controls.Add(container.Label);
            maskEditorsPanel.Controls.Add(container.Editor);

            maskEditorsPanel.SetCell(container.Label, maskEditorsPanel.Rows.IndexOf(container.LabelRow), 0);
            maskEditorsPanel.SetCell(container.Editor, maskEditorsPanel.Rows.IndexOf(container.EditorRow), 0);

            maskEditorsPanel.ResumeLayout();
        }

        void IItemsControl<MaskContainer>.ClearContainerForItem(MaskContainer container, object item)
        {
            maskEditorsPanel.SuspendLayout();

            // Removes exactly the two controls and two rows this container added in
            // PrepareContainerForItem.
            maskEditorsPanel.Controls.Remove(container.Label);
            maskEditorsPanel.Controls.Remove(container.Editor);
            maskEditorsPanel.Rows.Remove(container.LabelRow);
            maskEditorsPanel.Rows.Remove(container.EditorRow);

            maskEditorsPanel.ResumeLayout();
            // Disposing unsubscribes from the shared settings, so the removed editor stops
            // receiving updates.
            container.Dispose();
        }

        public class MaskContainer
        {
            /// <summary>
            /// Copies the mask's name, manager type, expression and value, and takes both flags
            /// from the shared settings; EditValue is set after EndUpdate so the mask is already
            /// configured.
            /// </summary>
            public MaskContainer(Mask mask, MaskSettings maskSettings)
            {
                Label.Text = mask.Name;
                Label.Margin = new Padding(0, 3, 0, 4);

                Editor.Properties.BeginUpdate();
                Editor.Properties.MaskSettings.MaskManagerType = mask.MaskManagerType;
                Editor.Properties.MaskSettings.MaskExpression = mask.EditMask;
                Editor.Properties.UseMaskAsDisplayFormat = maskSettings.UseMaskAsDisplayFormat;
                Editor.Properties.BeepOnError = maskSettings.BeepOnError;
                Editor.Properties.EndUpdate();
                Editor.EditValue = mask.Value;
                Editor.Margin = new Padding(0, 0, 0, 10);

                this.maskSettings = maskSettings;

                // The descriptors must be fetched before Subscribe, which uses them.
                UseMaskAsDisplayFormatDescriptor = maskSettings.GetUseMaskAsDisplayFormatDescriptor();
                BeepOnErrorsDescriptor = maskSettings.GetBeepOnErrorsDescriptor();

                Subscribe(maskSettings);
            }

            #region PropertyDescriptors

            [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public PropertyDescriptor UseMaskAsDisplayFormatDescriptor { get; private set; }

            [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public PropertyDescriptor BeepOnErrorsDescriptor { get; private set; }
            #endregion

            #region MaskSettings

            /// <summary>
            /// Kept so the handlers read current values and Dispose unsubscribes from the same
            /// instance.
            /// </summary>
            readonly MaskSettings maskSettings;

            #endregion

            #region Subscribing and unsubscribing

            void Subscribe(MaskSettings maskSettings)
            {
                maskSettings.PropertyChanged += MaskContainer_PropertyChanged;

                UseMaskAsDisplayFormatDescriptor.AddValueChanged(maskSettings, OnUseMaskAsDisplayFormatChanged);
                BeepOnErrorsDescriptor.AddValueChanged(maskSettings, OnBeepOnErrorsChanged);
            }

            void Unsubscribe(MaskSettings maskSettings)
            {
                // Detaches in the reverse order of Subscribe.
                BeepOnErrorsDescriptor.RemoveValueChanged(maskSettings, OnBeepOnErrorsChanged);
                UseMaskAsDisplayFormatDescriptor.RemoveValueChanged(maskSettings, OnUseMaskAsDisplayFormatChanged);

                maskSettings.PropertyChanged -= MaskContainer_PropertyChanged;
            }

            #endregion

            #region Event handlers

            void OnUseMaskAsDisplayFormatChanged(object sender, EventArgs e)
            {
                Editor.Properties.UseMaskAsDisplayFormat = maskSettings.UseMaskAsDisplayFormat;
                // Only this flag change also calls OnPropertiesChanged on the editor.
                Editor.OnPropertiesChanged();
            }

            void OnBeepOnErrorsChanged(object sender, EventArgs e)
            {
                Editor.Properties.BeepOnError = maskSettings.BeepOnError;
            }

            void MaskContainer_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // Copies the changed property by name into the editor's mask settings, reading it
                // through the settings indexer; a null or empty name is ignored.
                if (!string.IsNullOrEmpty(e.PropertyName))
                    Editor.Properties.MaskSettings.Set(e.PropertyName, maskSettings[e.PropertyName]);
            }

            #endregion

            #region Disposing

            public void Dispose()
            {
                Unsubscribe(maskSettings);

                Editor.Dispose();
                Label.Dispose();
            }

            #endregion

            #region Components

            public readonly LabelControl
                Label = new LabelControl();

            public readonly TextEdit
                Editor = new TextEdit();

            #endregion

            #region TablePanelRows

            /// <summary>
            /// Auto rows size to their control, and each container owns its rows so
            /// ClearContainerForItem can remove them by reference.
            /// </summary>
            public readonly TablePanelRow
                LabelRow = new TablePanelRow(TablePanelEntityStyle.Auto, 1F),
                EditorRow = new TablePanelRow(TablePanelEntityStyle.Auto, 1F);

            #endregion
        }
    }
}
