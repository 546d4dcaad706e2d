/*
 * Represents an image variant for a single DPI: it adds a fixed DPI value, set at construction, to
 * the lazy image loading of its base.
 */
using System.ComponentModel;
using System.Diagnostics;

namespace CYMENEX.Utils {
    [TypeConverter(typeof(DPIAwareImageConverter))]
    [DebuggerDisplay("DPIAwareImage(ImageKey = {ImageKey}, DPI = {DPI})")]
    public class DPIAwareImage : DPIAwareImageBase {
        readonly int preferredDPI;

        public DPIAwareImage(ImageLocator imageLocator, int preferredDPI) : base(imageLocator) {
            this.preferredDPI = preferredDPI;
        }

        public int DPI { get { return preferredDPI; } }
    }
}
