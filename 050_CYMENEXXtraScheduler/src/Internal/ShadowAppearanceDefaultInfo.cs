/*
 * An appearance default entry that also carries a public name; the two-argument constructor passes
 * a null default appearance to the base.
 */
using CYMENEX.Utils;

namespace CYMENEX.XtraScheduler.Internal {
    internal class ShadowAppearanceDefaultInfo : AppearanceDefaultInfo {
        public ShadowAppearanceDefaultInfo(string name, string publicName, AppearanceDefault defaultAppearance) : base(name, defaultAppearance) {
            this.PublicName = publicName;
        }
        public ShadowAppearanceDefaultInfo(string name, string publicName) : base(name, (AppearanceDefault)null) {
            this.PublicName = publicName;
        }
        public string PublicName { get; }
    }
}
