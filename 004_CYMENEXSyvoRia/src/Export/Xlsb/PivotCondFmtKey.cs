/*
 * A value key that pairs a sheet id with a priority. Two keys are equal only when both numbers
 * match, and the hash code combines the same two fields.
 */
using System;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Export.Xlsb {
    public struct PivotCondFmtKey : IEquatable<PivotCondFmtKey> { 
        public PivotCondFmtKey(int sheetId, int priority) {
            this.SheetId = sheetId;
            this.Priority = priority;
        }
        public int SheetId { get; set; }
        public int Priority { get; set; }

        public override int GetHashCode() {
            return HashCodeHelper.Calculate(SheetId, Priority);
        }
        public override bool Equals(object obj) {
            // Null and boxed values of any other type compare unequal.
            if (!(obj is PivotCondFmtKey))
                return false;
            return Equals((PivotCondFmtKey)obj);
        }

        public bool Equals(PivotCondFmtKey other) {
            return other.Priority == Priority && other.SheetId == SheetId;
        }

    }
}
