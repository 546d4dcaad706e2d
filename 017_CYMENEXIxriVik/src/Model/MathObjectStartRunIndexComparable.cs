/*
 * Wraps a fixed run index so that a MathObject's start run index can be compared against it
 * through IComparable.
 */
using System;
namespace CYMENEX.IxriVik.Model {
  #region MathObjectStartRunIndexComparable
  public class MathObjectStartRunIndexComparable : IComparable<MathObject> {
    readonly RunIndex runIndex;
    public MathObjectStartRunIndexComparable(RunIndex runIndex) {
      this.runIndex = runIndex;
    }
    /// <summary>
    /// Returns 1 only when the object starts before runIndex; an equal or later start gives -1.
    /// </summary>
    public int CompareTo(MathObject mathObject) {
      if (mathObject.StartRunIndex > runIndex)
        return -1;
      else if (mathObject.StartRunIndex < runIndex)
        return 1;
      else
        return -1;
    }
  }
  #endregion
}
