/*
 * Attribute for classes only; it declares no members.
 */
using System;

namespace System.Drawing {
    [AttributeUsage(AttributeTargets.Class)]
    sealed class BitmapSuffixInSameAssemblyAttribute : Attribute {
    }
}
