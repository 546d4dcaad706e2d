/*
 * Creates named System.Drawing.Color values by calling Color's non-public four-argument
 * constructor through a dynamic method compiled once into a delegate. Both Create overloads pass a
 * color value, CustomColorState, the given name and KnownColor.Desktop. The first overload uses
 * the fixed ControlColorValue; the second uses the ARGB value of baseColor.
 */
using System;
using System.Drawing;
using System.Reflection.Emit;
using System.Reflection;
namespace CYMENEX.Skins {
    public static class ColorCreator {
        private const Int64 ControlColorValue = 4293980400;
        private const Int16 CustomColorState = 11;
        public static Color Create(string name) {
            return constructor(ControlColorValue, CustomColorState, name, KnownColor.Desktop);
        }
        public static Color Create(string name, Color baseColor) {
            return constructor(baseColor.ToArgb(), CustomColorState, name, KnownColor.Desktop);
        }
        /// <summary>
        /// Initialized once with the class, so each Create call goes through this compiled delegate
        /// with no further reflection lookup.
        /// </summary>
        static readonly Func<Int64, Int16, string, KnownColor, Color> constructor = CreateConstructor();
        internal static Func<Int64, Int16, string, KnownColor, Color> CreateConstructor() {
            ConstructorInfo ctor = typeof(Color).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Int64), typeof(Int16), typeof(string), typeof(KnownColor) }, null);
            // Passing the ColorCreator module with skipVisibility set to true lets the emitted
            // body call the non-public constructor found above.
            DynamicMethod dm = new DynamicMethod("__create_color", MethodAttributes.Public | MethodAttributes.Static, CallingConventions.Standard, typeof(Color), new Type[] { typeof(Int64), typeof(Int16), typeof(string), typeof(KnownColor) }, typeof(ColorCreator).Module, true);
            ILGenerator cil = dm.GetILGenerator();
            // The body pushes the four arguments in order, newobj runs the constructor and ret
            // returns the new Color.
            cil.Emit(OpCodes.Ldarg_0);
            cil.Emit(OpCodes.Ldarg_1);
            cil.Emit(OpCodes.Ldarg_2);
            cil.Emit(OpCodes.Ldarg_3);
            cil.Emit(OpCodes.Newobj, ctor);
            cil.Emit(OpCodes.Ret);
            return dm.CreateDelegate(typeof(Func<Int64, Int16, string, KnownColor, Color>)) as Func<Int64, Int16, string, KnownColor, Color>;
        }
    }
}
