/*
 * A picker list for barcode design values that shows each entry as text from the entry's own
 * TypeConverter. The descriptor context given at construction and the current UI culture are
 * passed to every conversion, so labels follow the converter's localized wording rather than
 * ToString.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils.Design;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraPrinting.BarCode.Design {
    public class BarCodeObjectPickerControl : SkinnablePickerFromValuesControl {
        readonly ITypeDescriptorContext context;

        public BarCodeObjectPickerControl(SkinnablePickerFromValuesEditor editor, ITypeDescriptorContext context, object editValue,
            System.Collections.ICollection values, SortOrder sortOrder)
            : base(editor, editValue, values, sortOrder) {
            this.context = context;
        }

        protected override void InitializeListBox() {
            base.InitializeListBox();
            // Each time the list asks for an item's text, the handler below replaces it with the
            // converted string.
            listBox.CustomItemDisplayText += listBox_CustomItemDisplayText;
        }

        void listBox_CustomItemDisplayText(object sender, CustomItemDisplayTextEventArgs e) {
            e.DisplayText = GetLocalizedString(e.Value);
        }

        string GetLocalizedString(object value) {
            // The converter is looked up from the value's runtime type, so list entries of
            // different types each use their own converter.
            TypeConverter c = TypeDescriptor.GetConverter(value.GetType());

            return (string)c.ConvertTo(context, System.Globalization.CultureInfo.CurrentCulture, value, typeof(string));
        }
    }
}
