/*
 * Finds named child controls inside a filtering UI template. A FilteringUITemplateParts value is
 * turned into its part-name string through a static map, and the string is passed to the args' own
 * GetTemplatedChild(string) overload. The static constructor fills the map before any extension
 * method runs. Each typed getter fixes one part and one control type. Several getters share the
 * ValuesEditor part and differ only in the control type they request.
 */
using CYMENEX.Utils.Filtering.Internal;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CYMENEX.Utils.Filtering
{
    public static class FilteringUITemplateEventArgsExtension
    {
        /// <summary>
        /// Filled only by the static constructor and only read afterwards in this class, so lookups
        /// see a complete map.
        /// </summary>
        static readonly IDictionary<FilteringUITemplateParts, string> mapping = new Dictionary<FilteringUITemplateParts, string>();

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so each part may be listed only once here.
        /// </summary>
        static FilteringUITemplateEventArgsExtension()
        {
            mapping.Add(FilteringUITemplateParts.ValueEditor, "Part_Value");
            mapping.Add(FilteringUITemplateParts.FromValueEditor, "Part_FromValue");
            mapping.Add(FilteringUITemplateParts.ToValueEditor, "Part_ToValue");
            mapping.Add(FilteringUITemplateParts.FromValueLabel, "Part_FromLabel");
            mapping.Add(FilteringUITemplateParts.ToValueLabel, "Part_ToLabel");
            mapping.Add(FilteringUITemplateParts.RangeTrackBar, "Part_TrackBar");
            mapping.Add(FilteringUITemplateParts.ValuesEditor, "Part_Values");
            mapping.Add(FilteringUITemplateParts.ValuesLabel, "Part_ValuesLabel");
            mapping.Add(FilteringUITemplateParts.SearchControl, "Part_SearchControl");
            mapping.Add(FilteringUITemplateParts.FewerButton, "Part_FewerButton");
            mapping.Add(FilteringUITemplateParts.MoreButton, "Part_MoreButton");
        }

        /// <summary>
        /// The general form reaches parts that have no dedicated getter below, such as the labels
        /// and the fewer/more buttons.
        /// </summary>
        public static TChild GetTemplatedChild<TChild>(this FilteringUITemplateEventArgs args, FilteringUITemplateParts part) where TChild : Control
        {
            // The indexer throws KeyNotFoundException for any part value that has no entry in the
            // map, rather than returning null.
            return args.GetTemplatedChild<TChild>(mapping[part]);
        }

        public static BaseEdit GetValueEditor(this FilteringUITemplateEventArgs args)
        {
            return args.GetTemplatedChild<BaseEdit>(mapping[FilteringUITemplateParts.ValueEditor]);
        }

        /// <summary>
        /// Same lookup as the non-generic overload, but the caller chooses a more specific BaseEdit
        /// type to receive.
        /// </summary>
        public static TEditor GetValueEditor<TEditor>(this FilteringUITemplateEventArgs args) where TEditor : BaseEdit
        {
            return args.GetTemplatedChild<TEditor>(mapping[FilteringUITemplateParts.ValueEditor]);
        }

        public static BaseEdit GetFromValueEditor(this FilteringUITemplateEventArgs args)
        {
            return args.GetTemplatedChild<BaseEdit>(mapping[FilteringUITemplateParts.FromValueEditor]);
        }

        public static BaseEdit GetToValueEditor(this FilteringUITemplateEventArgs args)
        {
            return args.GetTemplatedChild<BaseEdit>(mapping[FilteringUITemplateParts.ToValueEditor]);
        }

        public static RangeTrackBarControl GetRangeTrackBar(this FilteringUITemplateEventArgs args)
        {
            return args.GetTemplatedChild<RangeTrackBarControl>(mapping[FilteringUITemplateParts.RangeTrackBar]);
        }
        /// <summary>
        /// This getter and the next three all look up the "Part_Values" name and differ only in the
        /// control type they request.
        /// </summary>
        public static CheckedListBoxControl GetValuesListBox(this FilteringUITemplateEventArgs args)
        {
            return args.GetTemplatedChild<CheckedListBoxControl>(mapping[FilteringUITemplateParts.ValuesEditor]);
        }

        public static CheckedComboBoxEdit GetValuesDropDown(this FilteringUITemplateEventArgs args)
        {
            return args.GetTemplatedChild<CheckedComboBoxEdit>(mapping[FilteringUITemplateParts.ValuesEditor]);
        }

        public static TokenEdit GetValuesTokenBox(this FilteringUITemplateEventArgs args)
        {
            return args.GetTemplatedChild<TokenEdit>(mapping[FilteringUITemplateParts.ValuesEditor]);
        }


        public static CalendarControl GetValuesCalendar(this FilteringUITemplateEventArgs args)
        {
            return args.GetTemplatedChild<CalendarControl>(mapping[FilteringUITemplateParts.ValuesEditor]);
        }

        /// <summary>
        /// Uses its own SearchControl part, separate from the shared ValuesEditor name used by the
        /// getters above.
        /// </summary>
        public static SearchControl GetSearchControl(this FilteringUITemplateEventArgs args)
        {
            return args.GetTemplatedChild<SearchControl>(mapping[FilteringUITemplateParts.SearchControl]);
        }
    }
}
