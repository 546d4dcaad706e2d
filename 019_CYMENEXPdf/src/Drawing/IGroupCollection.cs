/*
 * Defines a disposable, change-notifying collection of comment groups, exposed as wrappers, from
 * which single comments can be removed.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing;

public interface IGroupCollection : INotifyCollectionChanged, IDisposable {
    int Count { get; }
    BindingList<IGroupWrapper> Replies { get; }

    void Remove(IPdfDocumentCommentViewModel item);
}
