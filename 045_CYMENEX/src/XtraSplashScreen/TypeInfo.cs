/*
 * Describes a form type by its full name and a Mode, so a type can be chosen by name, for example
 * through its type converter. FromType gives WaitForm mode to types assignable to WaitForm and
 * SplashScreen mode to all others. Two instances are equal when their type names match ordinally,
 * whatever their modes, and ToString shows only the part after the last dot.
 */
using CYMENEX.XtraWaitForm;
using System;
using System.ComponentModel;

namespace CYMENEX.XtraSplashScreen {
    [TypeConverter("CYMENEX.XtraSplashScreen.Design.SplashScreenTypeConverter, CYMENEX.XtraEditors.Design, Culture=neutral")]
    public class TypeInfo {
        private Mode modeCore;
        private string typeNameCore;

        public TypeInfo(string typeName, Mode mode) {
            Mode = mode;
            TypeName = typeName;
        }
        public Mode Mode {
            get { return modeCore; }
            private set { modeCore = value; }
        }
        public string TypeName {
            get { return typeNameCore; }
            private set { typeNameCore = value; }
        }

        public string GetShortName() {
            int lastDot = TypeName.LastIndexOf('.');
            if (lastDot == -1)
                return TypeName;
            // For "A.B.Splash" the last dot is at index 3, so the substring from index 4,
            // "Splash", is returned.
            return TypeName.Substring(++lastDot);
        }
        public static TypeInfo FromType(Type type) {
            if (type == null)
                return null;
            Mode mode = Mode.SplashScreen;
            if(typeof(WaitForm).IsAssignableFrom(type))
                mode = Mode.WaitForm;
            return new TypeInfo(type.FullName, mode);
        }
        public override bool Equals(object obj) {
            TypeInfo info = obj as TypeInfo;
            if (info == null) return false;
            return string.Equals(TypeName, info.TypeName, StringComparison.Ordinal);
        }
        public override string ToString() {
            return GetShortName();
        }
        public override int GetHashCode() {
            return TypeName.GetHashCode();
        }
    }
}
