/*
 * Chooses the filter editor control for a value type: DateTime and DateOnly values, nullable or
 * not, get a DateTreeTemplate, and other types get the fallback factory passed in. When the filter
 * options or settings force the default template, every type gets the fallback. Default, Tree and
 * Picker differ only in the fallback control they supply to Resolve.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Utils.Filtering;
using CYMENEX.XtraEditors.Filtering.Templates.DateTimeRange;

namespace CYMENEX.XtraEditors.Filtering.Templates {
    /// <summary>A date time range editor template resolver.</summary>
    public static class DateTimeRangeTemplatesResolver {
        /// <summary>
        /// True when the preferred type is DefaultTemplate, or when it is Default and the settings
        /// compatibility mode is v17_2 or lower.
        /// </summary>
        public static bool ForceDefaultTemplateTemplate() {
            ExcelFilterOptions.DateTimeValuesTreeFilterType preferredFilterType = ExcelFilterOptions.Default.PreferredDateTimeValuesTreeFilterType;

            if(preferredFilterType == ExcelFilterOptions.DateTimeValuesTreeFilterType.Default) {
                return WindowsFormsSettings.DefaultSettingsCompatibilityMode <= SettingsCompatibilityMode.v17_2;
            }

            return preferredFilterType == ExcelFilterOptions.DateTimeValuesTreeFilterType.DefaultTemplate;
        }

        static Control Resolve(
            Type valueType,
            Func<Type, Control> defaultTemplate
        ) {
            // Example: DateTime? with nothing forced gives a DateTreeTemplate. An int value, or
            // any type while forcing is on, calls defaultTemplate instead.
            return ForceDefaultTemplateTemplate() || !IsDateTime(valueType) && !IsDateOnly(valueType)
                ? defaultTemplate(valueType) : new DateTreeTemplate();
        }

        static bool IsDateTime(Type valueType) {
            return valueType == typeof(DateTime) || valueType == typeof(DateTime?);
        }

        static bool IsDateOnly(Type valueType) {
            return valueType == typeof(DateOnly) || valueType == typeof(DateOnly?);
        }

        internal static Control Default(Type valueType) => Resolve(valueType, _ => new DefaultTemplate());

        internal static Control Tree(Type valueType)    => Resolve(valueType, _ => new TreeTemplate());

        internal static Control Picker(Type valueType)  => Resolve(valueType, _ => new PickerTemplate());
    }
}
