/*
 * Base for localizers that read strings from a ResX resource set named by each subclass's
 * ResxName. A lookup first tries GetLocalizedStringFromGlobalResource. When that yields null, it
 * falls back to the ResX manager, which is created on first use.
 */
using System.Resources;
using CYMENEX.Utils.Localization;

namespace CYMENEX.Web.Localization {
    public abstract class ASPxResLocalizerBase<T> : XtraResXLocalizer<T> where T : struct {
        public ASPxResLocalizerBase(XtraLocalizer<T> embeddedLocalizer) : base(embeddedLocalizer) {
        }

        protected override bool UseDelayedResourceManager { get { return true; } }

        protected internal override string GetLocalizedStringCore(T id) {
            if (IsDesignMode)
                return GetEmbeddedLocalizerString(id);
            return base.GetLocalizedStringCore(id);
        }

        /// <summary>
        /// The manager is built from this localizer and ResxName, so a subclass's ResxName decides
        /// which resource set is read.
        /// </summary>
        protected override ResourceManager CreateResourceManagerCore() {
            return XtraLocalizer.CreateASPxResourceManager(this, ResxName);
        }

        /// <summary>
        /// The manager is created only while Manager is null, so repeated lookups reuse one
        /// instance.
        /// </summary>
        protected internal ResourceManager EnsureResXManager() {
            if(Manager == null)
                CreateResourceManager();
            return Manager;
        }

        protected override string GetResourceManagerString(string resourceStringID) {
            return GetLocalizedStringFromGlobalResource(resourceStringID) ?? EnsureResXManager().GetString(resourceStringID);
        }

        public bool IsDesignMode {
            get => false;
        }

        private string GetLocalizedStringFromGlobalResource(string resourceKey) {
            return null;
        }

        protected abstract string ResxName { get; }
        protected abstract string GlobalResourceAssemblyName { get; }
    }
}
