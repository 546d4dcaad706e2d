/*
 * Turns enum values into display text: EnumElementPresentation looks up a localized string by enum
 * type and value, while EnumLocalizationProvider returns the raw ToString text.
 */
using System;
using CYMENEX.Charts.Native;
using CYMENEX.Utils.Localization;

namespace CYMENEX.XtraCharts.Designer.Native {
    public class EnumElementPresentation {
        string name;
        Type enumType;
        object value;

        public object Value {
            get { return value; }
            set {
                this.value = value;
            }
        }
        public string Name {
            get { return name; }
            set { name = value; }
        }
        public Type EnumType {
            get { return enumType; }
            set { enumType = value; }
        }
        public EnumElementPresentation(string name, Type enumType, object value) {
            this.value = value;
            this.name = name;
            this.enumType = enumType;
        }
        public EnumElementPresentation() {
        }
        /// <summary>
        /// Builds the key from the enum type's full name and the value, e.g.
        /// CYMENEX.XtraCharts.Designer.DragItemState.Hot, tries the XtraCharts resources first and
        /// the Data resources only when that gives null or empty, then logs a warning and falls
        /// back to name. Any exception, including a null enumType left by the parameterless
        /// constructor, also returns name.
        /// </summary>
        public override string ToString() {
            try {
                string resKey = enumType.FullName + "." + value?.ToString();
                string localizedResult = new System.Resources.ResourceManager("CYMENEX.XtraCharts.PropertyNamesRes", typeof(XtraChartsResFinder).Assembly).GetString(resKey);
                if(string.IsNullOrEmpty(localizedResult))
                    localizedResult = new System.Resources.ResourceManager("CYMENEX.Data.PropertyNamesRes", typeof(CYMENEX.Data.ResFinder).Assembly).GetString(resKey);
                if(string.IsNullOrEmpty(localizedResult)) {
                    ChartDebug.WriteWarning("There is no localized string for enum value " + enumType.FullName + "." + value?.ToString());
                    return name;
                }
                return localizedResult;
            } catch {
                return name;
            }
        }
    }

    public static class EnumLocalizationProvider {
        /// <summary>
        /// Does no resource lookup; a null enumValue throws.
        /// </summary>
        public static string GetLocalizationName(object enumValue) {
            return enumValue.ToString();
        }
    }
}
