/*
 * A read-only indexed list that raises ListChanged. It is covariant in T because T only appears in
 * outputs.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CYMENEX.Dialogs.Core.ViewModel
{
    public interface IReadOnlyBindingList<out T>: IReadOnlyList<T>
    {
        event ListChangedEventHandler ListChanged;
    }
}
