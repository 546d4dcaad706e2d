/*
 * Plain settings objects that describe a ribbon and its items for JSON output. Constructors fill
 * every value. Properties marked WhenWritingDefault are left out of the JSON when they are null or
 * false. Each concrete item reports a fixed Type string. The fluent builders keep references to
 * these objects and change them after they are already stored in a list.
 */
using System;
using System.Collections.ObjectModel;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using CYMENEX.Data.Json;

namespace CYMENEX.AspNetCore.Office.Internal {
    /// <summary>
    /// Starts enabled; the constructor takes only the message, so disabling it means setting
    /// Enabled afterwards.
    /// </summary>
    public class ConfirmOnLosingChangesSettings {
        public bool Enabled { get; set; }
        public string Message { get; set; }

        public ConfirmOnLosingChangesSettings(string message) {
            Enabled = true;
            Message = message;
        }
    }

    /// <summary>
    /// Tabs and ContextTabCategories hold the passed collections themselves, so later edits to them
    /// show here; Visible starts true.
    /// </summary>
    public class RibbonSettings {
        public bool Visible { get; set; }
        public int ActiveTabIndex { get; set; }
        public Collection<RibbonTabInfo> Tabs { get; set; }
        public Collection<RibbonContextTabCategoryInfo> ContextTabCategories { get; set; }

        public RibbonSettings(int activeTabIndex, Collection<RibbonTabInfo> tabs, Collection<RibbonContextTabCategoryInfo> contextTabCategories) {
            Visible = true;
            ActiveTabIndex = activeTabIndex;
            Tabs = tabs;
            ContextTabCategories = contextTabCategories;
        }
    }

    [JsonConverter(typeof(AbstractClassJsonConverter<LocalizedRibbonInfo>))]
    public abstract class LocalizedRibbonInfo {
        /// <summary>
        /// Left out of the JSON while null, so an item with no localization writes no
        /// LocalizationId key.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string LocalizationId { get; set; }
        protected LocalizedRibbonInfo() {

        }
    }

    /// <summary>
    /// Text is skipped in the JSON when null, but DisplayAfterEditor is always written, false
    /// unless passed.
    /// </summary>
    public class RibbonTabItemTextOptionsInfo {
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Text { get; set; }
        public bool DisplayAfterEditor { get; set; }

        public RibbonTabItemTextOptionsInfo(string text, bool displayAfterEditor = false) {
            Text = text;
            DisplayAfterEditor = displayAfterEditor;
        }
    }


    [JsonConverter(typeof(AbstractClassJsonConverter<RibbonButtonItemBaseInfo>))]
    public abstract class RibbonButtonItemBaseInfo : RibbonItemInfo {
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Text { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Icon { get; set; }
        public bool AlwaysShowText { get; set; }

        /// <summary>
        /// name and beginGroup go to RibbonItemInfo; Text and Icon are dropped from the JSON when
        /// null, while AlwaysShowText is always written.
        /// </summary>
        protected RibbonButtonItemBaseInfo(string text, string name, bool beginGroup, string icon, bool alwaysShowText) : base(name, beginGroup) {
            Text = text;
            Icon = icon;
            AlwaysShowText = alwaysShowText;
        }
    }

    public class RibbonButtonItemInfo : RibbonButtonItemBaseInfo {
        public override string Type { get { return "Button"; } }
        /// <summary>
        /// Written only when true; Selected has no such attribute, so a plain button still writes
        /// Selected as false.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool IsToggleMode { get; set; }
        public bool Selected { get; set; }

        /// <summary>
        /// Chains to the two-flag constructor and then to the full one, giving an unselected,
        /// non-toggle button with null text, name and icon.
        /// </summary>
        public RibbonButtonItemInfo() : this(false, false) {
        }
        public RibbonButtonItemInfo(bool isToggleMode, bool value) : this(null, null, false, null, false, isToggleMode, value) {
        }
        public RibbonButtonItemInfo(string text, string name, bool beginGroup, string icon, bool alwaysShowText, bool isToggleMode, bool selected)
            : base(text, name, beginGroup, icon, alwaysShowText) {
            IsToggleMode = isToggleMode;
            Selected = selected;
        }
    }

    public class RibbonMenuItemInfo : RibbonButtonItemBaseInfo {
        public override string Type { get { return "Menu"; } }
        public Collection<RibbonMenuSubItemInfo> Items { get; set; }

        public RibbonMenuItemInfo() : this(null, null, false, null, false) {
        }
        public RibbonMenuItemInfo(string text, string name, bool beginGroup, string icon, bool alwaysShowText) : base(text, name, beginGroup, icon, alwaysShowText) {
            // Always starts as an empty list, which RibbonMenuItemBuilder wraps directly so it can
            // add sub-items.
            Items = new Collection<RibbonMenuSubItemInfo>();
        }
    }
}
