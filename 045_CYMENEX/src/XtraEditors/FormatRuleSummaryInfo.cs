/*
 * Holds a column, summary type and decimal argument as a value compared field by field, hashing
 * the same three fields so equal instances hash alike.
 */
namespace CYMENEX.XtraEditors
{
    using CYMENEX.Utils;
    using CYMENEX.Data;
    using System;

    public class FormatRuleSummaryInfo : IEquatable<FormatRuleSummaryInfo>
    {
        public string Column { get; set; }

        public SummaryItemTypeEx SummaryType { get; set; }

        public decimal SummaryArgument { get; set; }

        public bool Equals(FormatRuleSummaryInfo other)
        {
            if (other == null)
            {
                return false;
            }

            // Column uses string equality, which is case-sensitive, so two null columns match.
            return other.SummaryType == this.SummaryType && other.Column == this.Column && other.SummaryArgument == this.SummaryArgument;
        }

        public override bool Equals(object obj)
        {
            // Objects of any other type become null here and compare unequal.
            return Equals(obj as FormatRuleSummaryInfo);
        }

        public override int GetHashCode()
        {
            return HashCodeHelper.CalculateGeneric(
                (int) this.SummaryType,
                this.Column,
                this.SummaryArgument);
        }
    }
}
