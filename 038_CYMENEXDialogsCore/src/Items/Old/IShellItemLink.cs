/*
 * Wraps a shell object of type T, exposes it as Item and renames it from update info; T is
 * covariant.
 */
using System;
using CYMENEX.Dialogs.Core.Collections.Old;

namespace CYMENEX.Dialogs.Core.Items.Old
{
    internal interface IShellItemLink<out T> : IShellObject, ICloneable where T : IShellObject
    {
        T Item { get; }

        void Rename(UpdateItemInfo info);
    }
}
