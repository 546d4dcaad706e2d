/*
 * Builds a WinForms Binding that lets a bool data member drive a BarItemVisibility property,
 * optionally inverted. The implicit conversion creates the Binding and attaches a Format handler
 * (bool to visibility) and a Parse handler (visibility back to bool), picked once by Invert.
 * BoolToVisibilityConverter maps true to Always and false to Never.
 */
using System.Windows.Forms;
using CYMENEX.XtraBars;

namespace CYMENEX.XtraScheduler.UI {
    public class BoolToVisibilityBinding {

        /// <summary>
        /// Example with Invert true: a source value of false formats to Always, and Always parses
        /// back to false, so the round trip returns the original value.
        /// </summary>
        public static implicit operator Binding(BoolToVisibilityBinding boolToVisibilityBinding) {
            Binding result = new Binding(boolToVisibilityBinding.PropertyName, boolToVisibilityBinding.DataSource, boolToVisibilityBinding.DataMember);
            if (boolToVisibilityBinding.Invert) {
                result.Format += ConvertWithInvert;
                result.Parse += ParseVisibilityWithInvert;
            }
            else {
                result.Format += Convert;
                result.Parse += ParseVisibility;
            }
            return result;
        }

        private static void Convert(object sender, ConvertEventArgs e) {
            // e.Value must be a boxed bool; a null value makes the unboxing cast throw.
            e.Value = BoolToVisibilityConverter.Convert((bool) (e.Value));
        }

        private static void ConvertWithInvert(object sender, ConvertEventArgs e) {
            e.Value = BoolToVisibilityConverter.Convert(!(bool) (e.Value));
        }

        private static void ParseVisibility(object sender, ConvertEventArgs e) {
            // Maps the control's visibility back to a bool; Always gives true.
            e.Value = (BarItemVisibility) (e.Value) == BarItemVisibility.Always;
        }

        private static void ParseVisibilityWithInvert(object sender, ConvertEventArgs e) {
            // Inverted, so Always gives false and any other visibility gives true.
            e.Value = (BarItemVisibility) (e.Value) != BarItemVisibility.Always;
        }

        public BoolToVisibilityBinding(string propertyName, object dataSource, string dataMember, bool invert) {
            this.PropertyName = propertyName;
            this.DataSource = dataSource;
            this.DataMember = dataMember;
            this.Invert = invert;
        }

        public string PropertyName { get; private set; }
        public object DataSource { get; private set; }
        public string DataMember { get; private set; }
        public bool Invert { get; private set; }
    }
    public static class BoolToVisibilityConverter {
        public static BarItemVisibility Convert(bool value) {
            // Only Always and Never are produced, so a parse only ever sees values this method can
            // create when nothing else changes the control's visibility.
            return value ? BarItemVisibility.Always : BarItemVisibility.Never;
        }
    }
}
