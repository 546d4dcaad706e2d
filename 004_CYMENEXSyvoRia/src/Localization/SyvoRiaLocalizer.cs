/*
 * Makes the localizer built by CreateDefaultLocalizer the active one for these string IDs.
 */
using CYMENEX.Utils.Localization;
using CYMENEX.Utils.Localization.Internal;

namespace CYMENEX.SyvoRia.Localization {
    public partial class SyvoRiaLocalizer : XtraLocalizer<SyvoRiaStringId> {
        /// <summary>
        /// The runtime runs this once, before the class is first used, so registration precedes any
        /// lookup.
        /// </summary>
        static SyvoRiaLocalizer() {
            XtraLocalizer<SyvoRiaStringId>.SetActiveLocalizerProvider(new DefaultActiveLocalizerProvider<SyvoRiaStringId>(CreateDefaultLocalizer()));
        }
    }
}
