/*
 * Wraps a control supplied by a subclass so it can act as a filter template selector container.
 * The constructor searches the control's descendants for a "Part_Selector" editor and a
 * "Part_TemplateContainer" control, and it records a synchronization context. The interface
 * members then read and change the selector's items and selection, and they pass the selector's
 * events through. Filters are added as combo items: user-defined filters go to the front once, and
 * filters that belong to a parent group are skipped. StartLoading hides the template behind a
 * progress panel, and EndLoading or Dispose removes that panel.
 */
namespace CYMENEX.XtraEditors.Filtering
{
    using CYMENEX.Utils;
    using System;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using CYMENEX.Utils.Filtering.Internal;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraWaitForm;

    public abstract class CustomUIFiltersTemplateSelectorContainerProviderBase : ICustomUIFiltersTemplateSelectorContainerProvider
    {
        /// <summary>
        /// Subclasses build the root control here. If it has no descendant with the expected part
        /// name and type, the matching part field stays null.
        /// </summary>
        public abstract Control CreateTemplateSelectorContainer();

        ICustomUIFiltersTemplateSelectorContainer ICustomUIFiltersTemplateSelectorContainerProvider.GetTemplateSelectorContainer()
        {
            // Every call creates a new wrapper around a newly created control, so callers get
            // separate instances that share nothing except the static image collections.
            return new CustomUIFiltersTemplateSelectorContainer(this.CreateTemplateSelectorContainer());
        }

        private sealed class CustomUIFiltersTemplateSelectorContainer : ICustomUIFiltersTemplateSelectorContainer, IDisposable
        {
            public CustomUIFiltersTemplateSelectorContainer(Control template)
            {
                this.template = template;
                // The lookup is recursive and keeps only a match of the requested type, so a
                // control with the right name but the wrong type is ignored.
                Part_Selector = this.GetTemplatedChild<BaseEdit>("Part_Selector");
                Part_TemplateContainer = this.GetTemplatedChild<Control>("Part_TemplateContainer");
                // If the constructing thread has no current context, a new
                // WindowsFormsSynchronizationContext is used so that the property is never null.
                synchronizationContext = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
            }

            private static class CustomUIFilterImages
            {
                private static ImageCollection imagesCore;

                /// <summary>
                /// This collection is created on first access and then shared by every container in
                /// the process.
                /// </summary>
                private static ImageCollection Images
                {
                    get
                    {
                        if (imagesCore == null)
                        {
                            imagesCore = new ImageCollection(false);
                        }
                        return imagesCore;
                    }
                }

                private static SvgImageCollection svgImagesCore;

                private static SvgImageCollection SvgImages
                {
                    get
                    {
                        if (svgImagesCore == null)
                        {
                            svgImagesCore = new SvgImageCollection();
                        }
                        return svgImagesCore;
                    }
                }

                /// <summary>
                /// The setting is read on every access, so the result can switch between the SVG
                /// and raster collections. Both collections stay cached after they are first
                /// created.
                /// </summary>
                public static object Small
                {
                    get
                    {
                        if (WindowsFormsSettings.GetAllowDefaultSvgImages())
                            return SvgImages;
                        return Images;
                    }
                }
            }

            void IDisposable.Dispose()
            {
                ProgressTracker.DestroyProgressPanel(ref progressPanel);
                GC.SuppressFinalize(this);
            }

            private void InitImages()
            {
                var edit = Part_Selector as ImageComboBoxEdit;
                if (edit != null)
                {
                    edit.Properties.SmallImages = CustomUIFilterImages.Small;
                }
            }

            void ICustomUIFiltersTemplateSelectorContainer.StartLoading()
            {
                // The template is hidden and the panel is parented to the template's own parent
                // only when EnsureProgressPanel returns true. The panel then takes the place the
                // template occupied.
                if (ProgressTracker.EnsureProgressPanel(ref progressPanel, 999))
                {
                    template.Visible = false;
                    progressPanel.AnimationDelay = 0;
                    progressPanel.Parent = template.Parent;
                }
            }

            void ICustomUIFiltersTemplateSelectorContainer.EndLoading()
            {
                // The panel is destroyed before the template is shown again. Calling this without
                // a prior StartLoading still makes the template visible.
                ProgressTracker.DestroyProgressPanel(ref progressPanel);
                template.Visible = true;
            }

            Control ICustomUIFiltersTemplateSelectorContainer.Control => template;

            private readonly Control template;
            private readonly BaseEdit Part_Selector;
            private readonly Control Part_TemplateContainer;
            private readonly SynchronizationContext synchronizationContext;
            private ProgressPanel progressPanel;

            int ICustomUIFiltersTemplateSelectorContainer.Count
            {
                get
                {
                    // The count is 0 when the selector is not a ComboBoxEdit, and AddItem is a
                    // no-op in that case.
                    var edit = Part_Selector as ComboBoxEdit;
                    return edit == null ? 0 : edit.Properties.Items.Count;
                }
            }

            /// <summary>
            /// This item shows the filter's name and carries the filter's ID as its value, with
            /// image index -1. The setter discards assignments, so Value always reflects the
            /// filter's current ID. GetIdentity returns the filter object itself, and Contains
            /// compares on it.
            /// </summary>
            private sealed class ComboSelectorItem : ImageComboBoxItem
            {
                private readonly ICustomUIFilter filter;

                public ComboSelectorItem(ICustomUIFilter filter) : base(filter.Name, filter.GetID(), -1)
                {
                    this.filter = filter;
                }

                protected internal sealed override object GetIdentity() => this.filter;

                public sealed override object Value
                {
                    get
                    {
                        return this.filter.GetID();
                    }
                    set
                    {
                    }
                }
            }

            void ICustomUIFiltersTemplateSelectorContainer.AddItem(ICustomUIFilter filter)
            {
                var combo = this.Part_Selector as ComboBoxEdit;
                // Filters with a non-empty ParentGroup are never listed at the top level.
                if (combo == null || IsChild(filter))
                {
                    return;
                }

                // A UserDefined filter is inserted at index 0 only if the same filter object is
                // not already present. Other filters are appended on every call, so adding one
                // twice lists it twice. For example, adding Equals and then a user-defined filter
                // U gives [U, Equals], and adding U again leaves the list unchanged.
                if (filter.GetID() == CustomUIFilterType.UserDefined)
                {
                    if (!Contains(combo, filter))
                    {
                        combo.Properties.Items.Insert(0, new ComboSelectorItem(filter));
                    }

                    return;
                }

                combo.Properties.Items.Add(new ComboSelectorItem(filter));
            }

            private static bool IsChild(ICustomUIFilter filter) => string.IsNullOrEmpty(filter.ParentGroup) == false;

            private static bool Contains(ComboBoxEdit combo, ICustomUIFilter filter)
            {
                // The foreach casts every item to ComboSelectorItem, so the list must hold only
                // items that AddItem created, otherwise an InvalidCastException is thrown.
                foreach (ComboSelectorItem item in combo.Properties.Items)
                {
                    // This is a reference comparison, so a different filter object with the same
                    // ID counts as absent.
                    if (item.GetIdentity() == filter)
                    {
                        return true;
                    }
                }

                return false;
            }

            CustomUIFilterType ICustomUIFiltersTemplateSelectorContainer.SelectedItem
            {
                // EditValue holds the selected item's Value, which is the filter ID. The unboxing
                // cast therefore requires EditValue to contain a CustomUIFilterType.
                get => (CustomUIFilterType)this.Part_Selector.EditValue;
                set => this.Part_Selector.EditValue = value;
            }

            event EventHandler ICustomUIFiltersTemplateSelectorContainer.ItemSelected
            {
                // Handlers are attached straight to EditValueChanged, so they also fire when
                // SelectedItem is set from code.
                add => this.Part_Selector.EditValueChanged += value;
                remove => this.Part_Selector.EditValueChanged -= value;
            }

            event EventHandler ICustomUIFiltersTemplateSelectorContainer.SelectedItemChanged
            {
                add
                {
                    // When the selector is not a ComboBoxEdit, handlers are not attached anywhere
                    // and never fire.
                    var combo = this.Part_Selector as ComboBoxEdit;
                    if (combo != null)
                    {
                        combo.SelectedIndexChanged += value;
                    }
                }
                remove
                {
                    var combo = this.Part_Selector as ComboBoxEdit;
                    if (combo != null)
                    {
                        combo.SelectedIndexChanged -= value;
                    }
                }
            }

            Control ICustomUIFiltersTemplateSelectorContainer.TemplateContainer => this.Part_TemplateContainer;

            SynchronizationContext ICustomUIFiltersTemplateSelectorContainer.SynchronizationContext => this.synchronizationContext;

            /// <summary>
            /// Controls.Find with searchAllChildren set to true searches all descendants. The
            /// result is the first control of type TChild, or null if there is none.
            /// </summary>
            private TChild GetTemplatedChild<TChild>(string name)
                where TChild : Control =>
                    Enumerable.FirstOrDefault(
                        this.template.Controls.Find(name, true),
                        c => c is TChild) as TChild;
        }
    }
}
