/*
 * Maps the active filter type to a new template control, using the column's filter category for
 * some types. DateTime columns get date templates for Equals, NotEquals and After. Every call
 * creates a fresh control. The single instance is exposed through Instance because the constructor
 * is private.
 */
using System.Windows.Forms;
using CYMENEX.Utils.Filtering.Internal;
using CYMENEX.XtraEditors.Filtering.Templates;
namespace CYMENEX.XtraEditors.Filtering
{
    public class DefaultCustomUIFilterTemplateProvider : ICustomUIFilterTemplateProvider
    {
        public static readonly ICustomUIFilterTemplateProvider Instance = new DefaultCustomUIFilterTemplateProvider();
        private DefaultCustomUIFilterTemplateProvider() { }

        Control ICustomUIFilterTemplateProvider.GetTemplate(CustomUIFiltersType filtersType, CustomUIFilterType activeFilterType) {
            switch (activeFilterType)
            {
                case CustomUIFilterType.Equals:
                case CustomUIFilterType.NotEquals:
                    // For example, Equals on a DateTime column yields Date, and the same filter on
                    // any other category yields Common.
                    return filtersType == CustomUIFiltersType.DateTime ? (Control)new Date() : new Common();

                case CustomUIFilterType.Between:
                    return new CYMENEX.XtraEditors.Filtering.Templates.Between();

                case CustomUIFilterType.Uniqueness:
                    // Uniqueness uses the same Between template as the Between filter.
                    return new CYMENEX.XtraEditors.Filtering.Templates.Between();

                case CustomUIFilterType.After:
                    // After on a DateTime column gets DateBetween, and on other categories it gets
                    // Between.
                    return filtersType == CustomUIFiltersType.DateTime ? (Control)new DateBetween() : new CYMENEX.XtraEditors.Filtering.Templates.Between();

                case CustomUIFilterType.AfterMinDateTimeOffset:
                    return new Date();

                case CustomUIFilterType.Before:
                case CustomUIFilterType.Range:
                    return new Date();

                case CustomUIFilterType.CalendarDate:
                    return new Period();
                case CustomUIFilterType.PeriodTemplate:
                    return new DatePeriods();

                case CustomUIFilterType.Contains:
                case CustomUIFilterType.DoesNotContain:
                case CustomUIFilterType.BeginsWith:
                case CustomUIFilterType.EndsWith:
                    return new Common();

                case CustomUIFilterType.Above:
                case CustomUIFilterType.Below:
                case CustomUIFilterType.TopNItems:
                case CustomUIFilterType.TopNPercent:
                case CustomUIFilterType.BottomNItems:
                case CustomUIFilterType.BottomNPercent:
                    return new Text();

                case CustomUIFilterType.GreaterOrEquals:
                case CustomUIFilterType.LessOrEquals:
                    return new Text();

                case CustomUIFilterType.Top10:
                case CustomUIFilterType.Bottom10:
                    return new Sequence();

                case CustomUIFilterType.Custom:
                    return new Custom();

                case CustomUIFilterType.UserDefined:
                    return new UserDefined();

                // Any filter type not listed here produces null, so callers must handle a missing
                // template.
                default:
                    return null;
            }
        }
    }
}
