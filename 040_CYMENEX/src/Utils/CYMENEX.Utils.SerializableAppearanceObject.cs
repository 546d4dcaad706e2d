/*
 * AppearanceObject subclass whose only addition is the UniversalTypeConverterEx type converter
 * attribute.
 */
using CYMENEX.Utils.Design;
using System.ComponentModel;
namespace CYMENEX.Utils {
    [TypeConverter(typeof(UniversalTypeConverterEx))]
    public class SerializableAppearanceObject : AppearanceObject
    {
        public SerializableAppearanceObject() : base() { }
    }
}
