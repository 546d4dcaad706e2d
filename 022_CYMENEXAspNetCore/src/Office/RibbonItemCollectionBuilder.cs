/*
 * Shared fluent API for filling a list of ribbon items. Each call creates an item info object and
 * adds it to the wrapped collection or inserts it. It then returns either a builder bound to that
 * same object or the collection builder itself. The returned item builder holds the instance that
 * is already in the list, so configuring it after the call changes the stored item. The self-typed
 * generic parameter lets chaining methods return the derived builder, so chains keep the derived
 * type's extra methods.
 */
using System;
using System.Collections.ObjectModel;
using CYMENEX.AspNetCore.Office.Internal;

namespace CYMENEX.AspNetCore.Office {

    /// <summary>
    /// The (TItemCollectionBuilder)this casts succeed only when the derived class passes itself as
    /// the type argument. A subclass that names a different subclass makes those calls throw
    /// InvalidCastException.
    /// </summary>
    public abstract class RibbonItemCollectionBuilder<TItemCollectionBuilder>
        where TItemCollectionBuilder : RibbonItemCollectionBuilder<TItemCollectionBuilder> {

        /// <summary>
        /// This is the caller's own list, not a copy, so every add, insert, remove or clear here
        /// edits it directly.
        /// </summary>
        protected Collection<RibbonItemInfo> Collection { get; }

        protected internal RibbonItemCollectionBuilder(Collection<RibbonItemInfo> collection) {
            Collection = collection;
        }

        public RibbonButtonItemBuilder AddButton() {
            // A plain button that is neither in toggle mode nor selected. Its text, name and icon
            // stay null until set through the returned builder.
            var info = new RibbonButtonItemInfo(false, false);
            return AddButtonByInfo(info);
        }
        /// <summary>
        /// Collection.Insert accepts 0 through Count, so index equal to Count appends. Any other
        /// value throws ArgumentOutOfRangeException, unlike RemoveAt, which ignores bad indexes.
        /// </summary>
        public RibbonButtonItemBuilder InsertButton(
            int index) {
            var info = new RibbonButtonItemInfo(false, false);
            return InsertButtonByInfo(index, info);
        }
        /// <summary>
        /// Builds a complete non-toggle button in one call and returns the collection builder
        /// rather than an item builder, so all settings go in the arguments. commandName becomes
        /// the item's Name.
        /// </summary>
        public TItemCollectionBuilder AddButton(
            string text,
            string commandName,
            bool beginGroup,
            string icon,
            bool showText) {
            var info = new RibbonButtonItemInfo(text, commandName, beginGroup, icon, showText, false, false);
            Collection.Add(info);
            return (TItemCollectionBuilder)this;
        }
        public RibbonButtonItemBuilder AddToggleButton(
            bool selected = false) {
            // The first argument turns on toggle mode; selected becomes the initial Selected
            // value, false by default.
            var info = new RibbonButtonItemInfo(true, selected);
            return AddButtonByInfo(info);
        }
        public RibbonButtonItemBuilder InsertToggleButton(
            int index,
            bool selected = false) {
            var info = new RibbonButtonItemInfo(true, selected);
            return InsertButtonByInfo(index, info);
        }
        public TItemCollectionBuilder AddToggleButton(
            string text,
            string commandName,
            bool beginGroup,
            string icon,
            bool showText,
            bool selected = false) {
            var info = new RibbonButtonItemInfo(text, commandName, beginGroup, icon, showText, true, selected);
            Collection.Add(info);
            return (TItemCollectionBuilder)this;
        }
        public RibbonMenuItemBuilder AddMenu() {
            var info = new RibbonMenuItemInfo();
            Collection.Add(info);
            return new RibbonMenuItemBuilder(info);
        }
        public RibbonMenuItemBuilder InsertMenu(int index) {
            var info = new RibbonMenuItemInfo();
            Collection.Insert(index, info);
            return new RibbonMenuItemBuilder(info);
        }
        public RibbonSelectBoxItemBuilder AddSelectBox() {
            var info = new RibbonSelectBoxItemInfo();
            Collection.Add(info);
            return new RibbonSelectBoxItemBuilder(info);
        }
        public RibbonSelectBoxItemBuilder InsertSelectBox(int index) {
            var info = new RibbonSelectBoxItemInfo();
            Collection.Insert(index, info);
            return new RibbonSelectBoxItemBuilder(info);
        }
        public RibbonNumberBoxItemBuilder AddNumberBox() {
            var info = new RibbonNumberBoxItemInfo();
            Collection.Add(info);
            return new RibbonNumberBoxItemBuilder(info);
        }
        public RibbonNumberBoxItemBuilder InsertNumberBox(int index) {
            var info = new RibbonNumberBoxItemInfo();
            Collection.Insert(index, info);
            return new RibbonNumberBoxItemBuilder(info);
        }
        /// <summary>
        /// Values go to the info constructor as given, with format defaulting to null and value to
        /// 0. It returns the collection builder for further chaining.
        /// </summary>
        public TItemCollectionBuilder AddNumberBox(string text, string name, bool beginGroup, int min, int max, int step, int width, string format = null, int value = 0) {
            var info = new RibbonNumberBoxItemInfo(text, name, beginGroup, min, max, step, width, format, value);
            Collection.Add(info);
            return (TItemCollectionBuilder)this;
        }


        public RibbonColorBoxItemBuilder AddColorBox() {
            var info = new RibbonColorBoxItemInfo();
            Collection.Add(info);
            return new RibbonColorBoxItemBuilder(info);
        }
        public RibbonColorBoxItemBuilder InsertColorBox(int index) {
            var info = new RibbonColorBoxItemInfo();
            Collection.Insert(index, info);
            return new RibbonColorBoxItemBuilder(info);
        }
        /// <summary>
        /// Same one-call pattern as the full AddButton overload: the whole item comes from the
        /// arguments and chaining continues on the collection builder.
        /// </summary>
        public TItemCollectionBuilder AddColorBox(string text, string name, bool beginGroup, string color) {
            var info = new RibbonColorBoxItemInfo(text, name, beginGroup, color);
            Collection.Add(info);
            return (TItemCollectionBuilder)this;
        }


        /// <summary>
        /// Indexes outside 0 to Count-1 are ignored rather than throwing, and the builder is
        /// returned either way. For example, with 3 items RemoveAt(3) and RemoveAt(-1) both change
        /// nothing.
        /// </summary>
        public TItemCollectionBuilder RemoveAt(int index) {
            if(index >= 0 && index < Collection.Count)
                Collection.RemoveAt(index);
            return (TItemCollectionBuilder)this;
        }
        /// <summary>
        /// Empties the shared list itself, so whoever owns the collection also sees zero items.
        /// </summary>
        public TItemCollectionBuilder Clear() {
            Collection.Clear();
            return (TItemCollectionBuilder)this;
        }

        /// <summary>
        /// Lets derived builders add a button info they created or configured themselves. The
        /// returned builder points at that same instance, like the builders returned by the public
        /// Add methods.
        /// </summary>
        protected RibbonButtonItemBuilder AddButtonByInfo(RibbonButtonItemInfo info) {
            Collection.Add(info);
            return new RibbonButtonItemBuilder(info);
        }
        protected RibbonButtonItemBuilder InsertButtonByInfo(int index, RibbonButtonItemInfo info) {
            Collection.Insert(index, info);
            return new RibbonButtonItemBuilder(info);
        }
        protected RibbonMenuItemBuilder AddMenuByInfo(RibbonMenuItemInfo info) {
            Collection.Add(info);
            return new RibbonMenuItemBuilder(info);
        }
        protected RibbonMenuItemBuilder InsertMenuByInfo(int index, RibbonMenuItemInfo info) {
            Collection.Insert(index, info);
            return new RibbonMenuItemBuilder(info);
        }
        protected RibbonSelectBoxItemBuilder AddSelectBoxByInfo(RibbonSelectBoxItemInfo info) {
            Collection.Add(info);
            return new RibbonSelectBoxItemBuilder(info);
        }
        protected RibbonSelectBoxItemBuilder InsertSelectBoxByInfo(int index, RibbonSelectBoxItemInfo info) {
            Collection.Insert(index, info);
            return new RibbonSelectBoxItemBuilder(info);
        }
        protected RibbonNumberBoxItemBuilder AddNumberBoxByInfo(RibbonNumberBoxItemInfo info) {
            Collection.Add(info);
            return new RibbonNumberBoxItemBuilder(info);
        }
        protected RibbonNumberBoxItemBuilder InsertNumberBoxByInfo(int index, RibbonNumberBoxItemInfo info) {
            Collection.Insert(index, info);
            return new RibbonNumberBoxItemBuilder(info);
        }
        protected RibbonColorBoxItemBuilder AddColorBoxByInfo(RibbonColorBoxItemInfo info) {
            Collection.Add(info);
            return new RibbonColorBoxItemBuilder(info);
        }
        protected RibbonColorBoxItemBuilder InsertColorBoxByInfo(int index, RibbonColorBoxItemInfo info) {
            Collection.Insert(index, info);
            return new RibbonColorBoxItemBuilder(info);
        }
    }
}
