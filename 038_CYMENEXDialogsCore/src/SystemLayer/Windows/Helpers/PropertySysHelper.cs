/*
 * Reads values from a shell item's property store and wraps other Windows property-system calls.
 * The PropVariant and Variant methods pass their arguments straight to NativeMethods and return
 * its result. Each string getter goes through GetPropertyVariantValue. The item overload binds an
 * IPropertyStore and hands it to the store overload, which reads the PROPVARIANT for the key,
 * converts it with the given delegate and then clears it. A null store or a nonzero GetValue
 * result gives back the caller's default.
 */
using CYMENEX.Dialogs.Core.Base.ComInterfaces;
using CYMENEX.Dialogs.Core.Base.Constants;
using CYMENEX.Dialogs.Core.Base.Enums;
using CYMENEX.Dialogs.Core.Base.Helpers;
using CYMENEX.Dialogs.Core.PropertiesSystem;
using System;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows.Helpers
{
    internal static class PropertySysHelper
    {
        /// <summary>
        /// Builds fmtid from the eleven Guid constructor parts and pairs it with pid.
        /// </summary>
        private static PropertyKey DEFINE_PROPERTYKEY(uint a, ushort b, ushort c, byte d, byte e, byte f, byte g, byte h, byte i, byte j, byte k, int pid)
        {
            return new PropertyKey
            {
                fmtid = new Guid(a, b, c, d, e, f, g, h, i, j, k),
                pid = pid
            };
        }

        public static void PropVariantClear(ref PROPVARIANT propVariantRef)
        {
            NativeMethods.PropVariantClear(ref propVariantRef);
        }


        public static int PropVariantCompareEx(
            ref PROPVARIANT propvar1,
            ref PROPVARIANT propvar2,
            PROPVAR_COMPARE_UNIT unit,
            PROPVAR_COMPARE_FLAGS flags
            )
        {
            return NativeMethods.PropVariantCompareEx(ref propvar1, ref propvar2, unit, flags);
        }

        public static int VariantCompare(ref object var1, ref object var2)
        {
            return NativeMethods.VariantCompare(ref var1, ref var2);
        }

        internal static int PropVariantToVariant(ref PROPVARIANT propvar1, out object variant)
        {
            return NativeMethods.PropVariantToVariant(ref propvar1, out variant);
        }

        /// <summary>
        /// Binds the item's property store to get a property value in string format.
        /// </summary>
        public static string GetPropVariantString(WindowsNativeObjectWrapper item, ref PropertyKey propertyKey)
        {
            // The default is null, so a missing store or a failed read returns null instead of a
            // string.
            return GetPropertyVariantValue(item, ref propertyKey,
                (pv) => NativeMethods.PropVariantToString(ref pv, null), null);
        }

        /// <summary>
        /// Use the IPropertyStore to get a property value in string format.
        /// </summary>
        public static string GetPropVariantString(IPropertyStore propertyStore,
            ref PropertyKey propertyKey)
        {
            return GetPropertyVariantValue(propertyStore, ref propertyKey,
                (pv) => NativeMethods.PropVariantToString(ref pv, null), null);
        }

        public static TResult GetPropertyVariantValue<TResult>(IPropertyStore propertyStore, ref PropertyKey propertyKey, Func<PROPVARIANT, TResult> getValue, TResult defaultValue)
        {
            if (propertyStore == null)
                return defaultValue;

            PROPVARIANT propValue;
            // Any nonzero return, even a positive success code, is taken as failure and gives the
            // default.
            if (propertyStore.GetValue(ref propertyKey, out propValue) != 0)
                return defaultValue;

            // getValue runs before the clear, so it must copy out what it needs, because data held
            // in the PROPVARIANT is freed on the next step.
            TResult result = getValue(propValue);

            PropVariantClear(ref propValue);
            return result;
        }

        public static TResult GetPropertyVariantValue<TResult>(WindowsNativeObjectWrapper item, ref PropertyKey propertyKey, Func<PROPVARIANT, TResult> getValue, TResult defaultValue)
        {
            // A null result returns the default without reading the key.
            IPropertyStore store = NativeMethods.Shell.ShellItemObjectBindToHandler<IPropertyStore>(item, BHID.PropertyStore, Interfaces.IPropertyStoreGuid);
            if (store == null)
                return defaultValue;

            try
            {
                return GetPropertyVariantValue(store, ref propertyKey, getValue, defaultValue);
            }
            finally
            {
                // Sits in finally so the store's COM reference is released even if getValue
                // throws.
                MarshalHelper.ReleaseComObject(store);
            }
        }
    }
}
