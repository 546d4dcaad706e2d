/*
 * Describes ribbon editor items, a select box, a number box and a color box, as data objects for
 * JSON serialization. Each reports a fixed Type string and passes its name and group flag to the
 * RibbonItemInfo base. System.Text.Json attributes drop a null Icon or Text when writing. Select
 * box choices sit in a DataSource collection of text and value sub-items.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text.Json.Serialization;

namespace CYMENEX.AspNetCore.Office.Internal {
    public class RibbonSelectBoxItemInfo : RibbonItemInfo {
        /// <summary>
        /// Fixed per-class value overriding the base Type.
        /// </summary>
        public override string Type { get { return "SelectBox"; } }
        /// <summary>
        /// Omitted from JSON while null, the default for a string.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Icon { get; set; }
        public int Width { get; set; }
        public object Value { get; set; }
        public bool ShowClearButton { get; set; }
        public string Placeholder { get; set; }
        public bool AcceptCustomValue { get; set; }
        public string OnCustomItemCreating { get; set; }
        [Browsable(false)]
        public string ValueType { get; internal set; }
        public RibbonTabItemTextOptionsInfo TextOptions { get; set; }
        public bool Showafter { get; set; }

        public bool _localizeDataSourceItems { get; set; }

        public Collection<RibbonSelectBoxSubItemInfo> DataSource { get; set; }
        /// <summary>
        /// Fixed to the lowercase names of the sub-items' Text and Value fields.
        /// </summary>
        public string DisplayExpr { get { return "text"; } }
        public string ValueExpr { get { return "value"; } }
        /// <summary>
        /// Defaults are no name, no group start, no icon and width 100.
        /// </summary>
        public RibbonSelectBoxItemInfo() : this(null, false, null, 100) { }
        public RibbonSelectBoxItemInfo(string name, bool beginGroup, string icon, int width) : base(name, beginGroup) {
            Icon = icon;
            Width = width;
            // Starts empty rather than null, so items can be added at once.
            DataSource = new Collection<RibbonSelectBoxSubItemInfo>();
        }
    }
    public class RibbonSelectBoxSubItemInfo : LocalizedRibbonInfo {
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Text { get; set; }
        public object Value { get; set; }
        public RibbonSelectBoxSubItemInfo() : this(null, null) { }
        public RibbonSelectBoxSubItemInfo(string text, object value) {
            Text = text;
            Value = value;
        }
    }
    public class RibbonNumberBoxItemInfo : RibbonItemInfo {
        public override string Type { get { return "NumberBox"; } }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Text { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }
        public float Step { get; set; }
        public int Width { get; set; }
        public string Format { get; set; }
        public int Value { get; set; }

        /// <summary>
        /// Defaults are a range of 0 to 100, step 1, width 100 and value 0, with no text, name or
        /// format.
        /// </summary>
        public RibbonNumberBoxItemInfo() : this(null, null, false, 0, 100, 1, 100, null, 0) { }
        /// <summary>
        /// The int step widens to the float Step property, and Value is not checked against Min and
        /// Max here.
        /// </summary>
        public RibbonNumberBoxItemInfo(string text, string name, bool beginGroup, int min, int max, int step, int width, string format, int value) : base(name, beginGroup) {
            Text = text;
            Min = min;
            Max = max;
            Step = step;
            Width = width;
            Format = format;
            Value = value;
        }
    }
    public class RibbonColorBoxItemInfo : RibbonItemInfo {
        public override string Type { get { return "ColorBox"; } }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Text { get; set; }
        public string Value { get; set; }
        public RibbonTabItemTextOptionsInfo TextOptions { get; set; }
        /// <summary>
        /// Defaults to the color value "#000" with no text or name.
        /// </summary>
        public RibbonColorBoxItemInfo() : this(null, null, false, "#000") { }
        /// <summary>
        /// TextOptions is not set here and stays null until assigned.
        /// </summary>
        public RibbonColorBoxItemInfo(string text, string name, bool beginGroup, string value) : base(name, beginGroup) {
            Text = text;
            Value = value;
        }

    }
}
