/*
 * Maps an int header index to an int resource index.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    public delegate int CalcHeaderResourceIndexDelegate(int headerIndex);

}
