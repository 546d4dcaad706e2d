/*
 * Defines the autofilter popup-menu commands of a spreadsheet control. Each concrete command
 * supplies an Id and localized caption and description string ids. It also supplies either a
 * comparison operator for the custom filter form or a dynamic filter type. Form-based commands run
 * through ShowFilterFormCommandBase: ExecuteCore builds a fresh view model and passes it to
 * ShowForm, and ApplyChanges and Validate are the public entry points that take that view model
 * back. Dynamic commands skip the form and apply their filter type through ApplyChangesCore(null)
 * and ModifyFilter. Many commands subclass a sibling and override only the Id or strings, keeping
 * the parent's operator and value handling.
 */
using System;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Commands {
    /// <summary>
    /// Opens the custom filter form preset to the Contains operator.
    /// </summary>
    public class FilterContainsCommand : ShowCustomFilterFormCommandBase {
        public FilterContainsCommand(ISpreadsheetControl control) : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.DataFilterContains; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterContains; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterContainsDescription; } }
        protected override GenericFilterOperator FilterOperator { get { return GenericFilterOperator.Contains; } }
        /// <summary>
        /// Removes every leading and trailing asterisk from the base value, so "*abc*" becomes
        /// "abc" and "**x" becomes "x". Asterisks inside the text are kept, and an empty value
        /// stays empty.
        /// </summary>
        protected override string GetFilterValue(int index) {
            return base.GetFilterValue(index).TrimStart('*').TrimEnd('*');
        }
    }
    /// <summary>
    /// Subclasses the Contains command, so it also inherits the asterisk-trimming GetFilterValue
    /// while switching the operator to DoesNotContain.
    /// </summary>
    public class FilterDoesNotContainCommand : FilterContainsCommand {
        public FilterDoesNotContainCommand(ISpreadsheetControl control) : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.DataFilterDoesNotContain; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterDoesNotContain; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterDoesNotContainDescription; } }
        protected override GenericFilterOperator FilterOperator { get { return GenericFilterOperator.DoesNotContain; } }
    }
    /// <summary>
    /// Date variant of the custom filter command, narrowing which operators count as custom.
    /// </summary>
    public class FilterDateCustomCommand : FilterCustomCommand {
        public FilterDateCustomCommand(ISpreadsheetControl control) : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.DataFilterDateCustom; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterDateCustom; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterDateCustomDescription; } }
        /// <summary>
        /// Returns false only for Equals, Greater and Less, which the date equals, after and before
        /// commands in this file use. Any other operator returns true; for example, GreaterOrEqual
        /// gives true and Equals gives false.
        /// </summary>
        protected override bool IsCustomFilterOperator(GenericFilterOperator filterOperator) {
            return
                filterOperator != GenericFilterOperator.Equals &&
                filterOperator != GenericFilterOperator.Greater &&
                filterOperator != GenericFilterOperator.Less;
        }
    }
    /// <summary>
    /// Changes only the Id, so the captions and operator handling are those of FilterCustomCommand.
    /// </summary>
    public class FilterTextCustomCommand : FilterCustomCommand {
        public FilterTextCustomCommand(ISpreadsheetControl control) : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.DataFilterTextCustom; } }
    }
    /// <summary>
    /// Shared base for the quarter dynamic filters; the caption and description are one localized
    /// template filled with the quarter number.
    /// </summary>
    public abstract class FilterDateQuarterCommandBase : FilterDynamicCommandBase {
        protected FilterDateQuarterCommandBase(ISpreadsheetControl control) : base(control) {
        }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterQuarter; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterQuarterDescription; } }
        public override string MenuCaption {
            get {
                string menuCaption = base.MenuCaption;
                // Subtracting two enum values gives their integer difference, so Quarter1 formats
                // as 1 and a value n members after Quarter1 formats as n + 1. String.Format
                // ignores extra arguments, but the template must not reference an index above {0}.
                return String.Format(menuCaption, FilterType - DynamicFilterType.Quarter1 + 1);
            }
        }
        public override string Description {
            get {
                string description = base.Description;
                // Fills the description template with the same quarter number as the caption.
                return String.Format(description, FilterType - DynamicFilterType.Quarter1 + 1);
            }
        }
    }
    /// <summary>
    /// Base for filters that are described entirely by a DynamicFilterType, such as the quarter
    /// filters, and need no user input.
    /// </summary>
    public abstract class FilterDynamicCommandBase : AutoFilterPopupMenuCommandBase {
        /// <summary>
        /// Each subclass returns the dynamic filter type it applies and that marks it as checked.
        /// </summary>
        protected abstract DynamicFilterType FilterType { get; }
        protected FilterDynamicCommandBase(ISpreadsheetControl control) : base(control) {
        }
        /// <summary>
        /// No form or view model is involved, so null is passed; ModifyFilter ignores its viewModel
        /// argument.
        /// </summary>
        protected internal override void ExecuteCore() {
            ApplyChangesCore(null);
        }
        /// <summary>
        /// Writes this command's dynamic type onto the column; the view model is not read.
        /// </summary>
        protected override void ModifyFilter(object viewModel, AutoFilterColumn filterColumn) {
            filterColumn.DynamicFilterType = FilterType;
        }
        protected override void UpdateUIStateCore(ICommandUIState state) {
            base.UpdateUIStateCore(state);
            // Checked is only recomputed when a sheet is active; otherwise it keeps whatever the
            // base set. Only the command whose type matches the column's current dynamic type
            // shows as checked.
            if (ActiveSheet != null)
                state.Checked = FilterColumn.DynamicFilterType == FilterType;
        }
    }
    /// <summary>
    /// Opens the custom filter form preset to the EndsWith operator.
    /// </summary>
    public class FilterEndsWithCommand : ShowCustomFilterFormCommandBase {
        public FilterEndsWithCommand(ISpreadsheetControl control) : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.DataFilterEndsWith; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterEndsWith; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterEndsWithDescription; } }
        protected override GenericFilterOperator FilterOperator { get { return GenericFilterOperator.EndsWith; } }
        /// <summary>
        /// Strips only leading asterisks, so "*abc" becomes "abc" but "*ab*" becomes "ab*", keeping
        /// any trailing ones.
        /// </summary>
        protected override string GetFilterValue(int index) {
            return base.GetFilterValue(index).TrimStart('*');
        }
    }
    /// <summary>
    /// Opens the custom filter form preset to the Equals operator, with extra handling when the
    /// criteria hold a single filter.
    /// </summary>
    public class FilterEqualsCommand : ShowCustomFilterFormCommandBase {
        public FilterEqualsCommand(ISpreadsheetControl control) : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.DataFilterEquals; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterEquals; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterEqualsDescription; } }
        protected override GenericFilterOperator FilterOperator { get { return GenericFilterOperator.Equals; } }
        /// <summary>
        /// A single filter in the criteria marks this item as checked whatever the base check would
        /// return.
        /// </summary>
        protected override bool IsChecked() {
            if (HasOneFilterInCriteria)
                return true;
            return base.IsChecked();
        }
        /// <summary>
        /// With exactly one filter in the criteria the form is prefilled from that criterion at the
        /// given index; otherwise the base value is used.
        /// </summary>
        protected override string GetFilterValue(int index) {
            return HasOneFilterInCriteria ? GetFilterValueFromCriteria(index) : base.GetFilterValue(index);
        }
    }
    /// <summary>
    /// Date variant that keeps the Equals operator, the criteria-based check and the prefill,
    /// changing only the Id and strings.
    /// </summary>
    public class FilterDateEqualsCommand : FilterEqualsCommand {
        public FilterDateEqualsCommand(ISpreadsheetControl control) : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.DataFilterDateEquals; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterDateEquals; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterDateEqualsDescription; } }
    }
    /// <summary>
    /// Only the Id differs; captions, operator and criteria handling come from FilterEqualsCommand.
    /// </summary>
    public class FilterTextEqualsCommand : FilterEqualsCommand {
        public FilterTextEqualsCommand(ISpreadsheetControl control) : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.DataFilterTextEquals; } }
    }
    public class FilterDoesNotEqualCommand : ShowCustomFilterFormCommandBase {
        public FilterDoesNotEqualCommand(ISpreadsheetControl control) : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.DataFilterDoesNotEqual; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterDoesNotEqual; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterDoesNotEqualDescription; } }
        protected override GenericFilterOperator FilterOperator { get { return GenericFilterOperator.DoesNotEqual; } }
    }
    /// <summary>
    /// Only the Id differs from FilterDoesNotEqualCommand.
    /// </summary>
    public class FilterTextDoesNotEqualCommand : FilterDoesNotEqualCommand {
        public FilterTextDoesNotEqualCommand(ISpreadsheetControl control) : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.DataFilterTextDoesNotEqual; } }
    }
    public class FilterGreaterThanCommand : ShowCustomFilterFormCommandBase {
        public FilterGreaterThanCommand(ISpreadsheetControl control) : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.DataFilterGreaterThan; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterGreaterThan; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterGreaterThanDescription; } }
        protected override GenericFilterOperator FilterOperator { get { return GenericFilterOperator.Greater; } }
    }
    /// <summary>
    /// The date "after" command reuses the Greater operator and changes only the Id and strings.
    /// </summary>
    public class FilterDateAfterCommand : FilterGreaterThanCommand {
        public FilterDateAfterCommand(ISpreadsheetControl control) : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.DataFilterDateAfter; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterDateAfter; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterDateAfterDescription; } }
    }
    public class FilterGreaterThanOrEqualToCommand : ShowCustomFilterFormCommandBase {
        public FilterGreaterThanOrEqualToCommand(ISpreadsheetControl control) : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.DataFilterGreaterThanOrEqualTo; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterGreaterThanOrEqualTo; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterGreaterThanOrEqualToDescription; } }
        protected override GenericFilterOperator FilterOperator { get { return GenericFilterOperator.GreaterOrEqual; } }
    }
    public class FilterLessThanCommand : ShowCustomFilterFormCommandBase {
        public FilterLessThanCommand(ISpreadsheetControl control) : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.DataFilterLessThan; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterLessThan; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterLessThanDescription; } }
        protected override GenericFilterOperator FilterOperator { get { return GenericFilterOperator.Less; } }
    }
    /// <summary>
    /// The date "before" command reuses the Less operator and changes only the Id and strings.
    /// </summary>
    public class FilterDateBeforeCommand : FilterLessThanCommand {
        public FilterDateBeforeCommand(ISpreadsheetControl control) : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.DataFilterDateBefore; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterDateBefore; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterDateBeforeDescription; } }
    }
    /// <summary>
    /// Base for commands that show a form bound to a view model of type TViewModel and apply the
    /// result afterwards.
    /// </summary>
    public abstract class ShowFilterFormCommandBase<TViewModel> : AutoFilterPopupMenuCommandBase {
        protected abstract void ShowForm(TViewModel viewModel);
        protected internal abstract TViewModel CreateViewModel();
        protected ShowFilterFormCommandBase(ISpreadsheetControl control) : base(control) {
        }
        /// <summary>
        /// A new view model is created on every execution, so no state from an earlier showing of
        /// the form carries over.
        /// </summary>
        protected internal override void ExecuteCore() {
            ShowForm(CreateViewModel());
        }
        /// <summary>
        /// Virtual so subclasses can act before or after the shared apply step; by default it
        /// forwards the view model to ApplyChangesCore.
        /// </summary>
        public virtual void ApplyChanges(TViewModel viewModel) {
            ApplyChangesCore(viewModel);
        }
        /// <summary>
        /// The default accepts every view model; subclasses override this to reject input.
        /// </summary>
        public virtual bool Validate(TViewModel viewModel) {
            return true;
        }
    }
}
