/*
 * Sets up localization for ASPxperienceStringId values. The static constructor of
 * ASPxperienceLocalizer installs a provider whose activator builds a new ASPxperienceResLocalizer.
 * That localizer reads the resource set named by its ResxName and holds a fresh
 * ASPxperienceLocalizer as its embedded localizer, whose PopulateStringTable supplies built-in
 * English texts. GetString goes through Active to whichever localizer the provider returns.
 */
using CYMENEX.Utils.Localization;
using CYMENEX.Utils.Localization.Internal;

namespace CYMENEX.Web.Localization {
    public class ASPxActiveLocalizerProvider<T> : ActiveLocalizerProvider<T> where T : struct {
        public delegate XtraLocalizer<U> InstanceActivator<U>() where U : struct;
        private InstanceActivator<T> activator;
        /// <summary>
        /// The base gets no localizer; instances come only from the activator.
        /// </summary>
        public ASPxActiveLocalizerProvider(InstanceActivator<T> activator) : base((XtraLocalizer<T>)null) {
            this.activator = activator;
        }
        /// <summary>
        /// Each call runs the activator, so each call constructs a new localizer.
        /// </summary>
        protected internal override XtraLocalizer<T> GetActiveLocalizerCore() {
            return activator();
        }
        protected internal override void SetActiveLocalizerCore(XtraLocalizer<T> localizer) {
        }
    }

    public class ASPxperienceLocalizer : XtraLocalizer<ASPxperienceStringId> {
        static ASPxperienceLocalizer() {
            SetActiveLocalizerProvider(new ASPxActiveLocalizerProvider<ASPxperienceStringId>(new ASPxActiveLocalizerProvider<ASPxperienceStringId>.InstanceActivator<ASPxperienceStringId>(CreateResLocalizerInstance)));
        }
        private static XtraLocalizer<ASPxperienceStringId> CreateResLocalizerInstance() {
            return new ASPxperienceResLocalizer();
        }

        public static string GetString(ASPxperienceStringId id) {
            return Active.GetLocalizedString(id);
        }
        public override XtraLocalizer<ASPxperienceStringId> CreateResXLocalizer() {
            return CreateResLocalizerInstance();
        }
        protected override void PopulateStringTable() {
            #region active
            AddString(ASPxperienceStringId.CallbackGenericErrorText, "Callback request failed due to an internal server error.");
            AddString(ASPxperienceStringId.Documents_CantSaveToAlreadyOpenedFileMessage, "It is impossible to save to an already opened file.");
            #endregion
        }
    }

    public class ASPxperienceResLocalizer : ASPxResLocalizerBase<ASPxperienceStringId> {
        /// <summary>
        /// Creating the embedded ASPxperienceLocalizer runs its static constructor first, if it has
        /// not yet run.
        /// </summary>
        public ASPxperienceResLocalizer() : base(new ASPxperienceLocalizer()) {
        }

        protected override string GlobalResourceAssemblyName { get { return "CYMENEX.Web"; } }
        protected override string ResxName { get { return "CYMENEX.AspNetCore.Core.Common.LocalizationRes"; } }
    }
}
