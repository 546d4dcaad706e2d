/*
 * Holds svg palettes keyed by SvgPaletteKey and reports adds, removes, clears and edits inside any
 * stored palette through one Changed event. Add subscribes to each palette's Changed event and
 * Remove unsubscribes. BeginUpdate and EndUpdate nest a counter that silences RaiseChanged, so
 * bulk work ends in a single Refresh. Lookups by name, index or ObjectState scan the entries
 * instead of hashing the key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Svg;
using CYMENEX.Skins.Info;
using CYMENEX.LookAndFeel.Design;

namespace CYMENEX.Utils.Svg {
    public class SvgPaletteDictionary : Dictionary<SvgPaletteKey, SvgPalette> {
        int lockUpdateCore;
        public SvgPaletteDictionary() {
            SkinCounters.SvgPaletteDictionaryCounter++;
        }
        public void Clone(SvgPaletteDictionary source) {
            // Entries go through Add, so each clone is subscribed and announced; a key already
            // present makes Dictionary.Add throw.
            SkinCounters.SvgPaletteDictionaryCloneCounter++;
            foreach(KeyValuePair<SvgPaletteKey, SvgPalette> pair in source) {
                Add(pair.Key, pair.Value.Clone());
            }
        }
        /// <summary>
        /// Returns the key name of the first entry whose value equals palette under ==, or
        /// String.Empty when none does.
        /// </summary>
        public string GetName(SvgPalette palette) {
            foreach(KeyValuePair<SvgPaletteKey, SvgPalette> pair in this) {
                if(pair.Value == palette)
                    return pair.Key.Name;
            }
            return String.Empty;
        }
        SvgPalette FindPaletteByName(string name) {
            foreach(KeyValuePair<SvgPaletteKey, SvgPalette> pair in this) {
                // Names match case-insensitively under the invariant culture, so "Normal" finds a
                // key named "NORMAL"; the first match in enumeration order wins.
                if(String.Equals(pair.Key.Name, name, StringComparison.InvariantCultureIgnoreCase))
                    return pair.Value;
            }
            return null;
        }
        SvgPalette FindPaletteByState(ObjectState state) {
            return FindPaletteByName(state.ToString());
        }
        SvgPalette FindPaletteByIndex(int index) {
            // Scans for Key.Index rather than hashing, so cost grows with the number of entries.
            foreach(KeyValuePair<SvgPaletteKey, SvgPalette> pair in this) {
                if(pair.Key.Index == index)
                    return pair.Value;
            }
            return null;
        }
        /// <summary>
        /// Dispatches on the runtime type of key: strings by name, ints by index, enums as
        /// ObjectState by name; null or any other type yields null.
        /// </summary>
        public SvgPalette FindPalette(object key) {
            if(key is string)
                return FindPaletteByName((string)key);
            else if(key is int)
                return FindPaletteByIndex((int)key);
            else if(key is Enum)
                return FindPaletteByState((ObjectState)key);
            return null;
        }
        public virtual void BeginUpdate() {
            lockUpdateCore++;
        }
        public virtual void CancelUpdate() {
            lockUpdateCore--;
        }
        public virtual void EndUpdate() {
            // Only the call that returns the counter to zero raises one Refresh with no palette;
            // two BeginUpdate calls need two EndUpdate calls.
            if(--lockUpdateCore == 0)
                RaiseChanged(CollectionChangedAction.Refresh, null);
        }
        public new void Clear() {
            base.Clear();
            RaiseChanged(CollectionChangedAction.Refresh, null);
        }
        public new void Add(SvgPaletteKey key, SvgPalette value) {
            base.Add(key, value);
            // Subscribing lets a palette's own edits reach listeners as Refresh through
            // OnSvgPaletteChanged.
            value.Changed += OnSvgPaletteChanged;
            RaiseChanged(CollectionChangedAction.Add, value);
        }
        public new void Remove(SvgPaletteKey key) {
            SvgPalette palette = null;
            // A missing key is a no-op and raises no event.
            if(!TryGetValue(key, out palette))
                return;
            base.Remove(key);
            palette.Changed -= OnSvgPaletteChanged;
            RaiseChanged(CollectionChangedAction.Remove, palette);
        }
        void OnSvgPaletteChanged(object sender, EventArgs e) {
            RaiseChanged(CollectionChangedAction.Refresh, sender as SvgPalette);
        }
        public event CollectionChangedEventHandler<SvgPalette> Changed;
        protected void RaiseChanged(CollectionChangedAction action, SvgPalette palette) {
            if(lockUpdateCore != 0)
                return;
            if(Changed != null)
                Changed(this, new CollectionChangedEventArgs<SvgPalette>(action, palette));
        }
        public SvgPalette this[int paletteIndex] {
            get {
                return FindPaletteByIndex(paletteIndex);
            }
            set {
            }
        }
        public SvgPalette this[ObjectState state] {
            get {
                return FindPaletteByState(state);
            }
            set {
            }
        }
        public SvgPalette this[string paletteName] {
            get {
                return FindPaletteByName(paletteName);
            }
            set {
            }
        }
        public bool ShouldSerialize() {
            bool shouldSerialize = false;
            foreach(SvgPalette palette in Values) {
                // Using |= runs every palette's ShouldSerialize instead of stopping at the first
                // true; an empty dictionary yields false.
                shouldSerialize |= palette.ShouldSerialize();
            }
            return shouldSerialize;
        }
        protected internal void ResetHashCode() {
            foreach(SvgPalette palette in Values) {
                palette.ResetHashCode();
            }
        }
        protected internal void Update(SvgCustomPaletteKey customPaletteKey, SvgPalette svgPalette) {
            SvgPaletteKey key = new SvgPaletteKey(customPaletteKey.Index, customPaletteKey.Name);
            if(!ContainsKey(key))
                Add(key, svgPalette);
            else {
                // An existing key is replaced through the base indexer, which raises no Changed
                // event.
                base[key] = svgPalette;
            }
        }
    }
}
