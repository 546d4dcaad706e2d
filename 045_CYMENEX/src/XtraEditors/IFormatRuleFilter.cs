/*
 * Filters supported format rule types; it returns void, so it acts on the passed list.
 */
using System.Collections.Generic;
using CYMENEX.XtraEditors.Design;

namespace CYMENEX.XtraEditors
{
    public interface IFormatRuleFilter
    {
        void Filter(List<FormatRuleTypeInfo> supportedTypes);
    }
}
