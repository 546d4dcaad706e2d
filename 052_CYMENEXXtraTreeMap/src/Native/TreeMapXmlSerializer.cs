/*
 * Turns a tree map control's property tree into indented UTF-8 XML and reads it back. On writing,
 * SerializeLevelCore emits the non-key properties of a level as attributes, each with an optional
 * "_type" attribute written just before it. Key properties become nested elements, through
 * recursion into SerializeLevel. On reading, ReadInfo walks the XmlReader recursively, rebuilding
 * each element as a key XtraPropertyInfo and each attribute as a non-key child value. Object
 * values go to and from strings through a converter set that adds Image and Palette converters to
 * the shared ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using CYMENEX.Data.Internal;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;

namespace CYMENEX.XtraTreeMap.Native {
    public class TreeMapXmlSerializer : XmlXtraSerializer {
        /// <summary>
        /// Chooses whether Version reports a value or an empty string.
        /// </summary>
        readonly bool serializeVersion = true;
        /// <summary>
        /// Set to the control name followed by "XmlSerializer" and returned through SerializerName.
        /// </summary>
        readonly string serializerName;
        /// <summary>
        /// IsCollectionItem uses this prefix: names such as "Item3" are written as elements even
        /// when they have no children.
        /// </summary>
        const string collectionItemNamePrefix = "Item";
        const string serializer = "XmlSerializer";

        public TreeMapXmlSerializer(string controlName) : this(true, controlName) {}

        public TreeMapXmlSerializer(bool serializeVersion, string controlName) {
            this.serializeVersion = serializeVersion;
            serializerName = controlName + serializer;
        }
        /// <summary>
        /// The two local converters are registered before the shared converters are copied into the
        /// same set.
        /// </summary>
        protected override ObjectConverterImplementation GetDefaultObjectConverterImplementation() {
            var baseImpl = new ObjectConverterImplementation();
            baseImpl.RegisterConverter(ImageConverter.Instance);
            baseImpl.RegisterConverter(PaletteConverter.Instance);
            ObjectConverter.Instance.CopyConvertersTo(baseImpl);
            return baseImpl;
        }
        /// <summary>
        /// Image values become null in both directions, so no image data is written as text or
        /// restored from it.
        /// </summary>
        sealed class ImageConverter : IOneTypeObjectConverter {
            ImageConverter() { }

            public Type Type { get { return typeof(Image); } }
            public readonly static ImageConverter Instance = new ImageConverter();
            public string ToString(object obj) { return null; }
            public object FromString(string str) { return null; }
        }
        sealed class PaletteConverter : IOneTypeObjectConverter {
            const char splitter = ',';
            PaletteConverter() { }

            public Type Type { get { return typeof(Palette); } }
            public readonly static PaletteConverter Instance = new PaletteConverter();
            /// <summary>
            /// A predefined palette is written as its ToString text alone. A custom palette appends
            /// each color in HTML form, giving for example "name,#102030,#405060".
            /// </summary>
            public string ToString(object obj) {
                Palette palette = (Palette)obj;
            
                var res = palette.ToString();
                if (!palette.IsPredefined) {
                    foreach (var color in palette) {
                        res += splitter + ColorTranslator.ToHtml(color);
                    }
                }
                return res;
            }
            /// <summary>
            /// The first comma-separated part is looked up as a predefined palette. Only when that
            /// lookup returns null are the remaining parts parsed as HTML colors into a new
            /// palette. Empty or whitespace input gives an empty palette.
            /// </summary>
            public object FromString(string str) {
                if (!string.IsNullOrWhiteSpace(str)) {
                    var parts = str.Split(splitter);
                    if (parts.Length > 0) {
                        var palette = Palettes.GetPalette(parts[0]);
                        if (palette == null) {
                            palette = new Palette();
                            for (var i = 1; i < parts.Length; i++) {
                                palette.Add(ColorTranslator.FromHtml(parts[i]));
                            }
                        }
                        return palette;
                    }
                }
                return new Palette();
            }
        }

        /// <summary>
        /// "Item12" gives true. "Item" gives false because the empty remainder fails int.TryParse,
        /// and "ItemA" also gives false.
        /// </summary>
        private static bool IsCollectionItem(string name) {
            if (!name.StartsWith(collectionItemNamePrefix)) {
                return false;
            }
            return int.TryParse(name.Substring(collectionItemNamePrefix.Length), out int val);
        }

        XtraPropertyInfo CreateXmlPropertyInfo(string name, Type propertyType, object val, bool isKey) {
            var info = CreateXtraPropertyInfo(name, propertyType, isKey, null);
            info.Value = val;
            return info;
        }
        /// <summary>
        /// Advances one node. Only a start element produces a result, and any other node (text,
        /// whitespace, end tag) returns null so that the caller can drop it.
        /// </summary>
        XtraPropertyInfo ReadInfo(XmlReader reader, bool skipZeroDepth) {
            reader.Read();
            if (reader.IsStartElement()) {
                var info = CreateXmlPropertyInfo(reader.Name, null, null, true);
                bool isEmpty = reader.IsEmptyElement;
                // With skipZeroDepth set, the root element's attributes are not read as
                // properties.
                if (!skipZeroDepth || reader.Depth != 0) {
                    while (reader.MoveToNextAttribute()) {
                        Type propType = null;
                        // A "_type" attribute only carries the type for the attribute that follows
                        // it. This relies on SerializeAttributeProperty writing the type before
                        // the value.
                        if (reader.Name.EndsWith("_type", StringComparison.Ordinal)) {
                            propType = ResolveType(reader.Value, ObjectConverterImpl);
                            reader.MoveToNextAttribute();
                        }
                        var child = CreateXmlPropertyInfo(reader.Name, propType, reader.Value, false);
                        info.ChildProperties.Add(child);
                    }
                }
                if (isEmpty) {
                    return info;
                }
                // Each recursive call moves the reader forward. The loop ends once the reader
                // rests on this element's end tag.
                do {
                    var childInfo = ReadInfo(reader, skipZeroDepth);
                    if (childInfo != null) {
                        info.ChildProperties.Add(childInfo);
                    }
                } while (reader.NodeType != XmlNodeType.EndElement);
                // Steps past the end tag so that the parent's loop sees the next sibling.
                reader.Read();
                return info;
            }
            return null;
        }
        /// <summary>
        /// Tries the converter set first; otherwise the result of the fallback resolver, which may
        /// be null, is returned.
        /// </summary>
        protected override Type ResolveType(string typeName, ObjectConverterImplementation converter) {
            var result = converter.ResolveType(typeName);
            if (result != null) {
                return result;
            }
            return SafeTypeResolver.GetPrimitiveOrTrustedType(typeName, null, false);
        }
        protected override string SerializerName { get { return serializerName; } }
        protected override string Version { get { return serializeVersion ? "24.1.3.0" : string.Empty; } }
        /// <summary>
        /// Left empty, so no application attribute is written.
        /// </summary>
        protected override void WriteApplicationAttribute(string appName, XmlWriter tw) { }
        protected override void WriteStartDocument(XmlWriter tw) {
            tw.WriteStartDocument();
        }
        /// <summary>
        /// Attributes are written before any child element because XmlWriter cannot add attributes
        /// once content has begun. Single-pass collections skip the attribute pass and write only
        /// key properties.
        /// </summary>
        protected override void SerializeLevelCore(XmlWriter tw, IXtraPropertyCollection props) {
            if (!props.IsSinglePass) {
                foreach (XtraPropertyInfo info in props) {
                    if (!info.IsKey) {
                        SerializeAttributeProperty(tw, info);
                    }
                }
            }
            foreach (XtraPropertyInfo info in props) {
                if (info.IsKey) {
                    SerializeContentProperty(tw, info);
                }
            }
        }
        void SerializeAttributeProperty(XmlWriter writer, XtraPropertyInfo p) {
            object val = p.Value;
            // Primitive values are passed to XmlObjectToString unchanged; other values go through
            // the converter set first. A null value writes nothing, so it is absent on reading.
            if (val != null && !val.GetType().IsPrimitive) {
                val = ObjectConverterImpl.ObjectToString(val);
            }
            if (p.Value != null) {
                if (ShouldSerializePropertyType(p, out string propType)) {
                    writer.WriteAttributeString(p.Name + "_type", propType);
                }
                writer.WriteAttributeString(p.Name, XmlObjectToString(val));
            }
        }
        void SerializeContentProperty(XmlWriter writer, XtraPropertyInfo p) {
            // A key property without children is skipped unless its name has the Item<number>
            // form. '$' is removed because it is not allowed in XML element names, and it is not
            // restored on reading.
            if (p.ChildProperties.Count > 0 || IsCollectionItem(p.Name)) {
                writer.WriteStartElement(p.Name.Replace("$", string.Empty));
                SerializeLevel(writer, p.ChildProperties);
                writer.WriteEndElement();
            }
        }
        /// <summary>
        /// Reads with skipZeroDepth set, so attributes on the root element are ignored. The whole
        /// tree is returned as the single entry of the collection.
        /// </summary>
        protected override IXtraPropertyCollection DeserializeCore(Stream stream, string appName, IList objects) {
            var propertyList = new XtraPropertyCollection();
            var reader = CreateReader(stream);
            var child = ReadInfo(reader, true);
            ((IXtraPropertyCollection)propertyList).Add(child);
            return propertyList;
        }
        protected override XmlWriterSettings CreateXmlWriterSettings() {
            // Produces indented UTF-8 output with an XML declaration, and turns off character
            // checking.
            var defaultWriterSettings = new XmlWriterSettings() { Indent = true, CheckCharacters = false, OmitXmlDeclaration = false, Encoding = Encoding.UTF8 };
            return defaultWriterSettings;
        }
    }
}
