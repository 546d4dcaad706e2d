/*
 * Supports a filter editor with a range-attribute wrapper, small holder objects and an ordered
 * collection of element bindings. FilterRangeAttributeInfo wraps a FilterRangeAttribute and
 * rebuilds it whenever the minimum or maximum changes, keeping the editor type and the member
 * names. The two wrapper classes only hold a control, its binding info and an item, or a group
 * object. ElementsBindingInfo sorts its bindings once, when it is constructed. The sort puts
 * bindings with an annotation Order first and falls back to each binding's original position.
 */
using CYMENEX.Data.DataParameters;
using CYMENEX.Utils.AttributeInfo;
using CYMENEX.Utils.Extensions;
using CYMENEX.Utils.Strings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Cmn = CYMENEX.Utils.Rest.Common;
using Utl = CYMENEX.Utils;

namespace CYMENEX.Utils.Filtering {
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [TypeConverter(typeof(AttributeInfoTypeConverter))]
    public class FilterRangeAttributeInfo : AttributeInfo<FilterRangeAttribute> {
        /// <summary>
        /// When minimum or maximum is null, the matching member name is passed to the attribute
        /// constructor in its place. The editor type and both member names are then set on the new
        /// attribute.
        /// </summary>
        public FilterRangeAttributeInfo(RangeUIEditorType editorType, object minimum, object maximum, string minimumMember, string maximumMember)
            : base(() => new FilterRangeAttribute(minimum ?? minimumMember, maximum ?? maximumMember)) {
            this.Attribute.EditorType = editorType;
            ((BaseFilterRangeAttribute)this.Attribute).MinimumMember = minimumMember;
            ((BaseFilterRangeAttribute)this.Attribute).MaximumMember = maximumMember;
        }
        public RangeUIEditorType EditorType { get => this.Attribute.EditorType; set => this.Attribute.EditorType = value; }
        /// <summary>
        /// Builds a new attribute from the new minimum and the current maximum, and carries the
        /// editor type and member names over to it.
        /// </summary>
        public object Minimum { get => ((BaseFilterRangeAttribute)this.Attribute).Minimum; set => this.ReplaceAttribute(value, ((BaseFilterRangeAttribute)this.Attribute).Maximum); }
        /// <summary>
        /// Mirrors the Minimum setter: a new attribute is built from the current minimum and the
        /// new maximum.
        /// </summary>
        public object Maximum { get => ((BaseFilterRangeAttribute)this.Attribute).Maximum; set => this.ReplaceAttribute(((BaseFilterRangeAttribute)this.Attribute).Minimum, value); }
        /// <summary>
        /// The old attribute is kept so its editor type and member names can be copied over.
        /// Without those copies, the new attribute would keep whatever values its constructor gives
        /// them.
        /// </summary>
        private void ReplaceAttribute(object minimum, object maximum) {
            var old = this.Attribute;
            this.Attribute = new FilterRangeAttribute(minimum, maximum);
            this.Attribute.EditorType = old.EditorType;
            ((BaseFilterRangeAttribute)this.Attribute).MinimumMember = ((BaseFilterRangeAttribute)old).MinimumMember;
            ((BaseFilterRangeAttribute)this.Attribute).MaximumMember = ((BaseFilterRangeAttribute)old).MaximumMember;
        }
        public string MinimumMember { get => ((BaseFilterRangeAttribute)this.Attribute).MinimumMember; set => ((BaseFilterRangeAttribute)this.Attribute).MinimumMember = value; }
        public string MaximumMember { get => ((BaseFilterRangeAttribute)this.Attribute).MaximumMember; set => ((BaseFilterRangeAttribute)this.Attribute).MaximumMember = value; }
        /// <summary>
        /// Compares all five range fields with object.Equals, so boxed bounds match when they are
        /// equal values of the same type.
        /// </summary>
        protected override bool AttributeFieldsEquals(FilterRangeAttribute defaultAttribute) {
            return Equals(this.EditorType, defaultAttribute.EditorType) && Equals(this.Minimum, ((BaseFilterRangeAttribute)defaultAttribute).Minimum)
                && Equals(this.Maximum, ((BaseFilterRangeAttribute)defaultAttribute).Maximum) && Equals(this.MaximumMember, ((BaseFilterRangeAttribute)defaultAttribute).MaximumMember)
                && Equals(this.MinimumMember, ((BaseFilterRangeAttribute)defaultAttribute).MinimumMember);
        }
    }
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class EditorGeneratorWrapper : IEditorGeneratorGroupWrapper {
        public object Group { get; set; }
    }
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class EditorGeneratorItemWrapper : IEditorGeneratorItemWrapper {
        public System.Windows.Forms.Control Control { get; set; }
        public ElementBindingInfo Info { get; set; }
        public object Item { get; set; }
    }
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class ElementsBindingInfo {
        /// <summary>
        /// Sorted in place by the constructor. GetAllBindings returns this same instance, so
        /// changes made through it show here.
        /// </summary>
        internal List<ElementBindingInfo> bindingsInfos;
        private int columnCountCore = 1;

        /// <summary>
        /// The caller's list is reordered, not copied.
        /// </summary>
        public ElementsBindingInfo(List<ElementBindingInfo> bindingsInfo) {
            this.bindingsInfos = bindingsInfo;
            bindingsInfo.Sort(new AnnotationAttributesOrderComparer(bindingsInfo));
        }
        public List<ElementBindingInfo> GetAllBindings() => this.bindingsInfos;
        public int ColumnCount {
            get => this.columnCountCore;
            // Zero or negative values are ignored, so the count stays at its default of 1 or at
            // the last positive value set.
            set {
                if(value > 0)
                    this.columnCountCore = value;
            }
        }

        private sealed class AnnotationAttributesOrderComparer : IComparer<ElementBindingInfo> {
            private ElementBindingInfo[] elements;

            public AnnotationAttributesOrderComparer(List<ElementBindingInfo> elements) {
                // The snapshot is taken before List.Sort reorders the list, so the indices record
                // the original order for the tie-break below.
                this.elements = elements.ToArray();
            }

            int IComparer<ElementBindingInfo>.Compare(ElementBindingInfo x, ElementBindingInfo y) {
                // Order is compared only when both bindings are non-null and both have
                // ColumnOptions; otherwise the original position decides.
                if (x != null && y != null && (object)x.ColumnOptions != null && (object)y.ColumnOptions != null) {
                    int? xOrder = x.AnnotationAttributes.Order;
                    int? yOrder = y.AnnotationAttributes.Order;
                    // When both have an Order, the difference ranks them; for example, 2 and 5
                    // give -3, so x comes first. A binding without an Order goes after one that
                    // has it.
                    if (xOrder.HasValue && yOrder.HasValue)
                        return xOrder.GetValueOrDefault(int.MaxValue) - yOrder.GetValueOrDefault(int.MaxValue);
                    else if (!xOrder.HasValue && yOrder.HasValue)
                        return 1;
                    else if (xOrder.HasValue && !yOrder.HasValue)
                        return -1;
                }
                // Falls back to the snapshot positions; for example, bindings first at indices 4
                // and 1 give 3, so their original order is kept.
                return Array.IndexOf(this.elements, x) - Array.IndexOf(this.elements, y);
            }
        }
    }
}
