/*
 * Acts as the settings object and factory for a CustomUIFiltersContainerEdit. The editor, view
 * info, painter and accessibility object are all created by overrides here. It also holds a
 * nullable filters type and a small per-type service registry, which is filled through Register
 * and read back through IServiceProvider.GetService. Assign copies three things from another item:
 * the filters type, only the display templates service, and the border style. The border defaults
 * to NoBorder, and the display text is always empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.Accessibility;
using CYMENEX.LookAndFeel;
using CYMENEX.LookAndFeel.Helpers;
using CYMENEX.Utils;
using CYMENEX.Utils.Filtering.Internal;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.ViewInfo;
using Ext=CYMENEX.Utils.Filtering.Internal;

namespace CYMENEX.XtraEditors.Filtering.Repository {
    [ToolboxItem(false)]
    public class RepositoryItemCustomUIFiltersContainerEdit : RepositoryItem, ICustomUIFiltersProperties,
        Ext.ICustomUIFiltersProperties, Ext.ICustomUIFiltersPropertiesEx, IServiceProvider
    {
        /// <summary>
        /// Services are keyed by the generic type argument given to Register, not by the instance's
        /// runtime type, so GetService must be asked with that same type.
        /// </summary>
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        public RepositoryItemCustomUIFiltersContainerEdit() {
            // Sets the backing field directly so that a new item starts with the same border that
            // the DefaultValue attribute on BorderStyle declares.
            fBorderStyle = BorderStyles.NoBorder;
        }
        public RepositoryItemCustomUIFiltersContainerEdit(CustomUIFiltersType filtersType)
            : this() {
            FiltersType = filtersType;
        }
        public sealed override string EditorTypeName {
            get { return "CustomUIFiltersContainerEdit"; }
        }
        protected CustomUIFiltersContainerEdit OwnerEdit {
            get {
                // The as-cast yields null when the item has no owner or the owner is another
                // editor type, so callers must handle null.
                return base.OwnerEdit as CustomUIFiltersContainerEdit;
            }
        }

        public sealed override Type GetEditorType() {
            return typeof(CustomUIFiltersContainerEdit);
        }
        public sealed override BaseEdit CreateEditor() {
            var control = new CustomUIFiltersContainerEdit();
            return control;
        }
        protected sealed override RepositoryItem CreateRepositoryItem() {
            return new RepositoryItemCustomUIFiltersContainerEdit();
        }
        protected internal sealed override BaseAccessible CreateAccessibleInstance() {
            return new BaseEditAccessible(this);
        }

        public sealed override BaseEditViewInfo CreateViewInfo() {
            return new RepositoryItemCustomUIFiltersContainerEditViewInfo(
                this);
        }
        public sealed override BaseEditPainter CreatePainter() {
            return new RepositoryItemCustomUIFiltersContainerEditPainter();
        }


        /// <summary>
        /// The editor shows no text of its own, so any format or edit value, null included, yields
        /// an empty string.
        /// </summary>
        public sealed override string GetDisplayText(FormatInfo format,
                                              object editValue) {
           return string.Empty;
        }
        /// <summary>
        /// Clears the registered services before base disposal so the item no longer holds
        /// references to them.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (services != null)
                services.Clear();
            base.Dispose(disposing);
        }


        #region ICustomUIFiltersProperties Members

        [Category("Data")]
        [DefaultValue(null)]
        public CustomUIFiltersType? FiltersType {
            get; 
            set;
        }
        #endregion




        #region ICustomUIFiltersPropertiesEx Members

        /// <summary>
        /// Registering the same service type again replaces the earlier entry, so the last
        /// registration wins; a null service is stored as an entry too.
        /// </summary>
        void Ext.ICustomUIFiltersPropertiesEx.Register<TService>(TService service) {
            var type = typeof(TService);
            if (!services.ContainsKey(type)) {
                services.Add(type, service);
            } else {
                services[type] = service;
            }

        }
        /// <summary>
        /// Returns null both for a null type and for a type that was never registered.
        /// </summary>
        object IServiceProvider.GetService(Type serviceType) {
            object result;
            if (serviceType != null && services.TryGetValue(serviceType, out result))
                return result;
            return null;
        }
        #endregion

        void Ext.ICustomUIFiltersProperties.Assign(Ext.ICustomUIFiltersProperties properties) {
            FiltersType =properties.FiltersType;
        }

        /// <summary>
        /// Copies the filters type first, then only the display templates service, then the border
        /// style, and finally lets the base class copy its own settings.
        /// </summary>
        public override void Assign(RepositoryItem item) {
            var provider = item as Ext.ICustomUIFiltersProperties;
            if (provider != null)
                ((Ext.ICustomUIFiltersProperties)this).Assign(provider);
            var options = item as Ext.ICustomUIFiltersPropertiesEx;
            if (options != null) {
                Ext.IDisplayTemplatesService service = ((IServiceProvider) options).GetService(typeof(Ext.IDisplayTemplatesService)) as Ext.IDisplayTemplatesService;
                // The service is registered only when the source actually has one, so an existing
                // registration here is never overwritten with null.
                if(service!=null)
                    ((Ext.ICustomUIFiltersPropertiesEx)this).Register<Ext.IDisplayTemplatesService>(service);
            }
            if (item != null) {
                // Writes the field rather than the property, taking the source's border as is
                // before base.Assign runs.
                fBorderStyle = item.BorderStyle;
            }
            base.Assign(item);
        }

        [DXCategory("Appearance")]
        [Description("")]
        [DefaultValue(BorderStyles.NoBorder)]
        public override BorderStyles BorderStyle {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }

        protected sealed override UserLookAndFeel CreateOwnerEditLookAndFeel(){
            // OwnerEdit can be null when the item is not hosted by a CustomUIFiltersContainerEdit.
            return new ContainerUserLookAndFeel(OwnerEdit);
        }
    }
}
