/*
 * Static designer-skin settings. The skin members return fixed values ("Auto" and false) and their
 * setters do nothing. AllowPropertyGridFiltering reads DXDesignerSettings once and caches the
 * result.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using CYMENEX.Utils.Design;
using CYMENEX.XtraEditors;
using CYMENEX.Data.Utils.Registry;

namespace CYMENEX.Utils.Design {
    public class RegistryDesignerSkinHelper {
        /// <summary>
        /// Null means the setting has not been read yet.
        /// </summary>
        private static bool? allowPropertyGridFiltering;

        public static bool TryGetDesignerSkinName(out string name) {
            // The out value is "Auto" even though the result is false, so callers get a usable
            // name either way.
            name = "Auto";
            return false;
        }

        public static bool CanUseDefaultControlDesignersSkin {
            get { return false; }
        }
        public static bool AllowPropertyGridFiltering {
            get {
                if(allowPropertyGridFiltering.HasValue) return allowPropertyGridFiltering.Value;
                bool permission = DXDesignerSettings.AllowPropertyGridFiltering;
                allowPropertyGridFiltering = permission;
                return permission;
            }
            set {
                // Writes through to the settings and refreshes the cache, so later reads do not
                // hit the stored setting again.
                DXDesignerSettings.AllowPropertyGridFiltering = value;
                allowPropertyGridFiltering = value;
            }
        }
        public static void SetUseDefaultControlDesignersSkin(bool value) {
        }
        public static string SelectedDesignerSkinName {
            get { return "Auto";}
            [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
            set {
            }
        }
    }
}
