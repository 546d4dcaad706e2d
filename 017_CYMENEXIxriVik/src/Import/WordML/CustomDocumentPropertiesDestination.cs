/*
 * Reads a document's custom properties during WordML import and adds them to the document model.
 * The outer destination hands each child element to a new CustomPropertyDestination. That
 * destination works in three steps: it takes the name, type and link from the element's open tag,
 * turns the text into a typed value, and stores the property when the element closes. The element
 * name itself becomes the property name.
 */
using System;
using System.Xml;
using CYMENEX.IxriVik.Api.Native.Implementation;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import.OpenXml;
using System.Globalization;
using CYMENEX.Office.Utils;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Import.WordML {
    #region CustomDocumentPropertiesDestination
    public class CustomDocumentPropertiesDestination : LeafElementDestination {
        public CustomDocumentPropertiesDestination(WordProcessingMLBaseImporter importer)
            : base(importer) {
        }
        protected override Destination ProcessCurrentElement(XmlReader reader) {
            // Each child element gets its own instance, so name, type, link and value never carry
            // over from one property to the next.
            return new CustomPropertyDestination(Importer);
        }
        #region CustomPropertyDestination
        public class CustomPropertyDestination : LeafElementDestination {
            #region Fields
            const string attributeTag = "dt";
            const string linkTag = "link";
            const string stringType = "string";
            const string dateType = "dateTime.tz";
            const string floatType = "float";
            const string booleanType = "boolean";
            string name;
            string type;
            string linkTarget;
            CustomPropertyValue value;
            #endregion
            public override void ProcessElementOpen(XmlReader reader) {
                // Decoding undoes XML name escaping, so the stored property name can contain
                // characters that an XML element name cannot.
                name = XmlConvert.DecodeName(reader.LocalName);
                // The type comes from the "dt" attribute in the namespace given by this literal.
                // If the attribute is missing, type is null, IsTypeValid is false, and the
                // property is dropped.
                type = reader.GetAttribute(attributeTag, "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
                linkTarget = reader.GetAttribute(linkTag);
            }
            public CustomPropertyDestination(WordProcessingMLBaseImporter importer)
                : base(importer) {
            }
            bool IsTypeValid {
                get { return type == stringType || type == dateType || type == floatType || type == booleanType; }
            }
            public override bool ProcessText(XmlReader reader) {
                value = GetVariantValue(reader.Value);
                return true;
            }
            /// <summary>
            /// The switch on type picks how to parse the text. A date that fails to convert is
            /// reported through RaiseInvalidFormatException, then falls out of the switch and
            /// yields the default value.
            /// </summary>
            protected internal CustomPropertyValue GetVariantValue(string readerValue) {
                uint intResult = 0;
                double doubleResult = 0;
                switch (type) {
                    case stringType:
                        return readerValue;
                    case dateType:
                        try {
                            return Convert.ToDateTime(readerValue);
                        } catch (Exception e) {
                            DocumentModel.RaiseInvalidFormatException(e);
                            break;
                        }
                    case floatType:
                        // Whole numbers come back as int and others as double. For example, "12"
                        // gives 12, "3.5" gives 3.5, and "abc" gives 0.
                        if (UInt32.TryParse(readerValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out intResult))
                            return (int)intResult;
                        else if (Double.TryParse(readerValue, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleResult))
                            return doubleResult;
                        return 0;
                    case booleanType:
                        // Booleans are read as numbers. "1" or "-2" give true, "0" gives false,
                        // and non-numeric text such as "true" also gives false.
                        if (Double.TryParse(readerValue, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleResult))
                            return (doubleResult != 0);
                        else 
                            return false;
                    default:
                        return default(CustomPropertyValue);
                }
                return default(CustomPropertyValue);
            }
            public override void ProcessElementClose(XmlReader reader) {
                // Properties of any type other than the four listed are dropped. If the element
                // had no text, ProcessText never ran and value stays at its default.
                if (IsTypeValid)
                    Importer.DocumentModel.CustomProperties.AddInternal(new CustomProperty(value, linkTarget), name);
            }
        }
        #endregion
    }
    #endregion
}
