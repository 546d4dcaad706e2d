/*
 * Models form-field elements, here a check box, whose properties arrive as read-only property
 * objects. The base stores the shared form-field properties. DocumentCheckBox adds text and
 * check-box properties and, like the other elements, reports its Type and calls the visitor's
 * matching Visit.
 */
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.API.Native {
    public abstract  class DocumentFormFieldBase : DocumentElementBase {
        readonly ReadOnlyFormFieldProperties formFieldProperties;

        protected DocumentFormFieldBase(int position, ReadOnlyFormFieldProperties formFieldProperties)
            : base(position) {
            // The form-field properties go through a null guard before they are stored, so
            // subclasses receive them already checked.
            Guard.ArgumentNotNull(formFieldProperties, "formFieldProperties");
            this.formFieldProperties = formFieldProperties;
        }

        public ReadOnlyFormFieldProperties FormFieldProperties {
            get { return formFieldProperties; }
        }
    }

    /// <summary>
    /// Its three property sets are held side by side and returned as passed in; nothing is merged
    /// or derived.
    /// </summary>
    public class DocumentCheckBox : DocumentFormFieldBase {
        readonly ReadOnlyTextProperties textProperties;
        readonly ReadOnlyCheckBoxProperties checkBoxProperties;

        protected internal DocumentCheckBox(int position, ReadOnlyTextProperties textProperties, ReadOnlyFormFieldProperties formFieldProperties, ReadOnlyCheckBoxProperties checkBoxProperties)
            : base(position, formFieldProperties) {
            // The base constructor has already guarded the form-field properties, so only the two
            // extra property sets are checked here.
            Guard.ArgumentNotNull(textProperties, "textProperties");
            Guard.ArgumentNotNull(checkBoxProperties, "checkBoxProperties");
            this.textProperties = textProperties;
            this.checkBoxProperties = checkBoxProperties;
        }

        public ReadOnlyTextProperties TextProperties { get { return textProperties; } }

        public ReadOnlyCheckBoxProperties CheckBoxProperties { get { return checkBoxProperties; } }

        public override DocumentElementType Type { get { return DocumentElementType.CheckBox; } }

        public override void Accept(IDocumentVisitor visitor) {
            visitor.Visit(this);
        }
    }

}
