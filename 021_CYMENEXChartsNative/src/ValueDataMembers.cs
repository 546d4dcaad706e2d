/*
 * Turns values from bound data members into typed chart values. The single-value containers handle
 * time spans, text categories and raw objects, and each supplies compatibility, emptiness,
 * conversion and parsing hooks to a shared base class. The outlier containers instead collect
 * every non-null, non-empty value of a data member into a list. For those, CreateDataBrowser must
 * succeed before Read is called, because Read walks the browser it stores, and each Read clears
 * and refills the list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CYMENEX.Data;
using CYMENEX.Data.Browsing;

namespace CYMENEX.Charts.Native {
    public class ValueTimeSpanDataMemberContainer : ComparableDataMemberContainer<TimeSpan> {
        /// <summary>
        /// ParseValue falls back to this when text cannot be parsed, so MinValue marks a failed
        /// parse rather than an empty value.
        /// </summary>
        protected override TimeSpan DefaultValue { get { return TimeSpan.MinValue; } }

        public ValueTimeSpanDataMemberContainer(string dataMember, bool supportEmptyValue)
            : base(dataMember, supportEmptyValue) {
        }
        protected override bool IsCompatibleType(Type type) { return PredefinedTypesHelper.IsTimeSpanType(type); }
        /// <summary>
        /// No time span counts as empty, MinValue included.
        /// </summary>
        protected override bool IsEmptyValue(TimeSpan value) { return false; }
        protected override TimeSpan ConvertValue(object value) {
            // Unboxing cast: the value must already be a boxed TimeSpan.
            return (TimeSpan)value;
        }
        protected override TimeSpan ParseValue(object value) {
            // Parsing is culture-invariant, so "01:30:00" yields 1 hour 30 minutes, while text
            // such as "abc" yields DefaultValue.
            string str = Convert.ToString(value, CultureInfo.InvariantCulture);
            TimeSpan result;
            return TimeSpan.TryParse(str, CultureInfo.InvariantCulture, out result) ? result : DefaultValue;
        }
    }
    
    public class ArgumentTimeSpanDataMemberContainer : ValueTimeSpanDataMemberContainer {
        private readonly bool supportEmptyValue;

        /// <summary>
        /// Reports the flag passed to the constructor; the same flag is also handed to the base
        /// constructor.
        /// </summary>
        public override bool SupportEmptyValue { get { return supportEmptyValue; } }

        public ArgumentTimeSpanDataMemberContainer(string dataMember, bool supportEmptyValue)
            : base(dataMember, supportEmptyValue) {
            this.supportEmptyValue = supportEmptyValue;
        }
    }
    public class ArgumentQualitativeDataMemberContainer : ComparableDataMemberContainer<string> {
        protected override string DefaultValue { get { return string.Empty; } }
        /// <summary>
        /// Exposes the string Value itself as the boxed value.
        /// </summary>
        public override object BoxedValue { get { return Value; } }
        public ArgumentQualitativeDataMemberContainer(string dataMember, bool supportEmptyValue)
            : base(dataMember, supportEmptyValue) {
        }
        /// <summary>
        /// Accepts any type, since every value is reduced to its ToString text.
        /// </summary>
        protected override bool IsCompatibleType(Type type) { return true; }
        /// <summary>
        /// Both null and "" count as empty.
        /// </summary>
        protected override bool IsEmptyValue(string value) { return string.IsNullOrEmpty(value); }
        protected override string ConvertValue(object value) {
            return value.ToString();
        }
        protected override string ParseValue(object value) {
            return value.ToString();
        }
    }

    public class ObjectDataMemberContainer : DataMemberContainer<object> {
        private readonly bool allowDBNull;
        protected override bool AllowDBNull { get { return allowDBNull; } }
        protected override object DefaultValue { get { return null; } }

        /// <summary>
        /// True unless the three-argument constructor sets it otherwise.
        /// </summary>
        public override bool SupportEmptyValue { get { return supportEmptyValue; } }

        readonly bool supportEmptyValue = true;
        public ObjectDataMemberContainer(string dataMember, bool allowDBNull = false)
            : base(dataMember) {
            this.allowDBNull = allowDBNull;
        }
        /// <summary>
        /// Runs the two-argument constructor first, then overrides the default of true for
        /// supportEmptyValue.
        /// </summary>
        public ObjectDataMemberContainer(string dataMember, bool allowDBNull, bool supportEmptyValue) : this(dataMember, allowDBNull) {
            this.supportEmptyValue = supportEmptyValue;
        }
        protected override bool IsCompatibleType(Type type) { return true; }
        /// <summary>
        /// Only null is empty here; DBNull.Value is not treated as empty by this check.
        /// </summary>
        protected override bool IsEmptyValue(object value) { return value == null; }
        protected override object ConvertValue(object value) {
            return value;
        }
        protected override object ParseValue(object value) {
            return value;
        }
    }

    /// <summary>
    /// Holds a list of all parsed values of one data member instead of a single value.
    /// </summary>
    public abstract class OutliersDataMemberContainer<T> : IOutliersDataMemberContainer<T>, IDataMemberContainer where T : IComparable {
        readonly List<T> values = new List<T>();
        readonly string dataMember;
        DataBrowser browser;
        RelatedListBrowser listBrowser;
        protected abstract bool IsEmptyValue(T value);
        protected abstract T ParseValue(object value);

        public IList<T> Values { get { return values; } }

        public bool SupportEmptyValue { get { return true; } }
        /// <summary>
        /// Always false, even when Values holds no items.
        /// </summary>
        public bool IsEmpty { get { return false; } }
        public string DataMember { get { return dataMember; } }
        public object BoxedValue { get { return values; } }

        public OutliersDataMemberContainer(string dataMember) {
            this.dataMember = dataMember;
        }

        /// <summary>
        /// Null and DBNull are dropped before parsing; parsed values are then filtered again by the
        /// subclass's IsEmptyValue.
        /// </summary>
        void AddValue(object currentValue) {
            if(currentValue == null || currentValue == DBNull.Value)
                return;
            T value = ParseValue(currentValue);
            if(!IsEmptyValue(value))
                values.Add(value);
        }

        /// <summary>
        /// With a related list browser, every position from 0 to Count-1 is visited and Position is
        /// left on the last row; otherwise only the browser's current value is read.
        /// </summary>
        public void Read() {
            values.Clear();
            if(listBrowser != null) {
                for(int i = 0; i < listBrowser.Count; i++) {
                    listBrowser.Position = i;
                    AddValue(listBrowser.Current);
                }
            } else
                AddValue(browser.Current);
        }

        public bool CreateDataBrowser(BindingEnvironment environment) {
            // Returns false when the environment yields no browser for the data member; the list
            // browser is set only when the result is a RelatedListBrowser.
            browser = environment.GetDataBrowser(dataMember, true);
            listBrowser = browser as RelatedListBrowser;
            return browser != null;
        }
    }
    
    public class OutliersNumericDataMemberContainer : OutliersDataMemberContainer<double> {
        public OutliersNumericDataMemberContainer(string dataMember) : base(dataMember) { }
        /// <summary>
        /// Values that GeometricUtils.IsValidDouble rejects are dropped from Values.
        /// </summary>
        protected override bool IsEmptyValue(double value) { return !GeometricUtils.IsValidDouble(value); }
        protected override double ParseValue(object value) {
            return Convert.ToDouble(value);
        }
    }
    
    public class OutliersDateTimeDataMemberContainer : OutliersDataMemberContainer<DateTime> {
        public OutliersDateTimeDataMemberContainer(string dataMember) : base(dataMember) { }
        protected override bool IsEmptyValue(DateTime value) { return false; }
        protected override DateTime ParseValue(object value) {
            // Unboxing cast: the value must already be a boxed DateTime.
            return (DateTime)value;
        }
    }
    
    public class OutliersTimeSpanDataMemberContainer : OutliersDataMemberContainer<TimeSpan> {
        public OutliersTimeSpanDataMemberContainer(string dataMember) : base(dataMember) { }
        protected override bool IsEmptyValue(TimeSpan value) { return false; }
        protected override TimeSpan ParseValue(object value) {
            return (TimeSpan)value;
        }
    }
}
