/*
 * Maps filter editor kinds to factories that build the control used for a filter. Each provider
 * keeps its own dictionary keyed by boxed enum values. GetTemplate looks up the key and calls the
 * factory with the data type; a missing or null key yields an empty XtraUserControl.
 * RegisterTemplate adds or replaces an entry on the shared singleton, so it changes every later
 * GetTemplate call for that key. The extension class gives typed overloads that route into
 * RegisterTemplate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CYMENEX.Utils.Filtering;
using CYMENEX.XtraEditors.Filtering.Templates.Choice;
using CYMENEX.XtraEditors.Filtering.Templates.DateTimeRange;
using CYMENEX.XtraEditors.Filtering.Templates.Group;
using CYMENEX.XtraEditors.Filtering.Templates.Lookup;
using CYMENEX.XtraEditors.Filtering.Templates.Range;

namespace CYMENEX.XtraEditors.Filtering.Templates {
    public sealed class ExcelTemplateProvider : ITemplateProvider {
        /// <summary>A singleton instance of the <see cref="ExcelTemplateProvider"/>.</summary>
        public static readonly ITemplateProvider Instance = new ExcelTemplateProvider();

        /// <summary>
        /// Keys are boxed enums, and boxed enums compare by type as well as value. So
        /// RangeUIEditorType.Default and BooleanUIEditorType.Default are separate keys even if
        /// their numbers match. Only the two DateTimeRange entries that point at the resolver use
        /// the data type; the others ignore it.
        /// </summary>
        readonly IDictionary<object, Func<Type, Control>> templatesMap = new Dictionary<object, Func<Type, Control>> {
            [RangeUIEditorType.Default]     = _ => new Range.DefaultTemplate(),
            [RangeUIEditorType.Range]       = _ => new Range.RangeTemplate(),
            [RangeUIEditorType.Text]        = _ => new TextTemplate(),
            [RangeUIEditorType.Spin]        = _ => new SpinTemplate(),

            [DateTimeRangeUIEditorType.Default]         = DateTimeRangeTemplatesResolver.Tree,
            [DateTimeRangeUIEditorType.Picker]          = DateTimeRangeTemplatesResolver.Picker,
            [DateTimeRangeUIEditorType.DateSelector]    = _ => new DateSelectorTemplate(),
            [DateTimeRangeUIEditorType.Range]           = _ => new DateTimeRange.RangeTemplate(),
            [DateTimeRangeUIEditorType.Calendar]        = _ => new CalendarTemplate(),

            [BooleanUIEditorType.Default]   = _ => new Choice.DefaultTemplate(),
            [BooleanUIEditorType.Checks]    = _ => new CheckTemplate(),
            [BooleanUIEditorType.Toggles]   = _ => new ToggleTemplate(),
            [BooleanUIEditorType.Radios]    = _ => new Choice.ListTemplate(),
            [BooleanUIEditorType.ComboBox]  = _ => new Choice.DropDownTemplate(),

            [LookupUIEditorType.Default]    = _ => new SearchListTemplate(),
            [LookupUIEditorType.Radios]     = _ => new Lookup.ListTemplate(),
            [LookupUIEditorType.ComboBox]   = _ => new Lookup.DropDownTemplate(),
            [LookupUIEditorType.Tokens]     = _ => new TokenTemplate(),

            [GroupUIEditorType.Default]     = _ => new Group.ListTemplate(),
        };

        /// <summary>
        /// With a private constructor, Instance is the only object, so its dictionary is shared by
        /// all callers.
        /// </summary>
        ExcelTemplateProvider() { }

        Control ITemplateProvider.GetTemplate(object editorType, Type dataType) {
            // The null check comes first because Dictionary.TryGetValue throws on a null key.
            // Example: LookupUIEditorType.Default gives a SearchListTemplate here. An enum value
            // with no entry gives a blank XtraUserControl.
            return editorType != null && templatesMap.TryGetValue(editorType, out Func<Type, Control> creator)
                       ? creator(dataType)
                       : new XtraUserControl();
        }

        void ITemplateProvider.RegisterTemplate(object editorType, Func<Control> factoryMethod) {
            // The indexer overwrites any existing entry. Registering
            // DateTimeRangeUIEditorType.Default replaces the resolver, so date types stop getting
            // a DateTreeTemplate for that key. The wrapper drops the data type. A null editorType
            // throws from the dictionary.
            templatesMap[editorType] = _ => factoryMethod();
        }
    }

    /// <summary>
    /// Same lookup and registration as ExcelTemplateProvider, with its own separate dictionary and
    /// singleton.
    /// </summary>
    public sealed class DefaultTemplateProvider : ITemplateProvider {
        /// <summary>A singleton instance of the <see cref="DefaultTemplateProvider"/>.</summary>
        public static readonly ITemplateProvider Instance = new DefaultTemplateProvider();

        /// <summary>
        /// This map differs from the Excel one in two entries. DateTimeRange Default uses the
        /// Default resolver instead of Tree, and Lookup Default builds Lookup.DefaultTemplate
        /// instead of SearchListTemplate.
        /// </summary>
        readonly Dictionary<object, Func<Type, Control>> templatesMap = new Dictionary<object, Func<Type, Control>> {
            [RangeUIEditorType.Default]     = _ => new Range.DefaultTemplate(),
            [RangeUIEditorType.Range]       = _ => new Range.RangeTemplate(),
            [RangeUIEditorType.Text]        = _ => new TextTemplate(),
            [RangeUIEditorType.Spin]        = _ => new SpinTemplate(),

            [DateTimeRangeUIEditorType.Default]         = DateTimeRangeTemplatesResolver.Default,
            [DateTimeRangeUIEditorType.Picker]          = DateTimeRangeTemplatesResolver.Picker,
            [DateTimeRangeUIEditorType.DateSelector]    = _ => new DateSelectorTemplate(),
            [DateTimeRangeUIEditorType.Range]           = _ => new DateTimeRange.RangeTemplate(),
            [DateTimeRangeUIEditorType.Calendar]        = _ => new CalendarTemplate(),

            [BooleanUIEditorType.Default]   = _ => new Choice.DefaultTemplate(),
            [BooleanUIEditorType.Checks]    = _ => new CheckTemplate(),
            [BooleanUIEditorType.Toggles]   = _ => new ToggleTemplate(),
            [BooleanUIEditorType.Radios]    = _ => new Choice.ListTemplate(),
            [BooleanUIEditorType.ComboBox]  = _ => new Choice.DropDownTemplate(),

            [LookupUIEditorType.Default]    = _ => new Lookup.DefaultTemplate(),
            [LookupUIEditorType.Radios]     = _ => new Lookup.ListTemplate(),
            [LookupUIEditorType.ComboBox]   = _ => new Lookup.DropDownTemplate(),
            [LookupUIEditorType.Tokens]     = _ => new TokenTemplate(),

            [GroupUIEditorType.Default]     = _ => new Group.ListTemplate(),
        };

        DefaultTemplateProvider() { }

        Control ITemplateProvider.GetTemplate(object editorType, Type dataType) {
            // A null or unregistered key falls back to an empty XtraUserControl, as in the Excel
            // provider.
            return editorType != null && templatesMap.TryGetValue(editorType, out Func<Type, Control> creator)
                       ? creator(dataType)
                       : new XtraUserControl();
        }

        void ITemplateProvider.RegisterTemplate(object editorType, Func<Control> factoryMethod) {
            // The new entry persists for the singleton's lifetime and ignores the data type.
            templatesMap[editorType] = _ => factoryMethod();
        }
    }

    /// <summary>
    /// Typed overloads for the five editor enums. Each pair has one form that builds TTemplate
    /// through its parameterless constructor and one that takes a factory. All of them end in the
    /// provider's RegisterTemplate with the enum boxed as the key.
    /// </summary>
    static class RegisterTemplateExtension {
        /// <summary>
        /// The registered lambda creates a fresh TTemplate on each GetTemplate call, not one shared
        /// control.
        /// </summary>
        public static void RegisterTemplate<TTemplate>(this ITemplateProvider provider, RangeUIEditorType editorType)
            where TTemplate : XtraUserControl, new() {
            provider.RegisterTemplate(editorType, () => new TTemplate());
        }

        /// <summary>
        /// The factory is passed through unchanged, so the control it returns, not TTemplate,
        /// decides what GetTemplate gives back.
        /// </summary>
        public static void RegisterTemplate<TTemplate>(this ITemplateProvider provider, RangeUIEditorType editorType,
            Func<Control> factoryMethod) where TTemplate : XtraUserControl {
            provider.RegisterTemplate((object)editorType, factoryMethod);
        }

        /// <summary>
        /// DateTimeRange registration replaces the entry for that key, including a resolver entry
        /// on Default or Picker.
        /// </summary>
        public static void RegisterTemplate<TTemplate>(this ITemplateProvider provider, DateTimeRangeUIEditorType editorType)
            where TTemplate : XtraUserControl, new() {
            provider.RegisterTemplate(editorType, () => new TTemplate());
        }

        /// <summary>
        /// Overwriting the Default or Picker key removes the date-type check the resolver did for
        /// that key.
        /// </summary>
        public static void RegisterTemplate<TTemplate>(this ITemplateProvider provider, DateTimeRangeUIEditorType editorType,
            Func<Control> factoryMethod) where TTemplate : XtraUserControl {
            provider.RegisterTemplate((object)editorType, factoryMethod);
        }

        /// <summary>
        /// The entry is keyed by the boxed BooleanUIEditorType, separate from other enums with the
        /// same number.
        /// </summary>
        public static void RegisterTemplate<TTemplate>(this ITemplateProvider provider, BooleanUIEditorType editorType)
            where TTemplate : XtraUserControl, new() {
            provider.RegisterTemplate(editorType, () => new TTemplate());
        }

        public static void RegisterTemplate<TTemplate>(this ITemplateProvider provider, BooleanUIEditorType editorType,
            Func<Control> factoryMethod) where TTemplate : XtraUserControl {
            provider.RegisterTemplate((object)editorType, factoryMethod);
        }

        /// <summary>
        /// Registering LookupUIEditorType.Default replaces that provider's Lookup default template.
        /// </summary>
        public static void RegisterTemplate<TTemplate>(this ITemplateProvider provider, LookupUIEditorType editorType)
            where TTemplate : XtraUserControl, new() {
            provider.RegisterTemplate(editorType, () => new TTemplate());
        }

        public static void RegisterTemplate<TTemplate>(this ITemplateProvider provider, LookupUIEditorType editorType,
            Func<Control> factoryMethod) where TTemplate : XtraUserControl {
            provider.RegisterTemplate((object)editorType, factoryMethod);
        }

        /// <summary>
        /// GroupUIEditorType has one built-in key, Default; other values get an entry only through
        /// registration.
        /// </summary>
        public static void RegisterTemplate<TTemplate>(this ITemplateProvider provider, GroupUIEditorType editorType)
            where TTemplate : XtraUserControl, new() {
            provider.RegisterTemplate(editorType, () => new TTemplate());
        }

        public static void RegisterTemplate<TTemplate>(this ITemplateProvider provider, GroupUIEditorType editorType,
            Func<Control> factoryMethod) where TTemplate : XtraUserControl {
            provider.RegisterTemplate((object)editorType, factoryMethod);
        }
    }
}
