/*
 * Extends a palette key with a skin name, so equality and hashing tell apart keys whose index and
 * name match but whose skins differ.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Svg;

namespace CYMENEX.LookAndFeel.Design {
    public class SvgCustomPaletteKey : SvgPaletteKey, System.IEquatable<SvgCustomPaletteKey> {
        static int HashSeed = HashCodeHelper.StartGeneric(typeof(SvgCustomPaletteKey).Name);

        readonly string skinName;
        public SvgCustomPaletteKey(int index, string name, string skinName) : base(index, name) {
            this.skinName = skinName;
        }

        public string SkinName { get { return skinName; } }

        public bool Equals(SvgCustomPaletteKey obj) {
            if((object)obj == null) return false;
            // Skin names are compared with string ==, so two null skin names count as equal; the
            // base comparison then decides.
            return skinName == obj.skinName && base.Equals((SvgPaletteKey)obj);
        }

        /// <summary>
        /// Any other type becomes null through the as cast and so compares unequal.
        /// </summary>
        public override bool Equals(object obj) { return Equals(obj as SvgCustomPaletteKey); }
        public override int GetHashCode() {
            return HashCodeHelper.FinishGeneric(HashSeed, Index, Name, SkinName);
        }
    }
}
