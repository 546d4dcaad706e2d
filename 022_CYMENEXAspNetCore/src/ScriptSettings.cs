/*
 * Per-call script registrator list, empty at start and reachable only inside this assembly.
 */
using CYMENEX.AspNetCore.Internal;
using System.Collections.Generic;

namespace CYMENEX.AspNetCore {
    public class ScriptSettings {
        internal List<IScriptRegistrator> ResourceRegistrators { get; } = new List<IScriptRegistrator>();
    }
}
