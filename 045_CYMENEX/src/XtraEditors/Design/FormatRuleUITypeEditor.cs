/*
 * Property-grid drop-down that lets the user pick a format rule type. It lists the default rule
 * types, narrowed by a filter from the edited instance when it offers one. Choosing a type creates
 * a new rule, unless the current value already is that type.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using CYMENEX.Utils.Design;

namespace CYMENEX.XtraEditors.Design {
	public class FormatRuleUITypeEditor : ObjectPickerEditor {

		#region Overrides

		protected override ObjectPickerControl CreateObjectPickerControl(ITypeDescriptorContext context, Object value) {
			// The filter is used only when the edited object implements IFormatRuleFilterProvider.
			// Otherwise all default types are offered.
			IFormatRuleFilter filter = (context?.Instance as IFormatRuleFilterProvider)?.Filter;
			FormatRuleTypeInfo currentRuleType = null;
			if(value != null) {
				currentRuleType = FormatRuleTypeInfo.FromType(value.GetType());
			}
			// The default list is copied so the filter can remove entries without changing
			// FormatRuleTypeInfo.DefaultTypes.
			var types = new List<FormatRuleTypeInfo>(FormatRuleTypeInfo.DefaultTypes);
			filter?.Filter(types);
			return new PickerFromValuesControl(this, currentRuleType, types, false, 12, 300);
		}
		protected override Object ConvertFromValue(Object oldValue, Object newValue) {
			if(newValue != null) {
				var ruleTypeInfo = newValue as FormatRuleTypeInfo;
				if(ruleTypeInfo != null) {
					// IsInstanceOfType also accepts subclasses. Re-picking the current type keeps
					// the existing rule and its settings instead of replacing it with a fresh
					// instance.
					if(ruleTypeInfo.FormatRuleType.IsInstanceOfType(oldValue))
						return oldValue;
					return ruleTypeInfo.CreateInstance();
				}
			}
			// A null selection, or one that is not a FormatRuleTypeInfo, is passed through
			// unchanged.
			return newValue;
		}
		public override bool IsDropDownResizable {
			get { return true; }
		}

		#endregion
	}
}
