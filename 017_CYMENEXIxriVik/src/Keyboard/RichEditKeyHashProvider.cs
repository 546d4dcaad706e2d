/*
 * Packs a rich edit view type into key data at bit 54 and above, so one key gives a different hash
 * for each view; static helpers read the view type back or strip it from a key.
 */
using CYMENEX.Portable.Input;
using CYMENEX.Utils.KeyboardHandler;

namespace CYMENEX.IxriVik.Keyboard {
    public class RichEditKeyHashProvider : IKeyHashProvider {
        RichEditViewType viewType;
        public RichEditKeyHashProvider(RichEditViewType viewType) {
            this.viewType = viewType;
        }
        public RichEditViewType ViewType { get { return viewType; } set { viewType = value; } }
        #region IKeyHashProvider Members

        public long CreateHash(long keyData) {
            long result = keyData;
            result |= (long)(int)this.viewType << 54;
            return result;
        }
        public static RichEditViewType GetViewTypeFromHash(long keyData) {
            // Shifting right by 54 drops the key bits and leaves only the packed view type value.
            long d = keyData >> 54;
            return (RichEditViewType)(int)d;
        }
        public static PortableKeys DeleteViewTypeInfoFromKeys(PortableKeys keys) {
            long result = (long)keys;
            result = (long)(result & ((1 << 54) - 1));
            return (PortableKeys)(int)result;
        }
        #endregion
    }
}
