using CYMENEX.Dialogs.Core.Items;
using System;
using System.Collections.Generic;

namespace CYMENEX.Dialogs.Core.Collections
{
    /// <summary>
    /// Hashes by Identifier but tests equality with ShellItem.Equals. The two must agree, or the
    /// set operations above will miss matches.
    /// </summary>
    internal sealed class ShellItemsComparer<T> : IEqualityComparer<T> where T : ShellItem
    {
        public Boolean Equals(T x, T y)
        {
            return x.Equals(y);
        }

        public Int32 GetHashCode(T obj)
        {
            return obj.Identifier.GetHashCode();
        }
    }
}
