/*
 * Supplies an HTML form with its template, CSS and images. Each value comes from the form's own
 * HtmlTemplate when set, otherwise from a lazily loaded embedded resource that subclasses can
 * replace through the virtual Load methods. The same defaults are exposed through two interfaces
 * for designer use. A separate default-layout object, created on first access, asks the owning
 * form for its layout template and styles only when they are read. At design time the form can
 * instead take that layout from a temporary instance of the root component's class, cached after
 * the first lookup.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using CYMENEX.Utils.Html;
using CYMENEX.XtraEditors.Internal.Html;
namespace CYMENEX.XtraEditors.Internal {
    [Designer("CYMENEX.Utils.Design.HtmlFormBaseDesigner, CYMENEX.Design, Culture=neutral", typeof(IRootDesigner))]
    public class HtmlFormBase : DirectXFormBase, ISupportDefaultDxHtmlContent, IDxHtmlDesignerDataProvider {
        string defaultTemplateCore;
        string defaultStyleCore;
        const string AssetsRoot = "CYMENEX.XtraEditors.HtmlEditors.Assets.";
        string DefaultTemplate {
            // Caches the loaded text on first read; a null result is not cached, so the loader
            // runs again on each read until it returns non-null.
            get { return defaultTemplateCore ?? (defaultTemplateCore = LoadDefaultTemplate()); }
        }
        string DefaultStyles {
            get { return defaultStyleCore ?? (defaultStyleCore = LoadDefaultStyles()); }
        }
        protected virtual string LoadDefaultTemplate() {
            // The resource name is the AssetsRoot prefix followed by the file name, so the loader
            // receives AssetsRoot + "HtmlForm.html".
            return HtmlCssAssets.Load(typeof(HtmlFormBase).Assembly, AssetsRoot + "HtmlForm.html");
        }
        protected virtual string LoadDefaultStyles() {
            return HtmlCssAssets.Load(typeof(HtmlFormBase).Assembly, AssetsRoot + "HtmlForm.css");
        }
        protected virtual string LoadDefaultLayoutTemplate() {
            // Returns null here, so DefaultLayout's template stays null unless a subclass
            // overrides this.
            return null;
        }
        protected virtual string LoadDefaultLayoutStyles() {
            return null;
        }
        protected virtual object LoadDefaultHtmlImages() {
            return null;
        }
        protected override string GetActualTemplate() {
            // An empty template counts as unset, so both null and "" fall back to the default.
            if(!string.IsNullOrEmpty(HtmlTemplate.Template))
                return HtmlTemplate.Template;
            return DefaultTemplate;
        }
        protected override string GetActualStyles() {
            if(!string.IsNullOrEmpty(HtmlTemplate.Styles))
                return HtmlTemplate.Styles;
            return DefaultStyles;
        }
        protected override object GetActualHtmlImages() {
            // The loaded images are stored back into HtmlImages, so the loader runs only while
            // HtmlImages is null.
            return HtmlImages ?? (HtmlImages = LoadDefaultHtmlImages());
        }
        string ISupportDefaultDxHtmlContent.DefaultTemplate {
            get { return DefaultTemplate; }
        }
        string ISupportDefaultDxHtmlContent.DefaultStyles {
            get { return DefaultStyles; }
        }
        object IDxHtmlDesignerDataProvider.GetHtmlImages() {
            return GetActualHtmlImages();
        }
        [ DXCategory("Layout"),
          Editor("CYMENEX.XtraEditors.Design.HtmlFormBaseContentEditor, CYMENEX.XtraEditors.Design, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor)),
          DesignerSerializationVisibility(DesignerSerializationVisibility.Content) ]
        public new HtmlTemplate HtmlTemplate {
            get { return base.HtmlTemplate; }
        }
        [ Browsable(false),
          EditorBrowsable(EditorBrowsableState.Advanced),
          DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
        public ISupportDefaultDxHtmlContent DefaultLayout {
            // The wrapper keeps a reference to this form and loads nothing until its properties
            // are read.
            get { return defaultLayoutContentCore ?? (defaultLayoutContentCore = new DefaultLayoutDxHtmlContent(this)); }
        }
        internal ISupportDefaultDxHtmlContent ResolveDesignTimeDefaultLayout() {
            // The result, including the fallback to this form's own DefaultLayout, is cached and
            // not recomputed on later calls.
            if(cachedDesignTimeDefaultLayout == null) {
                cachedDesignTimeDefaultLayout = DefaultLayout;
                IDesignerHost host = GetService(typeof(IDesignerHost)) as IDesignerHost;
                if(host != null) {
                    try {
                        // Resolves the class being designed, so that its overrides of the layout
                        // loaders supply the layout.
                        Type type = host.GetType(host.RootComponentClassName);
                        if(type != null && type.IsSubclassOf(typeof(HtmlFormBase))) {
                            // The instance is disposed after DefaultLayout is read, yet the
                            // returned wrapper keeps a reference to it and calls its loaders
                            // later, when its properties are first read.
                            using(HtmlFormBase instance = Activator.CreateInstance(type) as HtmlFormBase) {
                                cachedDesignTimeDefaultLayout = instance.DefaultLayout;
                            }
                        }
                    } catch {
                    }
                }
            }
            return cachedDesignTimeDefaultLayout;
        }
        HtmlFormBase.DefaultLayoutDxHtmlContent defaultLayoutContentCore;
        ISupportDefaultDxHtmlContent cachedDesignTimeDefaultLayout;
        /// <summary>
        /// Each property caches its first non-null loader result, as the form's own default
        /// properties do.
        /// </summary>
        sealed class DefaultLayoutDxHtmlContent : ISupportDefaultDxHtmlContent {
            readonly HtmlFormBase htmlFormBase;
            string defaultLayoutTemplateCore;
            string defaultLayoutStyleCore;
            public DefaultLayoutDxHtmlContent(HtmlFormBase htmlFormBase) {
                this.htmlFormBase = htmlFormBase;
            }
            string ISupportDefaultDxHtmlContent.DefaultTemplate {
                get { return defaultLayoutTemplateCore ?? (defaultLayoutTemplateCore = htmlFormBase.LoadDefaultLayoutTemplate()); }
            }
            string ISupportDefaultDxHtmlContent.DefaultStyles {
                get { return defaultLayoutStyleCore ?? (defaultLayoutStyleCore = htmlFormBase.LoadDefaultLayoutStyles()); }
            }
        }
    }
}
