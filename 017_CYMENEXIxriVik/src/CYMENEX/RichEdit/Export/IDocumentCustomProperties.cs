/*
 * Declares a named collection of custom document properties. It offers typed Add overloads for
 * string, int, double, DateTime and bool values, removal, clearing, and enumeration of names.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.RichEdit.Export {
    public interface IDocumentCustomProperties {
        int Count { get; }

        IDocumentCustomProperty this[string name] { get; }
        IEnumerable<string> Names { get; }


        void Add(string name, string value);
        void Add(string name, int value);
        void Add(string name, double value);
        void Add(string name, DateTime value);
        void Add(string name, bool value);
        /// <summary>
        /// Adds a property linked to a bookmark by name, which an entry exposes through LinkTarget
        /// rather than through a plain typed value.
        /// </summary>
        void AddLink(string name, string bookmarkName);
        void Remove(string name);
        void Clear();
    }
}
