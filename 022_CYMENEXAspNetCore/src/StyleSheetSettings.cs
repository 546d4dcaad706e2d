/*
 * Per-call stylesheet registrator list, empty at start and reachable only inside this assembly.
 */
using CYMENEX.AspNetCore.Internal;
using System.Collections.Generic;

namespace CYMENEX.AspNetCore {
    public class StyleSheetSettings {
        internal List<ICssRegistrator> ResourceRegistrators { get; } = new List<ICssRegistrator>();
    }
}
