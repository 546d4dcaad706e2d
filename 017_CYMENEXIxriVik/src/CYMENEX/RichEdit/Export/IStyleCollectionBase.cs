/*
 * Declares a style collection that can be enumerated, indexed by name or position, counted and
 * checked by name.
 */
using System.Collections.Generic;

namespace CYMENEX.RichEdit.Export {

    public interface IStyleCollectionBase<TStyle> : IEnumerable<TStyle> where TStyle : IStyleBase {
        TStyle this[string name] { get; }
        TStyle this[int index] { get; }
        int Count { get; }
        bool Contains(string name);
    }
}
