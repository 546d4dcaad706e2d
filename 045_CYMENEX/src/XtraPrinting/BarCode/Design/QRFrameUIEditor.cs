/*
 * A property editor for QR frame options that offers a None entry, rectangle and corner frames,
 * and an extra payment frame when the edited object is a QRCodeEPCGenerator. Null is shown as the
 * localized None string on the way in, and a chosen string is turned back into null on the way
 * out. When the user moves from one frame option to another, the old option's styling is copied
 * onto the chosen one so that changing the frame type keeps its settings.
 */
using CYMENEX.Utils.Design;
using System.ComponentModel;
using CYMENEX.XtraPrinting.Localization;
using CYMENEX.XtraEditors;
using CYMENEX.XtraPrinting.BarCode.Design;

namespace CYMENEX.XtraPrinting.BarCode.Design {
    class QRFrameUIEditor : ObjectPickerEditor {
        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value) {
            QRFrameOptions o = value as QRFrameOptions;
            // Example: a null value is shown as None; picking None returns the string,
            // FromEditItem maps it to null, the copy is skipped and null is returned.
            QRFrameOptions or = FromEditItem(base.EditValue(context, provider, ToEditItem(value))) as QRFrameOptions;
            // Both must be frame options; moving from None or to None returns the picked result
            // without copying.
            if (o != null && or != null) {
                or.CornerRadius = o.CornerRadius;
                or.FrameColor = o.FrameColor;
                or.FrameWidth = o.FrameWidth;
                or.Padding = o.Padding;
                or.Text = o.Text;
                or.TextAlignment = o.TextAlignment;
                or.TextColor = o.TextColor;
                or.TextPosition = o.TextPosition;
            }
            return or;
        }
        static object FromEditItem(object value) {
            if(value is string)
                return null;
            return value;
        }
        static object ToEditItem(object value) {
            return value == null ? GetNoneString() : value;
        }

        protected override ObjectPickerControl CreateObjectPickerControl(ITypeDescriptorContext context, object value) {
            // New option instances are created each time the picker opens, so the one picked is
            // not shared with an earlier choice.
            System.Collections.ArrayList values = new System.Collections.ArrayList {
                GetNoneString(),
                new RectangleQRFrameOptions(),
                new CornerQRFrameOptions()
            };
            if (context.Instance is QRCodeEPCGenerator)
                values.Add(new PaymentServicesAustriaQRFrameOptions());
            return new PickerFromValuesControl(this, value, values, false);
        }

        static string GetNoneString() {
            return PreviewLocalizer.GetString(PreviewStringId.BarItem_Items_None);
        }
    }
}
