using CYMENEX.Utils.Helpers;
using CYMENEX.Utils.Localization;

namespace CYMENEX.XtraEditors {  
    /// <summary>
    /// PixelScrolling is 0, so an unset value means PixelScrolling.
    /// </summary>
    public enum TileControlAdaptiveLayoutScrollMode { PixelScrolling, ItemScrolling }
}
