/*
 * Abstract base for an object that builds a named skin: subclasses implement Load and Clone, and
 * call SetLoaded so that Loaded becomes true.
 */
using System.Windows.Forms;
using System.Windows.Threading;
using CYMENEX.Utils;
using CYMENEX.Skins;

namespace CYMENEX.Skins {
    public abstract class SkinCreator {
        public SkinCreator(string skinName) {
            this.SkinName = skinName;
        }
        public bool Loaded { get; private set; }
        protected void SetLoaded() {
            Loaded = true;
        }
        public string SkinName { get; set; }
        public abstract void Load();
        public abstract SkinCreator Clone(string skinName);
    }
}
