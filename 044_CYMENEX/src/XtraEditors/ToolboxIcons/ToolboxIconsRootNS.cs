/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace CYMENEX.XtraEditors.ToolboxIcons {
    class ToolboxIconsRootNS {
        public ToolboxIconsRootNS() {
        }
    }
}
