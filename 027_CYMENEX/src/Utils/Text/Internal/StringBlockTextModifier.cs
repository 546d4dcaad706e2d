/*
 * Script position of a block's text; the default value is SubScript, not Normal.
 */
using CYMENEX.Drawing;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.Utils.Text.Internal {
    public enum StringBlockTextModifier {
        SubScript,
        SuperScript,
        Normal,
    }
}
