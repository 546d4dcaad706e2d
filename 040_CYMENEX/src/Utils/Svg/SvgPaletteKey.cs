/*
 * Immutable key that pairs a palette index with a name; two keys are equal only when both the
 * index and the name match. The == and != operators compare keys by value and treat two null keys
 * as equal.
 */
namespace CYMENEX.Utils.Svg {
    using System;
    using System.Diagnostics;

    [DebuggerDisplay("SvgPaletteKey(Name={Name})")]
    public class SvgPaletteKey : IEquatable<SvgPaletteKey>
    {
        private readonly int index;
        private readonly string name;
        /// <summary>
        /// Seed derived from the type name; GetHashCode combines it with the index and the name, so
        /// equal keys hash alike.
        /// </summary>
        private static int HashSeed = HashCodeHelper.StartGeneric<string>(typeof(SvgPaletteKey).Name);

        public SvgPaletteKey(int index, string name)
        {
            this.index = index;
            this.name = name;
        }

        public int Index
        {
            get { return index; }
        }

        public string Name
        {
            get { return name; }
        }

        public bool Equals(SvgPaletteKey obj) {
            if ((object)obj == null) return false;
            return index == obj.index && name == obj.name;
        }

        public override bool Equals(object obj) {
            return Equals(obj as SvgPaletteKey);
        }

        public override int GetHashCode() {
            return HashCodeHelper.FinishGeneric(HashSeed, index, name);
        }

        public static bool operator ==(SvgPaletteKey key1, SvgPaletteKey key2) {
            return EqualsCore(key1, key2);
        }
        public static bool operator !=(SvgPaletteKey key1, SvgPaletteKey key2) {
            return !EqualsCore(key1, key2);
        }
        /// <summary>
        /// Same reference, including two nulls, gives true; a single null gives false; otherwise
        /// the keys are compared by value.
        /// </summary>
        static bool EqualsCore(SvgPaletteKey key1, SvgPaletteKey key2) {
            if ((object)key1 == (object)key2) return true;
            if ((object)key1 == null || (object)key2 == null) return false;

            return key1.Equals(key2);
        }
    }
}
