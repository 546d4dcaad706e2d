/*
 * Owner that handles custom triggers of a data-update format condition rule.
 */
namespace CYMENEX.XtraEditors {
	public interface IFormatConditionRuleDataUpdateTriggerOwner {
		bool OnCustomTrigger(FormatConditionRuleDataUpdate condition, FormatConditionRuleDataUpdateValues values);
	}
}
