/*
 * Holds the values offered by an in-place data validation control and its active value. The values
 * are kept either as plain strings or as typed in-place values, with a text flag beside them.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
    using CYMENEX.Office.Core.Internal.DataValidation;
    using CYMENEX.Utils;

    public struct DataValidationInplaceValueStorage {
        public bool IsTextValue { get; set; }
        public List<string> TextAllowedValues { get; set; }
        public string TextActiveValue { get; set; }
        public List<DataValidationInplaceValue> DataValidationInplaceAllowedValues { get; set; }
        public DataValidationInplaceValue DataValidationInplaceActiveValue { get; set; }

        public bool IsEmpty {
            get {
                // Empty only when the text flag is off, every list and the text value are null,
                // and the typed active value reports itself empty.
                return !IsTextValue
                       && TextAllowedValues == null
                       && TextActiveValue == null
                       && DataValidationInplaceAllowedValues == null
                       && DataValidationInplaceActiveValue.IsEmpty;
            }
        }
    }
}
