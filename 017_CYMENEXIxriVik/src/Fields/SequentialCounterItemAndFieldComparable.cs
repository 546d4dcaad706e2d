/*
 * Compares sequential counter items with one fixed field by the run index where each field's code
 * starts.
 */
using System;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Fields {
    public class SequentialCounterItemAndFieldComparable : IComparable<SequentialCounterItem> {
        readonly Field field;
        public SequentialCounterItemAndFieldComparable(Field field) {
            Guard.ArgumentNotNull(field, "field");
            this.field = field;
        }
        /// <summary>
        /// Returns -1 when the item's field code starts before this field's code, 1 when it starts
        /// after, and 0 when both start at the same run index.
        /// </summary>
        public int CompareTo(SequentialCounterItem other) {
            RunIndex value = other.Field.Code.Start;
            RunIndex value2 = field.Code.Start;
            if(value == value2)
                return 0;
            else if(value < value2)
                return -1;
            else
                return 1;
        }
    }
}
