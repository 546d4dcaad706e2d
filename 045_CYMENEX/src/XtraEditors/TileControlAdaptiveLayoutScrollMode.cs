/*
 * Tile control adaptive layout scrolling: by pixels or by items.
 */
using CYMENEX.Utils.Helpers;

namespace CYMENEX.XtraEditors {  
    public enum TileControlAdaptiveLayoutScrollMode { PixelScrolling, ItemScrolling }
}
