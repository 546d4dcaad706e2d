/*
 * Wraps a palette in a weak reference whose equality and hash follow the palette's hash code, so
 * wrappers compare by the palette they hold.
 */
using System;

namespace CYMENEX.Utils.Svg {
    sealed class SvgPaletteWeakReference : WeakReference, IEquatable<SvgPaletteWeakReference> {
        public SvgPaletteWeakReference(SvgPalette palette) : base(palette) { }
        public bool Equals(SvgPaletteWeakReference reference) {
            // Once this palette is collected the result is false, even against this same wrapper.
            return reference != null && Palette != null && Palette.GetHashCode() == reference.GetHashCode();
        }
        public sealed override int GetHashCode() {
            // Falls to 0 once the palette is collected, so the hash can change during the
            // wrapper's life.
            return Palette != null ? Palette.GetHashCode() : 0;
        }
        public sealed override bool Equals(object reference) {
            return Equals(reference as SvgPaletteWeakReference);
        }
        public SvgPalette Palette {
            get { return Target as SvgPalette; }
        }
    }
}
