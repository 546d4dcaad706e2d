/*
 * Fluent builders that edit single ribbon item info objects after a collection builder has created
 * and stored them. Each builder keeps a reference to one info instance, and every setter writes
 * straight into it and returns the same builder. Calls can therefore be chained in any order, and
 * the last call for a property wins. Menu and select box builders also wrap their item's child
 * list in a sub-item collection builder, reached through an Items callback, and its methods edit
 * that list in place. Sub-item builders set the fields of one child entry the same way.
 */
using System;
using System.Collections.ObjectModel;
using CYMENEX.AspNetCore.Office.Internal;

namespace CYMENEX.AspNetCore.Office {
    /// <summary>
    /// The constructor is internal, so instances come from the collection builder, already bound to
    /// an info that sits in its list.
    /// </summary>
    public class RibbonButtonItemBuilder {
        protected RibbonButtonItemInfo Info { get; }
        internal RibbonButtonItemBuilder(RibbonButtonItemInfo info) {
            Info = info;
        }
        public RibbonButtonItemBuilder Text(string value) {
            Info.Text = value;
            return this;
        }
        /// <summary>
        /// Stored in the inherited Name property, the same one the info constructors fill from
        /// their name argument.
        /// </summary>
        public RibbonButtonItemBuilder CommandName(string value) {
            Info.Name = value;
            return this;
        }
        public RibbonButtonItemBuilder Icon(string value) {
            Info.Icon = value;
            return this;
        }
        public RibbonButtonItemBuilder ShowText(bool value) {
            Info.AlwaysShowText = value;
            return this;
        }
        public RibbonButtonItemBuilder BeginGroup(bool value) {
            Info.BeginGroup = value;
            return this;
        }
    }

    public class RibbonMenuItemBuilder {

        protected RibbonMenuItemInfo Info { get; }
        /// <summary>
        /// Created once in the constructor over info.Items, so every Items call edits the same list
        /// that the menu info holds.
        /// </summary>
        protected RibbonMenuSubItemCollectionBuilder RibbonMenuSubItemsCollectionBuilder { get; }

        internal RibbonMenuItemBuilder(RibbonMenuItemInfo info) {
            Info = info;
            RibbonMenuSubItemsCollectionBuilder = new RibbonMenuSubItemCollectionBuilder(info.Items);
        }

        public RibbonMenuItemBuilder Text(string value) {
            Info.Text = value;
            return this;
        }

        public RibbonMenuItemBuilder CommandName(string value) {
            Info.Name = value;
            return this;
        }

        public RibbonMenuItemBuilder Icon(string value) {
            Info.Icon = value;
            return this;
        }

        public RibbonMenuItemBuilder ShowText(bool value) {
            Info.AlwaysShowText = value;
            return this;
        }

        public RibbonMenuItemBuilder BeginGroup(bool value) {
            Info.BeginGroup = value;
            return this;
        }

        /// <summary>
        /// Runs the callback at once with the shared sub-item builder. A second Items call appends
        /// to the same list instead of replacing it, and a null callback throws
        /// NullReferenceException.
        /// </summary>
        public RibbonMenuItemBuilder Items(Action<RibbonMenuSubItemCollectionBuilder> configure) {
            configure(RibbonMenuSubItemsCollectionBuilder);
            return this;
        }
    }
    public class RibbonMenuSubItemCollectionBuilder {
        protected Collection<RibbonMenuSubItemInfo> Collection { get; }
        internal RibbonMenuSubItemCollectionBuilder(Collection<RibbonMenuSubItemInfo> collection) {
            Collection = collection;
        }
        public RibbonMenuSubItemCollectionBuilder Add(string text, string name, string icon, bool beginGroup) {
            var info = new RibbonMenuSubItemInfo(text, name, icon, beginGroup);
            Collection.Add(info);
            return this;
        }
        public RibbonMenuSubItemBuilder Add() {
            // Placeholder entry with text subItem, an empty name and icon and no group break, to
            // be adjusted through the returned builder.
            var info = new RibbonMenuSubItemInfo("subItem", "", "", false);
            Collection.Add(info);
            return new RibbonMenuSubItemBuilder(info);
        }
        /// <summary>
        /// index may run from 0 to Count inclusive; Collection.Insert throws
        /// ArgumentOutOfRangeException outside that range.
        /// </summary>
        public RibbonMenuSubItemBuilder Insert(int index) {
            var info = new RibbonMenuSubItemInfo("subItem", "", "", false);
            Collection.Insert(index, info);
            return new RibbonMenuSubItemBuilder(info);
        }
        /// <summary>
        /// Each call wraps the stored entry in a new builder, and changes go to that entry. Unlike
        /// RemoveAt, an invalid index throws ArgumentOutOfRangeException from the indexer.
        /// </summary>
        public RibbonMenuSubItemBuilder GetAt(int index) {
            return new RibbonMenuSubItemBuilder(Collection[index]);
        }
        /// <summary>
        /// Indexes outside 0 to Count-1 are ignored, as in the ribbon item collection builder.
        /// </summary>
        public RibbonMenuSubItemCollectionBuilder RemoveAt(int index) {
            if(index >= 0 && index < Collection.Count)
                Collection.RemoveAt(index);
            return this;
        }
        public RibbonMenuSubItemCollectionBuilder Clear() {
            Collection.Clear();
            return this;
        }
    }
    /// <summary>
    /// Same pattern as RibbonButtonItemBuilder, but there is no ShowText setter for sub-items.
    /// </summary>
    public class RibbonMenuSubItemBuilder {
        protected RibbonMenuSubItemInfo Info { get; }
        internal RibbonMenuSubItemBuilder(RibbonMenuSubItemInfo info) {
            Info = info;
        }
        public RibbonMenuSubItemBuilder Text(string value) {
            Info.Text = value;
            return this;
        }
        public RibbonMenuSubItemBuilder CommandName(string value) {
            Info.Name = value;
            return this;
        }
        public RibbonMenuSubItemBuilder Icon(string value) {
            Info.Icon = value;
            return this;
        }
        public RibbonMenuSubItemBuilder BeginGroup(bool value) {
            Info.BeginGroup = value;
            return this;
        }
    }


    /// <summary>
    /// Has no Text setter; the label comes from TextOptions instead.
    /// </summary>
    public class RibbonSelectBoxItemBuilder {

        protected RibbonSelectBoxItemInfo Info { get; }
        protected RibbonSelectBoxSubItemCollectionBuilder RibbonSelectBoxSubItemsCollectionBuilder { get; }

        internal RibbonSelectBoxItemBuilder(RibbonSelectBoxItemInfo info) {
            Info = info;
            // Wraps the info's DataSource list, so entries added through Items become the select
            // box's data entries.
            RibbonSelectBoxSubItemsCollectionBuilder = new RibbonSelectBoxSubItemCollectionBuilder(info.DataSource);
        }

        public RibbonSelectBoxItemBuilder Width(int value) {
            Info.Width = value;
            return this;
        }
        /// <summary>
        /// Typed object and stored as given, with no check against the entries in DataSource.
        /// </summary>
        public RibbonSelectBoxItemBuilder Value(object value) {
            Info.Value = value;
            return this;
        }
        public RibbonSelectBoxItemBuilder ShowClearButton(bool value) {
            Info.ShowClearButton = value;
            return this;
        }
        public RibbonSelectBoxItemBuilder Placeholder(string value) {
            Info.Placeholder = value;
            return this;
        }
        public RibbonSelectBoxItemBuilder AcceptCustomValue(bool value) {
            Info.AcceptCustomValue = value;
            return this;
        }
        /// <summary>
        /// The callback is kept as a string on the info; this builder neither inspects nor runs it.
        /// </summary>
        public RibbonSelectBoxItemBuilder OnCustomItemCreating(string callback) {
            Info.OnCustomItemCreating = callback;
            return this;
        }
        /// <summary>
        /// Each call replaces any earlier text options with a new object, so only the last call
        /// counts.
        /// </summary>
        public RibbonSelectBoxItemBuilder TextOptions(string text, bool displayAfterEditor = false) {
            Info.TextOptions = new RibbonTabItemTextOptionsInfo(text, displayAfterEditor);
            return this;
        }
        public RibbonSelectBoxItemBuilder CommandName(string value) {
            Info.Name = value;
            return this;
        }
        public RibbonSelectBoxItemBuilder Icon(string value) {
            Info.Icon = value;
            return this;
        }

        public RibbonSelectBoxItemBuilder BeginGroup(bool value) {
            Info.BeginGroup = value;
            return this;
        }

        public RibbonSelectBoxItemBuilder Items(Action<RibbonSelectBoxSubItemCollectionBuilder> configure) {
            configure(RibbonSelectBoxSubItemsCollectionBuilder);
            return this;
        }
    }
    public class RibbonSelectBoxSubItemCollectionBuilder {
        protected Collection<RibbonSelectBoxSubItemInfo> Collection { get; }
        internal RibbonSelectBoxSubItemCollectionBuilder(Collection<RibbonSelectBoxSubItemInfo> collection) {
            Collection = collection;
        }
        public RibbonSelectBoxSubItemCollectionBuilder Add(string text, object value) {
            var info = new RibbonSelectBoxSubItemInfo(text, value);
            Collection.Add(info);
            return this;
        }
        public RibbonSelectBoxSubItemBuilder Add() {
            // Default entry has text subItem and an empty-string value until changed through the
            // returned builder.
            var info = new RibbonSelectBoxSubItemInfo("subItem", "");
            Collection.Add(info);
            return new RibbonSelectBoxSubItemBuilder(info);
        }
        public RibbonSelectBoxSubItemBuilder Insert(int index) {
            var info = new RibbonSelectBoxSubItemInfo("subItem", "");
            Collection.Insert(index, info);
            return new RibbonSelectBoxSubItemBuilder(info);
        }
        /// <summary>
        /// Builds a new wrapper over the stored entry each time; an out-of-range index throws from
        /// the Collection indexer.
        /// </summary>
        public RibbonSelectBoxSubItemBuilder GetAt(int index) {
            return new RibbonSelectBoxSubItemBuilder(Collection[index]);
        }
        public RibbonSelectBoxSubItemCollectionBuilder RemoveAt(int index) {
            if(index >= 0 && index < Collection.Count)
                Collection.RemoveAt(index);
            return this;
        }
        public RibbonSelectBoxSubItemCollectionBuilder Clear() {
            Collection.Clear();
            return this;
        }
    }
    /// <summary>
    /// This builder exposes only Text and Value for a data source entry.
    /// </summary>
    public class RibbonSelectBoxSubItemBuilder {
        protected RibbonSelectBoxSubItemInfo Info { get; }
        internal RibbonSelectBoxSubItemBuilder(RibbonSelectBoxSubItemInfo info) {
            Info = info;
        }
        public RibbonSelectBoxSubItemBuilder Text(string value) {
            Info.Text = value;
            return this;
        }
        public RibbonSelectBoxSubItemBuilder Value(object value) {
            Info.Value = value;
            return this;
        }
    }


    /// <summary>
    /// Each number is stored as given, so Min, Max, Step and Value can be set in any order and are
    /// not compared with each other.
    /// </summary>
    public class RibbonNumberBoxItemBuilder {
        protected RibbonNumberBoxItemInfo Info { get; }

        internal RibbonNumberBoxItemBuilder(RibbonNumberBoxItemInfo info) {
            Info = info;
        }

        public RibbonNumberBoxItemBuilder CommandName(string value) {
            Info.Name = value;
            return this;
        }
        public RibbonNumberBoxItemBuilder BeginGroup(bool value) {
            Info.BeginGroup = value;
            return this;
        }
        public RibbonNumberBoxItemBuilder Text(string value) {
            Info.Text = value;
            return this;
        }
        public RibbonNumberBoxItemBuilder Min(int value) {
            Info.Min = value;
            return this;
        }
        public RibbonNumberBoxItemBuilder Max(int value) {
            Info.Max = value;
            return this;
        }
        public RibbonNumberBoxItemBuilder Step(int value) {
            Info.Step = value;
            return this;
        }
        public RibbonNumberBoxItemBuilder Width(int value) {
            Info.Width = value;
            return this;
        }
        public RibbonNumberBoxItemBuilder Format(string format) {
            Info.Format = format;
            return this;
        }
        public RibbonNumberBoxItemBuilder Value(int value) {
            Info.Value = value;
            return this;
        }
    }

    /// <summary>
    /// There is no Text or Icon setter here; the label comes from TextOptions.
    /// </summary>
    public class RibbonColorBoxItemBuilder {
        protected RibbonColorBoxItemInfo Info { get; }

        internal RibbonColorBoxItemBuilder(RibbonColorBoxItemInfo info) {
            Info = info;
        }

        public RibbonColorBoxItemBuilder CommandName(string value) {
            Info.Name = value;
            return this;
        }
        /// <summary>
        /// The color string is written to the info's Value property; there is no separate color
        /// field.
        /// </summary>
        public RibbonColorBoxItemBuilder Color(string value) {
            Info.Value = value;
            return this;
        }

        public RibbonColorBoxItemBuilder BeginGroup(bool value) {
            Info.BeginGroup = value;
            return this;
        }

        /// <summary>
        /// As in the select box builder, each call replaces the text options object with a new one.
        /// </summary>
        public RibbonColorBoxItemBuilder TextOptions(string text, bool displayAfterEditor = false) {
            Info.TextOptions = new RibbonTabItemTextOptionsInfo(text, displayAfterEditor);
            return this;
        }
    }
}
