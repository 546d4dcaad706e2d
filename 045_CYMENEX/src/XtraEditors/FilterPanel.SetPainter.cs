/*
 * Lays out set-style conditions in the filter panel: a column, followed by a group of values or
 * names and a delete button. Four constructors accept different operator shapes. Set and quarter
 * operators place a localized in-word between the column and the group, while date-function and
 * custom-function operators put only a space there. Compact mode drops the column and the
 * connecting word, leaving the group and the delete button.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors;
public partial class FilterPanel {
    protected class SetElementInfoArgs : CompositeElementInfoArgs {
        readonly FilterElementInfoArgs property;
        readonly FilterElementInfoArgs name;
        readonly FilterElementInfoArgs set;
        readonly FilterElementInfoArgs deleteButton;
        public SetElementInfoArgs(IServiceProvider serviceProvider, ISetOperator @operator, PropertyElementInfoArgs property, ValuesElementInfoArgs values)
            : base(serviceProvider, @operator as CriteriaOperator) {
            this.property = property;
            // The in-word is fetched from the localized operator names source once, when the
            // element is built.
            this.name = new SeparatorNameElementInfoArgs(serviceProvider, (x) => x.GetInString());
            this.set = values;
            this.deleteButton = new DeleteButtonElementInfoArgs(this);
        }
        public SetElementInfoArgs(IServiceProvider serviceProvider, IQuartersOperator @operator, PropertyElementInfoArgs property, NamesElementInfoArgs names)
            : base(serviceProvider, @operator as CriteriaOperator) {
            this.property = property;
            this.name = new SeparatorNameElementInfoArgs(serviceProvider, x => x.GetInString());
            this.set = names;
            this.deleteButton = new DeleteButtonElementInfoArgs(this);
        }
        public SetElementInfoArgs(IServiceProvider serviceProvider, IDateFunctionsOperator @operator, PropertyElementInfoArgs property, NamesElementInfoArgs names)
            : base(serviceProvider, @operator as CriteriaOperator) {
            this.property = property;
            // Here the connector is a plain space separator, so the column reads directly before
            // the names.
            this.name = new SpaceElementInfoArgs(" ");
            this.set = names;
            this.deleteButton = new DeleteButtonElementInfoArgs(this);
        }
        public SetElementInfoArgs(IServiceProvider serviceProvider, ICustomFunctionsOperator @operator, PropertyElementInfoArgs property, NamesElementInfoArgs names)
            : base(serviceProvider, @operator as CriteriaOperator) {
            this.property = property;
            this.name = new SpaceElementInfoArgs(" ");
            this.set = names;
            this.deleteButton = new DeleteButtonElementInfoArgs(this);
        }
        public sealed override System.Collections.Generic.IEnumerable<FilterElementInfoArgs> Children {
            get {
                // Example: full mode yields property, name, set, deleteButton, while compact mode
                // yields set, deleteButton.
                if(!IsCompact) {
                    yield return property;
                    yield return name;
                }
                yield return set;
                yield return deleteButton;
            }
        }
        protected internal override string GetOrigin() {
            // Without a column element there is no origin to report; otherwise the column's origin
            // is returned, as in the range element.
            if(property == null) {
                return null;
            }
            return property.GetOrigin();
        }
    }
}
