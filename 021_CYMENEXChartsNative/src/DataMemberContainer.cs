/*
 * Reads one typed value from the current row of a data browser. CreateDataBrowser must succeed
 * before Read; after that, each Read sets Value and IsEmpty from the browser's current item. It
 * converts directly when the type fits and parses the invariant-culture string otherwise.
 * Subclasses supply the default, the type test, the conversions and what counts as empty, and
 * numeric and DateTime versions are given here.
 */
using CYMENEX.Data.Browsing;
using System;
using System.Globalization;
using System.Linq;

namespace CYMENEX.Charts.Native {
    public abstract class DataMemberContainer<T> : IDataMemberContainer<T> {
        readonly string dataMember;
        bool isTypedBrowser;
        DataBrowser browser;
        protected abstract T DefaultValue { get; }
        protected virtual bool AllowDBNull { get { return false; } }
        protected abstract bool IsCompatibleType(Type type);
        protected abstract bool IsEmptyValue(T value);
        protected abstract T ConvertValue(object value);
        protected abstract T ParseValue(object value);
        public bool IsEmpty { get; private set; }
        public T Value { get; private set; }
        public string DataMember { get { return dataMember; } }
        public abstract bool SupportEmptyValue { get; }
        /// <summary>
        /// Null after an empty read, rather than the default Value.
        /// </summary>
        public virtual object BoxedValue {
            get
            {
                return IsEmpty ? null : (object)Value;
            }
        }
        public DataMemberContainer(string dataMember) {
            this.dataMember = dataMember;
        }
        /// <summary>
        /// Value is set to the default first, so a null item, or DBNull when AllowDBNull is false,
        /// leaves the default in place with IsEmpty true. Without a successful CreateDataBrowser
        /// the browser is null, and every read is empty.
        /// </summary>
        public void Read() {
            Value = DefaultValue;
            object current = browser?.Current;
            if(current != null && (AllowDBNull || current != DBNull.Value)) {
                if(isTypedBrowser || IsCompatibleType(current.GetType()))
                    Value = ConvertValue(current);
                else
                    Value = ParseValue(current);
                IsEmpty = IsEmptyValue(Value);
            } else
                IsEmpty = true;
        }
        public bool CreateDataBrowser(BindingEnvironment environment) {
            browser = environment.GetDataBrowser(dataMember, true);
            if(browser == null)
                return false;
            // This is decided once per browser, so Read skips the per-value type check for
            // compatible source types; list browsers keep the per-value check.
            isTypedBrowser = !(browser is ListBrowser) && IsCompatibleType(browser.DataSourceType);
            return true;
        }
    }
    public abstract class ComparableDataMemberContainer<T> : DataMemberContainer<T>, IComparableDataMemberContainer where T : System.IComparable {
        readonly bool supportEmptyValue;
        public override bool SupportEmptyValue { get { return supportEmptyValue; } }
        /// <summary>
        /// Boxes Value even after an empty read, giving for example NaN or DateTime.MinValue.
        /// </summary>
        public System.IComparable ComparableValue { get { return (System.IComparable)Value; } }
        public ComparableDataMemberContainer(string dataMember, bool supportEmptyValue)
            : base(dataMember) {
            this.supportEmptyValue = supportEmptyValue;
        }
    }
    public class ValueNumericDataMemberContainer : ComparableDataMemberContainer<double> {
        /// <summary>
        /// NaN stands for a missing or unparsable number.
        /// </summary>
        protected override double DefaultValue { get { return double.NaN; } }
        public ValueNumericDataMemberContainer(string dataMember, bool supportEmptyValue)
            : base(dataMember, supportEmptyValue) {
        }
        protected override bool IsCompatibleType(Type type) {
             return PredefinedTypesHelper.IsNumericalType(type);
        }
        protected override bool IsEmptyValue(double value) {
            return !GeometricUtils.IsValidDouble(value);
        }
        protected override double ConvertValue(object value) {
            return System.Convert.ToDouble(value);
        }
        /// <summary>
        /// Parses the invariant-culture text with NumberStyles.Any, so "1,234.5" gives 1234.5. Text
        /// that does not parse gives NaN.
        /// </summary>
        protected override double ParseValue(object value) {
            string str = System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            double result;
            return double.TryParse(str, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out result) ? result : DefaultValue;
        }
    }
    public class ValueDateTimeDataMemberContainer : ComparableDataMemberContainer<DateTime> {
        protected override DateTime DefaultValue {
            get { return DateTime.MinValue; }
        }
        public ValueDateTimeDataMemberContainer(string dataMember, bool supportEmptyValue)
            : base(dataMember, supportEmptyValue) {
        }
        protected override bool IsCompatibleType(Type type) {
            return PredefinedTypesHelper.IsDateTimeType(type);
        }
        /// <summary>
        /// A DateTime read is never empty by value: a failed parse yields DateTime.MinValue with
        /// IsEmpty false. Only a null or DBNull item is empty.
        /// </summary>
        protected override bool IsEmptyValue(DateTime value) {
            return false;
        }
        /// <summary>
        /// A direct cast, reached only when the browser is typed or the value's runtime type passes
        /// IsDateTimeType.
        /// </summary>
        protected override DateTime ConvertValue(object value) {
            return (DateTime)value;
        }
        protected override DateTime ParseValue(object value) {
            string str = System.Convert.ToString(value, CultureInfo.InvariantCulture);
            DateTime result;
            return DateTime.TryParse(str, CultureInfo.InvariantCulture, DateTimeStyles.None, out result) ? result : DefaultValue;
        }
    }  
}
