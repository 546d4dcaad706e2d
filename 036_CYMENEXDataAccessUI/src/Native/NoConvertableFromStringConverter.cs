/*
 * Reports that no source type, string included, can be converted from, while the rest of
 * StringConverter stays inherited.
 */
using System.ComponentModel;

namespace CYMENEX.DataAccess.UI.Native {
    public class NoConvertableFromStringConverter : StringConverter {
        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType) {
            return false;
        }
    }
}
