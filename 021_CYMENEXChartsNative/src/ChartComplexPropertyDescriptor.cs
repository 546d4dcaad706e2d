/*
 * Resolves a dotted property path into one descriptor per segment and reads values by walking that
 * chain, exposing the whole path as a single read-only property. The chain is built lazily: any
 * access to Descriptors runs Prepare, which looks up each segment among the item properties of the
 * path built so far. GetValue starts at the first segment whose type is not a collection and
 * passes each result into the next descriptor. Type information comes from the first and last
 * segments, and SetValue does nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.Data.Access;
using CYMENEX.Data.Browsing;


namespace CYMENEX.Charts.Native {
    public class ChartComplexPropertyDescriptor : ComplexPropertyDescriptor {
        readonly BindingEnvironment environment;
        List<PropertyDescriptor> descriptors;
        PropertyDescriptor Root {
            get { return Descriptors[0]; }
        }
        PropertyDescriptor Last {
            get { return Descriptors[Descriptors.Count - 1]; }
        }
        /// <summary>
        /// Every read goes through Prepare, which returns at once after IsReady is set, so the
        /// chain is built once, on first use, and only while a data context exists.
        /// </summary>
        List<PropertyDescriptor> Descriptors {
            get {
                Prepare();
                return descriptors;
            }
        }
        public override bool IsReadOnly {
            get { return true; }
        }
        public override Type PropertyType {
            // A null last entry means the final segment matched no property, so the type falls
            // back to object.
            get { return Last == null ? typeof(object) : Last.PropertyType; }
        }
        public override Type ComponentType {
            get { return Root == null ? typeof(object) : Root.ComponentType; }
        }
        public override string DisplayName {
            get { return path; }
        }
        public ChartComplexPropertyDescriptor(BindingEnvironment environment, string path) : base(environment.DataSource, path) {
            this.environment = environment;
        }
        protected override AttributeCollection CreateAttributeCollection() {
            AttributeCollection attrCollection = base.CreateAttributeCollection();
            if(IsReady && Last != null) {
                // The last segment's attributes go after the base ones; for example, 2 base and 3
                // from Last give an array of 5.
                Attribute[] combinedAttrs = new Attribute[attrCollection.Count + Last.Attributes.Count];
                attrCollection.CopyTo(combinedAttrs, 0);
                Last.Attributes.CopyTo(combinedAttrs, attrCollection.Count);
                return new AttributeCollection(combinedAttrs);
            }
            return attrCollection;
        }
        PropertyDescriptor GetPropertyDescriptor(string path, string name) {
            PropertyDescriptorCollection collection = environment.GetItemProperties(path);
            foreach(PropertyDescriptor descriptor in collection) {
                if(descriptor.Name == name)
                    return descriptor;
            }
            return null;
        }
        /// <summary>
        /// For "Orders.Total", where Orders is a list and Total a number, this returns 1. Strings
        /// count as non-collections even though they implement IEnumerable. Returns -1 when no
        /// segment qualifies.
        /// </summary>
        int GetFirstNotIEnumerableMemberIndex() {
            for(int i = 0; Descriptors != null && i < Descriptors.Count; i++)
                if(Descriptors[i] != null && (Descriptors[i].PropertyType.GetInterface("IEnumerable") == null || Descriptors[i].PropertyType == typeof(string))) return i;
            return -1;
        }
        protected override void Prepare() {
            if(IsReady || environment == null || environment.DataContext == null)
                return;
            this.PrepareSplit();
            if(split == null || split.Length == 0)
                return;
            descriptors = new List<PropertyDescriptor>(split.Length);
            // For the path "A.B.C", segment A is looked up under "", B under "A" and C under
            // "A.B". An unmatched name leaves a null entry.
            string descriptorPath = string.Empty;
            for(int i = 0; i < split.Length; i++) {
                descriptors.Add(GetPropertyDescriptor(descriptorPath, split[i]));
                descriptorPath += string.IsNullOrEmpty(descriptorPath) ? split[i] : '.' + split[i];
            }
            IsReady = descriptors.Count > 0;
        }
        public override void SetValue(object component, object value) {
        }
        public override object GetOwnerOfLast(object component) {
            return null;
        }
        public override object GetValue(object component) {
            object result = null;
            int firstIndex = GetFirstNotIEnumerableMemberIndex();
            if(component != null && firstIndex >= 0) {
                for(int i = firstIndex; i < Descriptors.Count; i++) {
                    if(Descriptors[i] == null)
                        return null;
                    if(result == null) {
                        // The first segment whose component type accepts the object reads from it,
                        // or a calculated field does; later segments read from the previous
                        // result. A null intermediate result makes the next segment try the
                        // original component again.
                        if (Descriptors[i].ComponentType.IsAssignableFrom(component.GetType()) || Descriptors[i] is CalculatedPropertyDescriptorBase)
                            result = Descriptors[i].GetValue(component);
                    }
                    else
                        result = Descriptors[i].GetValue(result);
                }
            }
            return result;
        }
    }
}
